/*
 * Wraps one role skill: its id (gp), level and state live in BaseInfo, and every other attribute
 * is read on demand from the RoleSkillConfig for that id. For active skills it also reads the
 * RoleASkillConfig found by the config's AttrID. UpdateProperty recomputes the stat bonus from the
 * current level, so both constructors call it after setting the fields. Levelling up reports task
 * condition 6 and saves all skills through BatNet, and unlocking in CheckOpen saves the same way.
 * The remaining methods produce text, costs and the red-marker flag for the skill UI.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SkillInfo : BaseInfo
{
    /// <summary>
    /// Values of the config's Type field. Passive is also written into eState when CheckOpen
    /// unlocks a skill.
    /// </summary>
    public const int Active = 0;
    public const int Passive = 1;
    public const int Mercenary = 2;
    private int roleId;

    public SkillInfo(int _id, int _lv, int st)
    {
        gp = _id;
        lv = _lv;
        eState = st;
        UpdateProperty();
    }

    public SkillInfo(nSkilldata nd)
    {
        gp = nd.id;
        lv = nd.lv;
        eState = nd.eState;
        UpdateProperty();
    }

    public override int GetMaxLv()
    {
        return GameDB.GetSettings().SMaxLV;
    }

    public override void UpdateProperty()
    {
        property = ComputeProperty(GetLv(false));
    }

    protected override void ProcLevup()
    {
        Singleton<PlayerData>.Instance.AddTaskCondition(6, 1);
        //do save
        SavePro();
    }

    protected override void SavePro()
    {
        Singleton<BatNet>.Instance.SaveSkills();
    }

    public RoleASkillConfig GetRoleAskillConfig()
    {
        return GameDB.GetRoleASkillConfig(GetConfig().AttrID);
    }

    public float GetActiveSkillParam1()
    {
        return GetRoleAskillConfig().GetParam1(lv);
    }

    public float GetActiveSkillParam2()
    {
        return GetRoleAskillConfig().GetParam2(lv);
    }

    public float GetActiveSkillAtk()
    {
        return GetRoleAskillConfig().GetAtk(lv);
    }

    public float GetNextActiveSkillAtk()
    {
        return GetRoleAskillConfig().GetAtk(lv + 1);
    }

    public int GetActiveSkillMp()
    {
        return GetRoleAskillConfig().GetMp(lv);
    }

    public int GetNextActiveSkillMp()
    {
        return GetRoleAskillConfig().GetMp(lv + 1);
    }

    /// <summary>
    /// Active skills carry no stat bonus and get an empty property. Passive and mercenary skills
    /// give the AttrID stat at the config's level-up value for lvl. Any other type logs an error
    /// and yields null.
    /// </summary>
    private BaseProperty ComputeProperty(int lvl)
    {
        switch (GetConfig().Type)
        {
            case SkillInfo.Active:
                return new BaseProperty();
            case SkillInfo.Passive:
                return new BaseProperty(GetConfig().AttrID, GetConfig().GetLevupValue(lvl));
            case SkillInfo.Mercenary:
                return new BaseProperty(GetConfig().AttrID, GetConfig().GetLevupValue(lvl));
        }
        Debug.LogError("computeProperty the config type is error...");
        return null;
    }

    /// <summary>
    /// Upgrading is refused while the role level is below GameConfig.SKILL_MAX_LV.
    /// </summary>
    protected override bool CheckAllowUpgrad(int roleLv)
    {
        if (roleLv < GameConfig.SKILL_MAX_LV)
            return false;
        return true;
    }

    /// <summary>
    /// Clamps the requested level to SKILL_MAX_LV. At max level it logs an error and returns the
    /// property for the max level again.
    /// </summary>
    public BaseProperty GetNextProperty()
    {
        int num = GetLv(false) + 1;
        if (num > GameConfig.SKILL_MAX_LV)
        {
            num = GameConfig.SKILL_MAX_LV;
            Debug.LogError("Get next skill property, this skill is max. you get number is max");
        }

        return ComputeProperty(num);
    }

    private RoleSkillConfig GetConfig()
    {
        return GameDB.GetRoleSkillConfig(gp);
    }

    public int GetIconID()
    {
        return GetConfig().IconID;
    }

    /// <summary>
    /// Unlocks an inactive skill once exrLv reaches the config's UnlockLv, by setting its state to
    /// Passive and saving. Skills that are already active are left as they are.
    /// </summary>
    public void CheckOpen(int exrLv)
    {
        Debug.Log("check skill open .......... " + IsActive());
        if (!IsActive())
        {
            Debug.Log("curentlv = " + exrLv + " unlocklv = " + GetConfig().UnlockLv);
            if (exrLv >= GetConfig().UnlockLv)
            {
                eState = SkillInfo.Passive;
                SavePro();
            }
        }
    }

    public int UnlockLv()
    {
        return GetConfig().UnlockLv;
    }

    public int GetRoleId()
    {
        return GetConfig().RoleID;
    }

    public int GetType()
    {
        return GetConfig().Type;
    }

    public string GetName()
    {
        return Singleton<TextTool>.Instance.LanguageForNGUI(GetConfig().Name);
    }

    public string GetDes()
    {
        return GetConfig().Note;
    }

    /// <summary>
    /// Only ids 1..9 and 28..36 map to an active skill id through AttrID; all others return 0.
    /// </summary>
    public int GetActiveSkillID()
    {
        if ((gp >= 28 && gp <= 36) || (gp >= 1 && gp <= 9))
            return GetConfig().AttrID;
        return 0;
    }

    /// <summary>
    /// The first placeholder is the attack ratio as a whole percent when attack is positive (1.25
    /// gives "125%"). Otherwise it is Param1, raw for skill 5 and as a percent for other skills.
    /// The second placeholder is Param1 when attack is positive, else Param2, scaled by 100 without
    /// a sign. Active skills add the cooldown text, and other types format their description with
    /// the level-up value only.
    /// </summary>
    public string GetFormatDes()
    {
        string arg = "";
        if (GetActiveSkillAtk() > 0f)
        {
            arg = (GetActiveSkillAtk() * 100f).ToString("f0") + "%";
        }
        else if(gp == 5)
        {
            arg = GetActiveSkillParam1().ToString();
        }else{
            arg = (GetActiveSkillParam1() * 100f).ToString("f0") + "%";
        }
        string arg2 = "";
        if (GetActiveSkillAtk() > 0f)
        {
            arg2 = (GetActiveSkillParam1() * 100f).ToString("f0");
        }
        else
        {
            arg2 = (GetActiveSkillParam2() * 100f).ToString("f0");
        }
        string result;
        if (GetType() == SkillInfo.Active)
        {
            result = string.Format(Singleton<TextTool>.Instance.LanguageForNGUI(GetConfig().Note), arg, arg2) + "  " + string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("CD时间{0}秒"), GetRoleAskillConfig().CD) + "。";
        }
        else
        {
            result = string.Format(Singleton<TextTool>.Instance.LanguageForNGUI(GetDes()), new object[]
            {
            GetLevupValToString()
            });
        }
        return result;
    }

    public float GetLevupVal()
    {
        return GetConfig().GetLevupValue(lv);
    }

    public string GetLevupValToString()
    {
        return GetConfig().GetLeveupValueToString(lv);
    }

    /// <summary>
    /// lv / 5 is integer division before the cast, so the multiplier steps up every five levels.
    /// E.g. lv 7 gives a multiplier of 7/5+1 = 2 and a cost of 2 × (SStoneBase + SStoneStep × 6).
    /// </summary>
    public int GetNeedSkillStone()
    {
        int num = Mathf.CeilToInt((float)(lv / 5)) + 1;
        return num * (GameDB.GetSettings().SStoneBase + GameDB.GetSettings().SStoneStep * (lv - 1));
    }

    /// <summary>
    /// State 8 always shows the red marker. Otherwise an active skill below max level shows it when
    /// the player's skill stones cover GetNeedSkillStone.
    /// </summary>
    public bool CheckNeedShowRed()
    {
        if (eState == 8) return true;
        if (IsActive() && Singleton<PlayerData>.Instance.GetSkillStone() >= GetNeedSkillStone() && !IsMaxLv())
        {
            return true;
        }

        return false;
    }
}
