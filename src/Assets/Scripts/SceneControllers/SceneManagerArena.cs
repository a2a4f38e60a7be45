/*
 * Sets up a one-on-one arena match between the local player and the first entry of
 * PlayerData.otherData. Awake registers the scene with GameManager as a PK game for level 0,
 * builds the map and spawns both leading roles. Start then spawns both sides' mercenaries, fixes
 * the camera in place and holds every mercenary's behavior tree disabled. The ArenaStart coroutine
 * releases the fight after four seconds. It switches both players to auto, enables the non-boss
 * mercenary trees on both sides and turns camera tracking on. All fighters are shared through the
 * GameManager singleton's controller fields and MerList/EnemyMerList.
 */
using BehaviorDesigner.Runtime;
using DG.Tweening.Plugins;
using System.Collections;
using UnityEngine;

public class SceneManagerArena : SceneManager
{
    public SceneManagerArena() { }

    /// <summary>
    /// GameManager.Init runs before the level config is read because that lookup uses the LvlID
    /// just set to 0. Both roles are created here so they exist before Start spawns mercenaries and
    /// reads the camera.
    /// </summary>
    public override void Awake()
    {
        Singleton<GameManager>.Instance.LvlID = 0;
        Singleton<GameManager>.Instance.Init(this, GameManager.EGameType.PK);

        LvlConfig = GameDB.GetLevelConfig(Singleton<GameManager>.Instance.LvlID);

        InitMap(LvlConfig);
        GenerateRole();
        GenerateEnemyRole();
    }

    public override void Start()
    {
        GenerateMer();
        GenerateEnemyMer();

        cameraFollow = Camera.main.GetComponent<CameraFollow>();
        // cameraRange is the horizontal span between the camera's min and max bounds.
        cameraRange = cameraFollow.maxXAndY.x - cameraFollow.minXAndY.x;
        // With tracking and the margin check off, the camera stays at the fixed point set below
        // until ArenaStart turns tracking back on.
        cameraFollow.SetTrack(false);
        cameraFollow.SetCheckMargin(false);
        Camera.main.transform.position = new Vector3(0.76f, 0, 0);

        AudioTools.instance.GetAudioManager().PlayBGM("ArenaBG");

        // Only the local side's mercenaries are disabled here. The opponent's are disabled in
        // GenerateEnemyMer as each is created.
        foreach (var item in Singleton<GameManager>.Instance.MerList)
        {
            if ((item as ControllerEnemy).MerType != ControllerEnemy.EMerType.Boss)
            {            
                item.GetComponent<BehaviorTree>().DisableBehavior();
            }
        }

        StartCoroutine(ArenaStart());
    }

    /// <summary>
    /// Waits four seconds, then releases both sides. The casts rely on PlayerCtrl and
    /// EnemyPlayerCtrl holding ControllerPlayer instances, as GenerateEnemyRole assigns for the
    /// opponent.
    /// </summary>
    IEnumerator ArenaStart()
    {
        yield return new WaitForSeconds(4);
        (Singleton<GameManager>.Instance.PlayerCtrl as ControllerPlayer).SetAuto(true);
        (Singleton<GameManager>.Instance.EnemyPlayerCtrl as ControllerPlayer).SetAuto(true);
        
        foreach (var item in Singleton<GameManager>.Instance.MerList)
        {
            if ((item as ControllerEnemy).MerType != ControllerEnemy.EMerType.Boss)
            {
                item.GetComponent<BehaviorTree>().EnableBehavior();
            }
        }
        foreach (var item in Singleton<GameManager>.Instance.EnemyMerList)
        {
            if ((item as ControllerEnemy).MerType != ControllerEnemy.EMerType.Boss)
            {
                item.GetComponent<BehaviorTree>().EnableBehavior();
            }
        }      

        // The camera component is looked up again before tracking is re-enabled.
        cameraFollow = Camera.main.GetComponent<CameraFollow>();
        cameraFollow.SetTrack(true);
    }

    void Update()
    {
    }

    void FixedUpdate()
    {
    }

    /// <summary>
    /// Builds the opponent's role from otherData[0] at (4, -2) in the Enemy group with
    /// SetLookAt(false). It preloads its attack effects and stores it as EnemyPlayerCtrl for
    /// ArenaStart.
    /// </summary>
    private void GenerateEnemyRole()
    {
        string prefabResName;
        // Any role id other than WOMAN_PLAYER falls through to the PlayerMan prefab.
        if (Singleton<PlayerData>.Instance.otherData[0].GetRoleInfo().GetRoleId() == GameConfig.WOMAN_PLAYER)
        {
            prefabResName = "PlayerGirl";
        }
        else
        {
            prefabResName = "PlayerMan";
        }
        GameObject go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/" + prefabResName);
        go = Instantiate(go);
        go.transform.parent = gameObject.transform;
        go.transform.position = new Vector3(4f, -2f, 0f);
        ControllerPlayer player = go.GetComponent<ControllerPlayer>();
        player.Init(Singleton<PlayerData>.Instance.otherData[0], ControllerBase.EGroup.Enemy);
        player.SetLookAt(false);
        GeneratePlayerAtkEffect(player);
        Singleton<GameManager>.Instance.EnemyPlayerCtrl = player;
    }

    /// <summary>
    /// Walks the local arena mercenary array and skips null slots. A boss-type entry becomes an
    /// inactive Boss controller in MerBossCtrl. Only the first two non-boss entries are placed, as
    /// Mer1 and Mer2, and added to MerList. For [A, null, Boss, B, C], A is Mer1, B is Mer2 and C
    /// is not spawned.
    /// </summary>
    protected virtual void GenerateMer()
    {
        MercenarInfo[] mers = Singleton<PlayerData>.Instance.selfData.GetArenaCurrentMercenar();
        int index = 1;
        foreach (MercenarInfo merInfo in mers)
        {
            if (merInfo == null)
            {
                continue;
            }

            // The boss branch does not touch index, so a boss entry never uses up one of the two
            // mercenary slots.
            if (merInfo.GetMercanarType() == MercenarType.BOSS)
            {
                GameObject go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/" + merInfo.GetPortrait());
                go = Instantiate(go);                
                go.transform.parent = gameObject.transform;
                ControllerEnemy ce = go.GetComponent<ControllerEnemy>();
                ce.Init(merInfo, ControllerBase.EGroup.Self, ControllerEnemy.EMerType.Boss);
                go.SetActive(false);
                Singleton<GameManager>.Instance.MerBossCtrl = ce; 
            }
            else if (index <= 2)
            {
                GameObject go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/" + merInfo.GetPortrait());
                go = Instantiate(go);
                SetGameAI(go, merInfo);
                go.transform.parent = gameObject.transform;               
                ControllerEnemy ce = go.GetComponent<ControllerEnemy>();
                // index 1 places Mer1 at (-7, 0) and index 2 places Mer2 at (-7, -4). index rises
                // only after a mercenary is actually placed.
                if (index == 1)
                {
                    go.transform.position = new Vector3(-7f, 0, 0f);
                    ce.Init(merInfo, ControllerBase.EGroup.Self, ControllerEnemy.EMerType.Mer1);
                }
                else
                {
                    go.transform.position = new Vector3(-7f, -4f, 0f);
                    ce.Init(merInfo, ControllerBase.EGroup.Self, ControllerEnemy.EMerType.Mer2);
                }
                ce.SetLookAt(true);
                Singleton<GameManager>.Instance.MerList.Add(ce);
                index++;
            }
            // Runs for every non-null entry, so attack effects are generated even for non-boss
            // mercenaries beyond the first two that were never spawned.
            GenerateMerAtkEffect(merInfo.GetPortrait());
        }
    }

    /// <summary>
    /// Mirrors GenerateMer for the opponent's otherData[0] mercenaries, in the Enemy group at x =
    /// 8. Their trees are disabled at once rather than in Start.
    /// </summary>
    private void GenerateEnemyMer()
    {
        MercenarInfo[] mers = Singleton<PlayerData>.Instance.otherData[0].GetArenaCurrentMercenar();
        int index = 1;
        foreach (MercenarInfo merInfo in mers)
        {
            if (merInfo == null)
            {
                continue;
            }
            // Properties are recomputed from the opponent's data before the type check, so boss
            // and regular entries both get them.
            merInfo.UpdateProperty(Singleton<PlayerData>.Instance.otherData[0]);
            if (merInfo.GetMercanarType() == MercenarType.BOSS)
            {
                GameObject go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/" + merInfo.GetPortrait());
                go = Instantiate(go);
                go.transform.parent = gameObject.transform;
                ControllerEnemy ce = go.GetComponent<ControllerEnemy>();
                ce.Init(merInfo, ControllerBase.EGroup.Enemy, ControllerEnemy.EMerType.Boss);
                go.SetActive(false);
                Singleton<GameManager>.Instance.EnemyMerBossCtrl = ce;
            }
            else if (index <= 2)
            {
                GameObject go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/" + merInfo.GetPortrait());
                go = Instantiate(go);
                SetGameAI(go, merInfo);
                go.transform.parent = gameObject.transform;
                ControllerEnemy ce = go.GetComponent<ControllerEnemy>();
                if (index == 1)
                {
                    go.transform.position = new Vector3(8f, 0, 0f);
                    ce.Init(merInfo, ControllerBase.EGroup.Enemy, ControllerEnemy.EMerType.Mer1);
                }
                else
                {
                    go.transform.position = new Vector3(8f, -4f, 0f);
                    ce.Init(merInfo, ControllerBase.EGroup.Enemy, ControllerEnemy.EMerType.Mer2);
                }
                // Kept disabled until ArenaStart enables every non-boss entry in EnemyMerList.
                ce.GetComponent<BehaviorTree>().DisableBehavior();
                Singleton<GameManager>.Instance.EnemyMerList.Add(ce);
                index++;
            }
            GenerateMerAtkEffect(merInfo.GetPortrait());
        }
    }

    /// <summary>
    /// Chooses effect names by whether the player is a ControllerGirl. Any other controller gets
    /// the PlayerMan set.
    /// </summary>
    protected override void GeneratePlayerAtkEffect(ControllerPlayer player)
    {
        if ((player is ControllerGirl))
        {
            GenerateAtkEffect("PlayerGirl_AtkSmall", 4);
            GenerateAtkEffect("PlayerGirl_Attack", 1);
            GenerateAtkEffect("PlayerGirl_Tornado", 2);
            // Checks the four arena skill slots and skips empty (null) ones. Each filled slot adds
            // the prefix plus its SkillNumb. Skill3 also adds PlayerGirl_Blizzard with 10 as the
            // count argument, and Skill7 also adds PlayerGirl_TornadoBig.
            for (int i = 0; i < 4; i++)
            {
                SkillInfo skillInfo = player.GetRoleData().GetArenaSkillByIdx(i);
                if (skillInfo == null)
                {
                    continue;
                }

                string abName = "PlayerGirl_" + skillInfo.GetRoleAskillConfig().SkillNumb;
                GenerateAtkEffect(abName, 1);
                if (abName == "PlayerGirl_Skill3")
                {
                    GenerateAtkEffect("PlayerGirl_Blizzard", 10);
                }
                else if (abName == "PlayerGirl_Skill7")
                {
                    GenerateAtkEffect("PlayerGirl_TornadoBig", 1);
                }                
            }
            // Skill10's effect is generated whatever skills are equipped.
            GenerateAtkEffect("PlayerGirl_" + ActiveSkillConfig.Skill10, 1);
        }
        else
        {
            GenerateAtkEffect("PlayerMan_" + ActiveSkillConfig.ATK1, 1);
            GenerateAtkEffect("PlayerMan_" + ActiveSkillConfig.ATK2, 1);
            GenerateAtkEffect("PlayerMan_" + ActiveSkillConfig.ATK3, 1);
            GenerateAtkEffect("PlayerMan_" + ActiveSkillConfig.ATK4, 1);
            GenerateAtkEffect("PlayerMan_" + ActiveSkillConfig.ATK5, 1);

            // Same slot scan for the male role. Only Skill9 pulls in an extra effect,
            // PlayerMan_Skill9_2 with 8 as the count argument.
            for (int i = 0; i < 4; i++)
            {
                SkillInfo skillInfo = player.GetRoleData().GetArenaSkillByIdx(i);
                if (skillInfo == null)
                {
                    continue;
                }
                string abName = "PlayerMan_" + skillInfo.GetRoleAskillConfig().SkillNumb;
                GenerateAtkEffect(abName, 1);
                if(abName == "PlayerMan_Skill9")
                {
                    GenerateAtkEffect("PlayerMan_Skill9_2", 8);
                }               
            }
            GenerateAtkEffect("PlayerMan_" + ActiveSkillConfig.Skill10, 1);
        }
    }
}
