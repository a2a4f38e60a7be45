/*
 * Drives a battle map button in two modes. Init sets up a world map entry: it is open when the
 * player's level reaches NeedRoleLv and the first NORMAL level of that map is active, and
 * otherwise it is greyed with an unlock label. MapIsOpen repeats the same test for callers. Init2
 * sets up a single level button with hard or normal art, stars and an optional boss portrait.
 */
using UnityEngine;

public class BattleMapBtn : MonoBehaviour {

    public UILabel NameLabel;
    public UILabel LevelLabel;
    public Stars MyStars;

    /// <summary>
    /// Created lazily by Init2 and reused on later calls.
    /// </summary>
    GameObject BossIcon;

    LevelInfo info;

    public void Init(LevelInfo inf)
    {
        info = inf;
        NameLabel.SetText(info.GetMapNote());

        if (Singleton<PlayerData>.Instance.selfData.GetLv() >= info.NeedRoleLv() &&
            Singleton<PlayerData>.Instance.GetLevelByMap(info.GetMapID(), LevelType.NORMAL)[0].IsActive())
        {
            GreyUIController.GetInstance().ChangeObjectsToGray(gameObject, false, GreyUIController.AtlasName.WorldMap);
            LevelLabel.text = "";
        }
        else
        {
            // Shows the role title needed to unlock the map.
            LevelLabel.SetText("{0}开启", GameDB.GetRoleTitle(info.NeedRoleLv()));
            GreyUIController.GetInstance().ChangeObjectsToGray(gameObject, true, GreyUIController.AtlasName.WorldMap);
        }
    }

    public LevelInfo GetInfo()
    {
        return info;
    }

    public bool MapIsOpen()
    {
        if (Singleton<PlayerData>.Instance.selfData.GetLv() >= info.NeedRoleLv() &&
            Singleton<PlayerData>.Instance.GetLevelByMap(info.GetMapID(), LevelType.NORMAL)[0].IsActive())
        {
            return true;
        }
        return false;
    }

    public void Init2(LevelInfo level,bool isHard)
    {
        this.info = level;
        NameLabel.SetText(info.GetLevelNote());

        GetComponent<UISprite>().spriteName = isHard ? "BattleHandLevelBtnIcon" : "BattleLevelBtnIcon";
        MyStars.Init(info.GetStar());

        //BOSS头像
        if (BossIcon == null)
        {
            MonsterConfig mc = GameDB.GetBattleMapMonsterConfig(level.GetId());
            if (mc != null)
            {
                BossIcon = PrefabManager.instance.CreateObject("BossIcon", transform);
                // Placed 50 units above the button centre.
                BossIcon.transform.localPosition = new Vector3(0, 50);
                UISprite sp = BossIcon.GetComponent<UISprite>();
                sp.spriteName = mc.Portrait;
                sp.MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// 切换BOSS图标
    /// </summary>
    public void SetBossIcon(bool isShow = true)
    {
        if (BossIcon != null)
        {
            BossIcon.SetActive(isShow);
        }
    }
}
