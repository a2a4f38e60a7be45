/*
 * Represents one mercenary: its level, state, star level and mode live here, while the BaseInfo
 * combat overrides read the MercenaryConfig fetched by id on each call. UpdateProperty rebuilds
 * stats from the config, the star table and the owner's mercenary bonuses, then copies them into
 * currentPro. Changes that persist call SavePro, which saves the mercenaries through BatNet.
 * MercenarSkillInfo wraps one skill id and reads its monster skill config on each call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class MercenarInfo : BaseInfo
{
    MercenarMode mMode;
    int starLv = 1;
    bool isNew;

    /// <summary>
    /// One-entry cache for GetASkillConfig, holding the last skill name asked for and its config.
    /// </summary>
    string skillNameBack = "";
    ActiveSkillConfig aSkillConfigBack;

    System.Collections.Generic.List<MercenarSkillInfo> skills;
    System.Collections.Generic.List<StateConfig> states;
    /// <summary>
    /// The id is kept in the inherited gp field.
    /// </summary>
    int id { get { return gp; } set { gp = value; } }

    /// <summary>
    /// Sets only the id; skills and states stay null, so skill and state lookups need one of the
    /// other constructors.
    /// </summary>
    public MercenarInfo(int _id)
    {
        this.id = _id;
    }

    public MercenarInfo(int _id, int _lv, int st)
    {
        this.id = _id;
        this.lv = _lv;
        this.eState = (ObscuredInt)st;
        this.starLv = 1;
        skills = new List<MercenarSkillInfo>();
        // Skill ids are read from the config list with 1-based indexes up to ListCount inclusive.
        for (int i = 1; i <= GetConfig().SkillIDValue.ListCount(); i++)
        {
            skills.Add(new MercenarSkillInfo((int)GetConfig().SkillIDValue.GetValue(i)));
        }
        UpdateProperty();
        InitStates();
    }

    public MercenarInfo(nMercenarData nd, bool isAreanPlayer = false)
    {
        this.id = nd.id;
        this.lv = nd.lv;
        this.eState = (ObscuredInt)nd.eState;
        this.mMode = (MercenarMode)nd.mode;
        this.starLv = nd.starLv;
        skills = new List<MercenarSkillInfo>();
        for (int i = 1; i <= GetConfig().SkillIDValue.ListCount(); i++)
        {
            skills.Add(new MercenarSkillInfo((int)GetConfig().SkillIDValue.GetValue(i)));
        }
        // Arena copies skip UpdateProperty, so this constructor builds no property for them.
        if (!isAreanPlayer) {
            UpdateProperty();
        }
        InitStates();
    }

    /// <summary>
    /// Builds stats but neither skills nor states, so skill and state lookups on this instance find
    /// null lists.
    /// </summary>
    public MercenarInfo(int _id, int _lv, int starl, int st)
    {
        this.id = _id;
        this.lv = _lv;
        eState = (ObscuredInt)st;
        this.starLv = starl;
        UpdateProperty();
    }

    protected override void ProcLevup()
    {
        SavePro();
    }

    public List<MercenarSkillInfo> GetSkills()
    {
        return skills;
    }

    /// <summary>
    /// Opens the mercenary, marks it new for IsNewItem, and saves.
    /// </summary>
    public void SetOpen()
    {
        this.eState = (ObscuredInt)1;
        isNew = true;
        SavePro();
    }

    public bool IsNewItem()
    {
        return isNew;
    }

    public void ResetNewItem()
    {
        if (isNew) {
            isNew = false;
        }
    }

    /// <summary>
    /// Resets level and state without rebuilding property or saving.
    /// </summary>
    public void SetClose()
    {
        this.lv = (ObscuredInt)1;
        this.eState = (ObscuredInt)0;
    }

    /// <summary>
    /// Matches on the config's SkillNumb and falls back to the first skill when none match; an
    /// empty list throws.
    /// </summary>
    public MercenarSkillInfo GetSkill(string skillName)
    {
        foreach (MercenarSkillInfo sinfo in skills)
        {
            if (sinfo.GetNumb().CompareTo(skillName) == 0)
            {
                return sinfo;
            }
        }
        return skills[0];
    }

    public override int GetMaxLv()
    {
        return GameDB.GetSettings().MerMaxLv;
    }

    /// <summary>
    /// The order matters: base stats come from config and level, then the star bonus, then the
    /// owner's bonuses when selfData exists, and only then the copy into currentPro, which replaces
    /// whatever currentPro held.
    /// </summary>
    public override void UpdateProperty()
    {
        property = new BaseProperty(GetConfig(), GetLv(false));
        property.AddMercenaryStar(GameDB.GetMercenaryStarLvconfig(id), this.starLv);
        if (Singleton<PlayerData>.Instance.selfData != null)
        {
            this.property.AddPros(Singleton<PlayerData>.Instance.selfData.GetMercenaryAddPro());
        }
        ResetCurrentPro();     
    }

    /// <summary>
    /// Runs the same build for another role: a TRY mercenary takes data's level instead of its own,
    /// and data's bonuses are added only when data is not null.
    /// </summary>
    public void UpdateProperty(RoleData data)
    {
        int lvNow = lv;
        if (eState == (int)MercenarySTATE.TRY) {
            lvNow = data.GetLv();
        }
        property = new BaseProperty(GetConfig(), lvNow);
        property.AddMercenaryStar(GameDB.GetMercenaryStarLvconfig(id), this.starLv);
        if (data != null)
        {
            this.property.AddPros(data.GetMercenaryAddPro());
        }
        ResetCurrentPro();
    }

    public override void ResetCurrentPro()
    {
        currentPro = new BaseProperty(property, true);
    }

    /// <summary>
    /// Sets the trial state at the given level; stats are rebuilt, but nothing is saved.
    /// </summary>
    public void SetTry(int rlv)
    {
        this.lv = rlv;
        this.eState = (ObscuredInt)(int)MercenarySTATE.TRY;
        UpdateProperty();
    }

    protected override void SavePro()
    {
        Singleton<BatNet>.Instance.SaveMercanars();
    }

    /// <summary>
    /// Compares the passed role level, not the mercenary's own level, with the maximum.
    /// </summary>
    protected override bool CheckAllowUpgrad(int roleLv)
    {
        if (roleLv < GetMaxLv())
        {
            return true;
        }
        return false;
    }


    public MercenaryConfig GetConfig()
    {
        return GameDB.GetMercenaryConfig(id);
    }

    public MercenarMode GetMercenarMode()
    {
        return mMode;
    }

    public void SetMercenarMode(MercenarMode m)
    {
        this.mMode = m;
        SavePro();
    }

    /// <summary>
    /// At the star cap it shows a tip instead of changing anything.
    /// </summary>
    public void AddStarLv()
    {
        if (CheckAllowUpdrageStar())
        {
            starLv++;
            UpdateProperty();
            SavePro();
        }
        else
        {
            TipTools.ShowTip("已经升到最高星级", 2f);
        }
    }

    public int GetStarLv()
    {
        return starLv;
    }

    public bool CheckAllowUpdrageStar()
    {
        if (starLv < GameDB.GetSettings().MerMaxStar)
        {
            return true;
        }
        return false;
    }

    public MercenarType GetMercanarType()
    {
        return (MercenarType)GetConfig().Rare;
    }

    public string GetDes()
    {
        return Singleton<TextTool>.Instance.LanguageForNGUI(GetConfig().Note);
    }

    public string GetName()
    {
        return Singleton<TextTool>.Instance.LanguageForNGUI(GetConfig().MonsterName);
    }

    public int GetLevupNeedGold()
    {
        return GetConfig().GetLevupNeedGold(GetLv(false));
    }

    /// <summary>
    /// Sums the gold for each step from the current level up to the target, exclusive: going from
    /// level 5 to 8 adds the costs at 5, 6 and 7. A target at or below the current level costs 0,
    /// and -1 means the role's level.
    /// </summary>
    public int GetOneKeyLevupNeedGold(int lv = -1)
    {
        int t = lv == -1 ? Singleton<PlayerData>.Instance.selfData.GetLv() : lv;
        int levelgold = 0;
        for (int i = GetLv(false); i < t; i++)
        {
            levelgold += GetConfig().GetLevupNeedGold(i);
        }
        return levelgold;
    }

    /// <summary>
    /// Returns the level reachable with gold plus diamonds counted as 2000 gold each, capped at the
    /// role level. A budget of 250 with costs of 100 from level 5 gives totals of 100, 200 and 300,
    /// so it stops at 7.
    /// </summary>
    public int GetAllGoldLv()
    {
        int index = Singleton<PlayerData>.Instance.selfData.GetLv();
        long gold = 0;
        long tg = Singleton<PlayerData>.Instance.GetGold() + Singleton<PlayerData>.Instance.GetDaimond() * 2000L;
        for (int i = GetLv(false); i < Singleton<PlayerData>.Instance.selfData.GetLv(); i++)
        {
            gold += GetConfig().GetLevupNeedGold(i);
            if (gold > tg)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    public int GetChips()
    {
        ItemInfo info = Singleton<PlayerData>.Instance.GetBag().GetMercenarChipById(GetConfig().ChipID);
        return info == null ? 0 : info.GetNum();
    }

    public int GetChipID()
    {
        return GetConfig().ChipID;
    }

    public int GetRMB()
    {
        return (int)GameConfig.GetDaimond(GetConfig().RBM);
    }

    public int GetlevupNeedChip()
    {
        return GetConfig().GetLevupNeedChip(starLv);
    }

    /// <summary>
    /// int.Parse throws when MerAI is not a whole number.
    /// </summary>
    public int GetMerAI()
    {
        return int.Parse(GetConfig().MerAI);
    }

    /// <summary>
    /// True only for an open, non-trial mercenary below the star cap that has enough chips for the
    /// next star.
    /// </summary>
    public bool CheckAdvanced()
    {
        if (eState == (int)MercenarySTATE.TRY)
        {
            return false;
        }

        if (CheckAllowUpdrageStar() && IsOpen())
        {
            return GetChips() >= GetlevupNeedChip();
        }
        return false;
    }

    /// <summary>
    /// True only for an open, non-trial mercenary below both the level cap and the role level whose
    /// level-up gold is covered.
    /// </summary>
    public bool CheckUpdrage()
    {
        if (eState == (int)MercenarySTATE.TRY)
        {
            return false;
        }
        if (lv < GetMaxLv() && IsOpen() && lv < Singleton<PlayerData>.Instance.selfData.GetLv())
        {
            return Singleton<PlayerData>.Instance.GetGold() >= GetLevupNeedGold();
        }
        return false;
    }

    /// <summary>
    /// Spends the chips, then raises the star, which saves; unlike CheckAdvanced, it does not test
    /// IsOpen or the trial state.
    /// </summary>
    public bool UseChip()
    {
        if (CheckAllowUpdrageStar() && GetChips() >= GetlevupNeedChip())
        {
            Singleton<PlayerData>.Instance.GetBag().UseMercenarChip(GetConfig().ChipID, GetlevupNeedChip());
            AddStarLv();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs once per instance; every value in the state table is cast to StateConfig, and those
    /// whose LivingID matches id are kept.
    /// </summary>
    public void InitStates()
    {
        if (states == null)
        {
            states = new List<StateConfig>();
            System.Collections.Generic.Dictionary<int, ConfigBase> item = GameDB.GetStateConfigs();
            foreach (StateConfig ste in item.Values)
            {
                if (ste.LivingID == this.id)
                {
                    states.Add(ste);
                }
            }
        }
    }

    /// <summary>
    /// Returns the first state matching both name and stage, or null.
    /// </summary>
    public override StateConfig GetStateConfig(string skillName, ControllerBase.AttackStage stage)
    {
        foreach (StateConfig s in states)
        {
            if (s.GetStateName().CompareTo(skillName) == 0 && s.GetStage() == stage)
            {
                return s;
            }
        }
        return null;
    }

    /*伤害系数*/
    public override float GetSkillAdd(string skillName)
    {
        // GetSkill falls back to the first skill, so the default of 1 is reached only when that
        // skill is null.
        MercenarSkillInfo m = GetSkill(skillName);
        if (m != null)
        {
            return m.GetAtkAdd();
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Reuses the cached config while the same skill name is asked for again.
    /// </summary>
    public override ActiveSkillConfig GetASkillConfig(string skillName)
    {
        if (skillNameBack.CompareTo(skillName) != 0)
        {
            skillNameBack = skillName;
            aSkillConfigBack = GetSkill(skillName).GetConfig();
        }
        return aSkillConfigBack;
    }

    /// <summary>
    /// Each capability flag is true only when its config column equals 1.
    /// </summary>
    public override bool isCanBlock()
    {
        return GetConfig().Blockable == 1;
    }

    public override bool isCanVertigo()
    {
        return GetConfig().VertigoAble == 1;
    }

    public override bool isCanFly()
    {
        return GetConfig().FlyAble == 1;
    }

    public override bool isCanDown()
    {
        return GetConfig().DownAble == 1;
    }

    public override bool isCanBack()
    {
        return GetConfig().BackAble == 1;
    }

    public override float GetMinRange()
    {
        return GetConfig().MinRange;
    }

    public override float GetMaxRange()
    {
        return GetConfig().MaxRange;
    }

    public override float GetWeight()
    {
        return GetConfig().Weight;
    }

    public override float GetZoom()
    {
        return GetConfig().Zoom;
    }

    public override float GetInterval()
    {
        return GetConfig().Interval;
    }

    public override string GetAI()
    {
        return GetConfig().AI;
    }

    public override string GetPortrait()
    {
        return GetConfig().Portrait;
    }

    public override float GetBackResistance()
    {
        return GetConfig().BackResistance;
    }


}

/// <summary>
/// Skill wrapper keyed by a monster skill id; every getter looks the config up again.
/// </summary>
public class MercenarSkillInfo : BaseInfo
{
    int id;
    public MercenarSkillInfo(int d)
    {
        id = d;
    }

    public string GetNote()
    {
        return GetConfig().Note;
    }

    public string GetName()
    {
        return GetConfig().StateName;
    }

    public string GetNumb()
    {
        return GetConfig().SkillNumb;
    }

    public float GetAtkAdd()
    {
        return GetConfig().ATKAdd;
    }

    public MonsterASkillConfig GetConfig()
    {
        return GameDB.GetMonstSkillConfig(id);
    }
}
