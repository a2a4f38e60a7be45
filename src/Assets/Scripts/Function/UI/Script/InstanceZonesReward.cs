/*
 * Shows one instance-zone entry as a reward icon and a count from its LevelConfig. The entry is
 * greyed while the player's level is below OpenLv.
 */
using UnityEngine;

public class InstanceZonesReward : MonoBehaviour
{

    public UISprite Icon;
    public UILabel RewardCountLabel;
    LevelConfig level;

    string[] iconNames = new string[] { "","FightingSpiritIcon", "Gold","StrengthenIcon","SkillStoneIcon" };

    public void Init(LevelConfig level)
    {
        this.level = level;
        // MapID must lie between 200 and 204 to index iconNames. For example, MapID 202 gives
        // index 2, which is "Gold".
        int itemID = level.MapID - 200;
        Icon.spriteName = iconNames[itemID];
        Icon.MakePixelPerfect();
        RewardCountLabel.text = level.EquOdds1.ToString();
        bool isGray = level.OpenLv > Singleton<PlayerData>.Instance.selfData.GetLv();
        GreyUIController.GetInstance().ChangeObjectsToGray(gameObject,isGray,GreyUIController.AtlasName.InstanceZones);
    }

    public LevelConfig GetLevelConfig()
    {
        return level;
    }

    public int GetLevelID()
    {
        return level._id;
    }
}
