using UnityEngine;

public class ResourcePath{

    public const string Prefab = "SpineRes/Prefabs/";
    public const string merPrefab = "SpineRes/Prefabs/Mer/";
    public const string monsterPrefab = "SpineRes/Prefabs/Monster/";
    public const string effectPrefab = "SpineRes/Prefabs/Effect/";
    public const string battleSecnePrefab = "Prefab/BattleSecne/";
}
