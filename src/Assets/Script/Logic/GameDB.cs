/*
 * Loads the game's configuration tables into memory once and serves typed lookups and filtered
 * views of them. InitDBNew reads each named table's bytes through FileDB.LoadByte, decodes them
 * with Encoding.Default and parses them with ConfigBase.GetConfigListFormData into int-keyed
 * dictionaries held in static fields that every caller shares. The getters cast stored ConfigBase
 * entries back to their concrete types, copy a table's values into a fresh list, or scan a table
 * for rows that match. InitDBNew must run before any getter, because until then every field is
 * null and each lookup throws NullReferenceException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;


public class GameDB
{
    static Dictionary<int, ConfigBase> exercisesConfig;             // key：经脉id
    static Dictionary<int, ConfigBase> attributeConfig;             // key：1男/2女
    static Dictionary<int, ConfigBase> roleConfig;                  // key : Level
    static Dictionary<int, ConfigBase> roleSkillConfig;             // key : SkillId
    /// <summary>
    /// Example of this key: skill 3 at level 2 is stored under 32, which stays unique per skill
    /// only while Level stays in the range 0 to 9.
    /// </summary>
    static Dictionary<int, ConfigBase> roleASkillConfig;            // key : SkillId * 10 + Level
    static Dictionary<int, ConfigBase> settingConfig;
    static Dictionary<int, ConfigBase> mercenaryConfig;             // key : MercenaryId
    static Dictionary<int, ConfigBase> mercenaryStarLvConfig;       // key : MercenaryId
    static Dictionary<int, ConfigBase> itemConfig;                  // key : ItemId
    static Dictionary<int, ConfigBase> suitConfig;                  // key : suitid
    static Dictionary<int, ConfigBase> equConfig;                   // key : euqid
    static Dictionary<int, ConfigBase> forceConfig;                 // key : lv
    static Dictionary<int, ConfigBase> fightConfig;                 // key : lv
    static Dictionary<int, ConfigBase> monstSkillConfig;                // key : lv
    static Dictionary<int, ConfigBase> equAdvancedConfig;                // key : id
    static Dictionary<int, ConfigBase> equLvConfig;                // key : lv
    static Dictionary<int, ConfigBase> plotConfig;
    static Dictionary<int, ConfigBase> achieveConfig;               // key : achieveid
    static Dictionary<int, ConfigBase> shopConfig;                  // key : shopid
    static Dictionary<int, ConfigBase> payConfig;                   // key : payid
    static Dictionary<int, ConfigBase> weightConfig;                // key : Pro
    /// <summary>
    /// GetVipConfig adds 16 to the level for a non-male player, so this table holds two consecutive
    /// runs of VIP rows.
    /// </summary>
    static Dictionary<int, ConfigBase> vipConfig;                   // key : VipLevel
    static Dictionary<int, ConfigBase> nameConfig;
    static Dictionary<int, ConfigBase> levelConfig;
    static Dictionary<int, ConfigBase> openConfig;
    static Dictionary<int, ConfigBase> taskConfig;
    static Dictionary<int, ConfigBase> chestConfig;
    static Dictionary<int, ConfigBase> moneyConfig;
    static Dictionary<int, ConfigBase> promptConfig;
    static Dictionary<int, ConfigBase> livenessConfig;
    static Dictionary<int, ConfigBase> battleMonsterConfig;
    static Dictionary<int, ConfigBase> fruitLuckDrawConfig;
    static Dictionary<int, ConfigBase> buyConfig;
    static Dictionary<int, ConfigBase> sevenConfig;
    static Dictionary<int, ConfigBase> monsterConfig;
    static Dictionary<int, ConfigBase> stateConfig;
    static Dictionary<int, ConfigBase> levelRankConfig;
    static Dictionary<int, ConfigBase> levelRewardConfig;

    /// <summary>
    /// Instances hold no state, because every field and method here is static.
    /// </summary>
    public GameDB()
    {
        
    }
    /// <summary>
    /// Calling this again replaces every dictionary with a freshly parsed one, so references that
    /// callers took earlier through GetRoleASkillConfigs, GetStateConfigs or
    /// GetBattleMapMonsterConfigs keep pointing at the old tables. Encoding.Default depends on the
    /// runtime and system, so the stored bytes must be in that encoding for the text to parse
    /// correctly.
    /// </summary>
    public static void InitDBNew()
    {
        string str = Encoding.Default.GetString(FileDB.LoadByte("NameConfig"));
        nameConfig = ConfigBase.GetConfigListFormData<NameConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("MonsterConfig"));
        monsterConfig = ConfigBase.GetConfigListFormData<MonsterConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("StateConfig"));
        stateConfig = ConfigBase.GetConfigListFormData<StateConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("ExercisesConfig"));
        exercisesConfig = ConfigBase.GetConfigListFormData<ExercisesConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("AttributeConfig"));
        attributeConfig = ConfigBase.GetConfigListFormData<AttributeConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("RoleLevelConfig"));
        roleConfig = ConfigBase.GetConfigListFormData<RoleLevelConfig>(str);

        str = Encoding.Default.GetString ( FileDB.LoadByte("RoleSkillConfig"));
        roleSkillConfig = ConfigBase.GetConfigListFormData<RoleSkillConfig> ( str );

        str = Encoding.Default.GetString(FileDB.LoadByte("RoleASkillConfig"));
        roleASkillConfig = ConfigBase.GetConfigListFormData<RoleASkillConfig>(str);

        // The resource is named SettingsConfig, but it fills settingConfig, which GetSettings
        // reads under key 1.
        str = Encoding.Default.GetString(FileDB.LoadByte("SettingsConfig"));
        settingConfig = ConfigBase.GetConfigListFormData<SettingsConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("MercenaryConfig"));
        mercenaryConfig = ConfigBase.GetConfigListFormData<MercenaryConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("ItemConfig"));
        itemConfig = ConfigBase.GetConfigListFormData<ItemConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("SuitConfig"));
        suitConfig = ConfigBase.GetConfigListFormData<SuitConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("EquConfig"));
        equConfig = ConfigBase.GetConfigListFormData<EquConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("ForceConfig"));
        forceConfig = ConfigBase.GetConfigListFormData<ForceConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("FightingSpiritConfig"));
        fightConfig = ConfigBase.GetConfigListFormData<FightingSpiritConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("MonsterASkillConfig"));
        monstSkillConfig = ConfigBase.GetConfigListFormData<MonsterASkillConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("EquAdvancedConfig"));
        equAdvancedConfig = ConfigBase.GetConfigListFormData<EquAdvancedConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("EquLvConfig"));
        equLvConfig = ConfigBase.GetConfigListFormData<EquLvConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("PlotConfig"));
        plotConfig = ConfigBase.GetConfigListFormData<PlotConfig>(str);
        
        str = Encoding.Default.GetString(FileDB.LoadByte("AchieveConfig"));
        achieveConfig = ConfigBase.GetConfigListFormData<AchieveConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("ShopConfig"));
        shopConfig = ConfigBase.GetConfigListFormData<ShopConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("BattleMonsterConfig"));
        battleMonsterConfig = ConfigBase.GetConfigListFormData<BattleMonsterConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("FruitLuckDrawConfig"));
        fruitLuckDrawConfig = ConfigBase.GetConfigListFormData<FruitLuckDrawConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("PayConfig"));
        payConfig = ConfigBase.GetConfigListFormData<PayConfig>(str);
        
        str = Encoding.Default.GetString(FileDB.LoadByte("WeightConfig"));
        weightConfig = ConfigBase.GetConfigListFormData<WeightConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("VipConfig"));
        vipConfig = ConfigBase.GetConfigListFormData<VipConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("LevelConfig"));
        levelConfig = ConfigBase.GetConfigListFormData<LevelConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("OpenConfig"));
        openConfig = ConfigBase.GetConfigListFormData<OpenConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("TaskConfig"));
        taskConfig = ConfigBase.GetConfigListFormData<TaskConfig>(str);

        // The resource name MercenarylvConfig does not match the field name; this table is served
        // through GetMercenaryStarLvconfig.
        str = Encoding.Default.GetString(FileDB.LoadByte("MercenarylvConfig"));
        mercenaryStarLvConfig = ConfigBase.GetConfigListFormData<MercenarylvConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("ChestConfig"));
        chestConfig = ConfigBase.GetConfigListFormData<ChestConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("MoneyConfig"));
        moneyConfig = ConfigBase.GetConfigListFormData<MoneyConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("PromptConfig"));
        promptConfig = ConfigBase.GetConfigListFormData<PromptConfig>(str);

        // The resource LivenessReward fills livenessConfig.
        str = Encoding.Default.GetString(FileDB.LoadByte("LivenessReward"));
        livenessConfig = ConfigBase.GetConfigListFormData<LivenessReward>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("BuyConfig"));
        buyConfig = ConfigBase.GetConfigListFormData<BuyConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("SevenConfig"));
        sevenConfig = ConfigBase.GetConfigListFormData<SevenConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("LevelRankConfig"));
        levelRankConfig = ConfigBase.GetConfigListFormData<LevelRankConfig>(str);

        str = Encoding.Default.GetString(FileDB.LoadByte("LevelRewardConfig"));
        levelRewardConfig = ConfigBase.GetConfigListFormData<LevelRewardConfig>(str);
    }

    /// <summary>
    /// 已废弃
    /// </summary>
    public static void InitDB()
    {
    }

    /// <summary>
    /// Like the other single-id getters, this indexes the dictionary directly, so a missing id
    /// throws KeyNotFoundException rather than returning null, and a row of another type would
    /// throw InvalidCastException.
    /// </summary>
    public static BuyConfig GetBuyConfig(int id)
    {
        return (BuyConfig)buyConfig[id];
    }

    public static SevenConfig GetSevenConfig(int id)
    {
        return (SevenConfig)sevenConfig[id];
    }


    public static FruitLuckDrawConfig GetFruitLuckDrawConfig(int id)
    {
        return (FruitLuckDrawConfig)fruitLuckDrawConfig[id];
    }

    /// <summary>
    /// Like the other list getters, this copies the values into a new list, so the caller may add
    /// or remove entries without touching the table, though the entries are the same objects. The
    /// order follows the dictionary's enumeration and is not documented to be sorted by key.
    /// </summary>
    public static List<LivenessReward> GetLivenessConfigs()
    {
        List<LivenessReward> ret = new List<LivenessReward>();
        foreach (LivenessReward config in livenessConfig.Values)
        {
            ret.Add(config);
        }
        return ret;
    }

    public static LivenessReward GetLivenessConfig(int id)
    {
        return (LivenessReward)livenessConfig[id];
    }

    /// <summary>
    /// Unity's integer Random.Range excludes its upper bound, so this picks a key from 1 to Count
    /// inclusive. For example, 5 prompts keyed 1 to 5 give Range(1, 6) and one of keys 1 to 5. The
    /// keys must run contiguously from 1, because any gap can produce a key that is absent and
    /// throws. An empty table gives Range(1, 1), which returns 1, and that lookup throws.
    /// </summary>
    public static PromptConfig GetPrompt()
    {
        return (PromptConfig)promptConfig[UnityEngine.Random.Range(1, promptConfig.Values.Count+1)];
    }

    public static MoneyConfig GetMoneyConfig(int id)
    {
        return (MoneyConfig)moneyConfig[id];
    }

    public static List<ChestConfig> GetChestConfigs()
    {
        List<ChestConfig> ret = new List<ChestConfig>();
        foreach (ChestConfig config in chestConfig.Values)
        {
            ret.Add(config);
        }
        return ret;
    }


    public static MercenarylvConfig GetMercenaryStarLvconfig(int id)
    {
        return (MercenarylvConfig)mercenaryStarLvConfig[id];
    }

    public static TaskConfig GetTaskConfig(int id)
    {
        return (TaskConfig)taskConfig[id];
    }

    public static List<TaskConfig> GetTaskConfigs()
    {
        List<TaskConfig> ret = new List<TaskConfig>();
        foreach ( TaskConfig config in taskConfig.Values )
        {
            ret.Add(config);
        }
        return ret;
    }

    public static List<OpenConfig> GetOpenConfigs()
    {
        List<OpenConfig> ret = new List<OpenConfig>();
        foreach ( OpenConfig config in openConfig.Values )
        {
            ret.Add(config);
        }
        return ret;
    }

    public static OpenConfig GetOpenConfig(int id)
    {
        return (OpenConfig)openConfig[id];
    }


    public static LevelConfig GetLevelConfig(int id)
    {
        return (LevelConfig)levelConfig[id];
    }


    public static List<LevelConfig> GetLevelConfigs()
    {
        List<LevelConfig> ret = new List<LevelConfig>();
        foreach ( LevelConfig config in levelConfig.Values )
        {
            ret.Add(config);
        }
        return ret;
    }

    /// <summary>
    /// Keeps one name per map by taking rows whose id leaves remainder 1 when divided by
    /// MAP_LEVEL_COUNT and whose Type is 1. With a count of N, ids 1, N+1, 2N+1 and so on qualify.
    /// The names come out in the table's enumeration order.
    /// </summary>
    public static List<string> GetMapNames()
    {
        List<string> ret = new List<string>();
        foreach (LevelConfig config in levelConfig.Values)
        {
            if ( config._id % (int)GameConfig.MAP_LEVEL_COUNT == 1  && config.Type == 1)
            {
                ret.Add(config.MapNote);
            }
        }
        return ret;
    }

    /// <summary>
    /// Collects every Type 3 row belonging to the given map; an unknown map gives an empty list,
    /// not null.
    /// </summary>
    public static List<LevelConfig> GetInstanceZonesConfigs(int mapID)
    {
        List<LevelConfig> ret = new List<LevelConfig>();
        foreach (LevelConfig config in levelConfig.Values)
        {
            if (config.Type == 3 && config.MapID == mapID)
            {
                ret.Add(config);
            }
        }
        return ret;
    }

    /// <summary>
    /// LevelID is 1-based and fills slot LevelID - 1, so level 1 lands in slot 0. A LevelID of 0 or
    /// above MAP_LEVEL_COUNT throws IndexOutOfRangeException. Levels the table lacks leave null
    /// slots, and when two rows share a LevelID the one enumerated later wins.
    /// </summary>
    public static LevelConfig[] GetMapLevelConfigs(int mapID)
    {
        LevelConfig[] ret = new LevelConfig[(int)GameConfig.MAP_LEVEL_COUNT];
        foreach ( LevelConfig config in levelConfig.Values )
        {
            if ( config.MapID == mapID )
            {
                ret[config.LevelID - 1] = config;
            }
        }
        return ret;
    }

    public static List<NameConfig> GetAllNames()
    {
        List<NameConfig> ret = new List<NameConfig>();
        foreach (NameConfig config in nameConfig.Values)
        {
            ret.Add(config);
        }
        return ret;
    }

    /// <summary>
    /// Builds a temporary ItemInfo for every item config, always with the same fixed constructor
    /// arguments, so it can ask for the item type and suit id. It returns the equipment pieces
    /// whose suit id equals id. This is a full scan of the item table on every call.
    /// </summary>
    public static List<ItemInfo> GetSuitById(int id)
    {
        List<ItemInfo> ret = new List<ItemInfo>();
        List<ItemConfig> allaItemConfigs = GetItemConfigs();
        foreach (ItemConfig config in allaItemConfigs)
        {
            ItemInfo itemInfo = new ItemInfo(config._id, 1, true, true);
            if (itemInfo.GetItemType() ==  ItemType.EQUIP)
            {
                if (itemInfo.GetSuitID() == id)
                {
                    ret.Add(itemInfo);
                }
            }
            
        }
        return ret;
    }

    /// <summary>
    /// An item passes when its type equals type, its rarity is at most rare, and its man field is 0
    /// (any role) or equals role. For the arena it must also have a nonzero JingjiGold. Otherwise
    /// it must have a nonzero diamond price or a nonzero gold price. Example: with rare 3, items of
    /// rarity 1, 2 and 3 pass the rarity check and rarity 4 does not.
    /// </summary>
    public static List<ItemInfo> GetItemByType(ItemType type, int rare, int role, bool isArena = false)
    {
        List<ItemInfo> ret = new List<ItemInfo>();
        List<ItemConfig> allaItemConfigs = GetItemConfigs();
        foreach (ItemConfig config in allaItemConfigs)
        {
            ItemInfo itemInfo = new ItemInfo(config._id, 1, true, true);
            if (itemInfo.GetItemType() == type && itemInfo.GetRare() <= rare )
            {
                if ((config.man == 0 || config.man == role))
                {
                    if (isArena)
                    {
                        if (config.JingjiGold != 0)
                        {
                            ret.Add(itemInfo);
                        }
                    }
                    else if (config.PurchaseDiamand != 0 || config.PurchaseGold != 0)
                    {
                        ret.Add(itemInfo);
                    }

                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Clamps the level to MAXVIP before the offset, so a non-male player's key is at most MAXVIP +
    /// 16. When selfData is null the offset is skipped and the unshifted row is returned. Example:
    /// level 3 for a non-male player reads key 19. Levels below zero are not clamped.
    /// </summary>
    public static VipConfig GetVipConfig(int lv)
    {
        if (lv > (int)GameConfig.MAXVIP)
        {
            lv = (int)GameConfig.MAXVIP;
        }
        if (Singleton<PlayerData>.Instance.selfData != null)
        {
            if (Singleton<PlayerData>.Instance.selfData.IsMan() == false)
            {
                lv += 16;
            }
        }
        return (VipConfig)vipConfig[lv];
    }

    public static List<WeightConfig> GetWeightConfigs()
    {
        List<WeightConfig> ret = new List<WeightConfig>();
        foreach (WeightConfig config in weightConfig.Values)
        {
            ret.Add(config);
        }
        return ret;
    }

    public static PayConfig GetPayConfig(int id)
    {
        return (PayConfig)payConfig[id];
    }

    public static List<PayConfig> GetPayConfigs()
    {
        List<PayConfig> ret = new List<PayConfig>();
        foreach ( PayConfig config in payConfig.Values )
        {
            ret.Add(config);
        }
        return ret;
    }

    public static List<ItemConfig> GetItemConfigs()
    {
        List<ItemConfig> ret = new List<ItemConfig>();
        foreach ( ItemConfig config in itemConfig.Values )
        {
            ret.Add(config);
        }
        return ret;
    }

    public static ShopConfig GetShopConfig(int id)
    {
        return (ShopConfig)shopConfig[id];
    }

    /// <summary>
    /// Uses a different ItemInfo constructor from the search methods above and passes each config's
    /// own Rare value.
    /// </summary>
    public static List<ItemInfo> GetAllItems()
    {
        List<ItemInfo> ret = new List<ItemInfo>();

        foreach (ItemConfig config in itemConfig.Values)
        {
            ret.Add(new ItemInfo(config._id, 1, 1, config.Rare));
        }

        return ret;
    }

    public static AchieveConfig GetAchieveConfig(int id)
    {
        return (AchieveConfig)achieveConfig[id];
    }
    public static List<AchieveConfig> GetAchieveConfigs()
    {
        List<AchieveConfig> achieveConfigs = new List<AchieveConfig>();
        foreach ( AchieveConfig config in achieveConfig.Values )
        {
            achieveConfigs.Add(config);
        }
        return achieveConfigs;
    }

    public static PlotConfig GetPlotConfig(int id)
    {
        return (PlotConfig)plotConfig[id];
    }

    public static EquLvConfig GetEquLvConfig(int lv)
    {
        return (EquLvConfig)equLvConfig[lv];
    }

    public static EquAdvancedConfig GetEquAdvancedConfig(int id)
    {
        return (EquAdvancedConfig)equAdvancedConfig[id];
    }

    public static MonsterASkillConfig GetMonstSkillConfig(int id)
    {
        return (MonsterASkillConfig)monstSkillConfig[id];
    }

    public static FightingSpiritConfig GetFightingSpiritConfig(int lv)
    {
        return (FightingSpiritConfig)fightConfig[lv];
    }

    public static ForceConfig GetForceConfig(int lv)
    {
        return (ForceConfig)forceConfig[lv];
    }

    public static EquConfig GetEquConfig(int id)
    {
        return (EquConfig)equConfig[id];
    }

    public static SuitConfig GetSuitConfig(int id)
    {
        return (SuitConfig)suitConfig[id];
    }

    public static ItemConfig GetItemConfig(int id)
    {
        return (ItemConfig)itemConfig[id];
    }

    public static MercenaryConfig GetMercenaryConfig(int id)
    {
        return (MercenaryConfig)mercenaryConfig[id];
    }

    public static List<RoleSkillConfig> GetRoleSkillConfigs()
    {
        List<RoleSkillConfig> myRoleSkillConfig = new List<RoleSkillConfig>();
        foreach ( RoleSkillConfig config in roleSkillConfig.Values )
        {
            myRoleSkillConfig.Add(config);
        }
        return myRoleSkillConfig;
    }

    public static RoleSkillConfig GetRoleSkillConfig(int id)
    {
        return (RoleSkillConfig)roleSkillConfig[id];
    }

    public static List<MercenaryConfig> GetMercenaryConfigs()
    {
        List<MercenaryConfig> mercenaryConfigs = new List<MercenaryConfig>();
        foreach (MercenaryConfig config in mercenaryConfig.Values)
        {
            mercenaryConfigs.Add(config);
        }
        return mercenaryConfigs;
    }

    public static ExercisesConfig GetExercisesConfig(int id)
    {
        return (ExercisesConfig)exercisesConfig[id];
    }

    public static List<ExercisesConfig> GetExercisesConfigs()
    {
        List<ExercisesConfig> exercisesConfigs = new List<ExercisesConfig>();

        foreach (ExercisesConfig config in exercisesConfig.Values)
        {
            exercisesConfigs.Add(config);
        }
        return exercisesConfigs;
    }

    /// <summary>
    /// Requires PlayerData.selfData to be set, because IsMan is called on it without a null check.
    /// For a non-male player the id is lowered by 14 before the search, so id 20 searches for Param
    /// 6. It returns the first Type 7 item whose Param equals the adjusted id. When none matches,
    /// it logs an error and returns null.
    /// </summary>
    public static ItemConfig GetExercisesItemId(int id)
    {
        // 7:经脉
        if (Singleton<PlayerData>.Instance.selfData.IsMan() == false)
        {
            id -= 14;
        }
        foreach (ItemConfig config in itemConfig.Values)
        {
            if (config.Type == 7 && config.Param == id)
            {
                return ((ItemConfig)config);
            }
        }
        Debug.LogError("好像没有这个秘籍");
        return null;
    }

    public static AttributeConfig GetAttributeConfig(int id)
    {
        return (AttributeConfig)attributeConfig[id];
    }

    public static RoleLevelConfig GetRoleCofig(int id)
    {

        return (RoleLevelConfig)roleConfig[id];
    }

    /// <summary>
    /// Role-level rows for the female role sit 100 keys above the male ones, so level 5 reads key
    /// 105 when the current role id equals WOMAN_PLAYER. The stored Title is passed through
    /// TextTool.LanguageForNGUI before it is returned. This overload needs selfData and its role
    /// info to be non-null.
    /// </summary>
    public static string GetRoleTitle(int id)
    {
        if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId() == (int)GameConfig.WOMAN_PLAYER)
        {
            id += 100;
        }
        return Singleton<TextTool>.Instance.LanguageForNGUI(GetRoleCofig(id).Title);
    }

    /// <summary>
    /// Same mapping as the overload above, but the role id is supplied by the caller, so this one
    /// does not read PlayerData.
    /// </summary>
    public static string GetRoleTitle(int roldId, int id)
    {
        if (roldId == (int)GameConfig.WOMAN_PLAYER)
        {
            id += 100;
        }
        return Singleton<TextTool>.Instance.LanguageForNGUI(GetRoleCofig(id).Title);
    }

    public static RoleASkillConfig GetRoleASkillConfig(int id)
    {
        return (RoleASkillConfig)roleASkillConfig[id];
    }
    /// <summary>
    /// Returns the live dictionary rather than a copy, so a caller's changes are seen by every
    /// later lookup until InitDBNew reloads the table.
    /// </summary>
    public static Dictionary<int, ConfigBase> GetRoleASkillConfigs()
    {
        return roleASkillConfig;
    }
    /// <summary>
    /// Only the row under key 1 is ever served from the settings table.
    /// </summary>
    public static SettingsConfig GetSettings()
    {
        return (SettingsConfig)settingConfig[1];
    }
    public static MonsterConfig GetMonsterConfig(int id)
    {
        return (MonsterConfig)monsterConfig[id];
    }

    /// <summary>
    /// Scans battle rows whose LevelID equals id and walks each row's EnemyIDValue list with a
    /// 1-based index from 1 to ListCount. It returns the monster for the first value from 201
    /// through 299. A matching row without such a value does not stop the search, and the loop
    /// moves on to any other row with the same LevelID. It returns null when nothing qualifies, but
    /// a qualifying id that is missing from the monster table throws.
    /// </summary>
    public static MonsterConfig GetBattleMapMonsterConfig(int id)
    {
        foreach(BattleMonsterConfig config in battleMonsterConfig.Values)
        {
            if ( config.LevelID == id )
            {
                for (int index = 1; index <= config.EnemyIDValue.ListCount(); index++)
                {
                    if (config.EnemyIDValue.GetValue(index) > 200 && config.EnemyIDValue.GetValue(index) <= 299)
                    {
                        return GetMonsterConfig((int)config.EnemyIDValue.GetValue(index));
                    }
                    
                }
            }
        }
        return null;
    }

    public static Dictionary<int, ConfigBase> GetBattleMapMonsterConfigs()
    {
        return battleMonsterConfig;
    }

    public static Dictionary<int, ConfigBase> GetStateConfigs()
    {
        return stateConfig;
    }

    /// <summary>
    /// Takes Number1 from the first row whose Rank equals id. Because the fallback tests ret == 0,
    /// a matching row whose Number1 is 0 also falls back, like a missing rank, to the row with Rank
    /// 0. When neither lookup succeeds the result is 0.
    /// </summary>
    public static int GetLevelRankCount(int id)
    {
        int ret = 0;
        foreach( LevelRankConfig config in levelRankConfig.Values )
        {
            if ( id == config.Rank )
            {
                ret = config.Number1;
                break;
            }
        }

        // 没有找到对应得id的战级
        if (ret == 0)
        {
            foreach(LevelRankConfig config in levelRankConfig.Values )
            {
                if ( config.Rank == 0 )
                {
                    ret = config.Number1;
                    break;
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Compares the enum's integer value with the stored Type and returns the first row matching
    /// both the map and the type, or null when none does.
    /// </summary>
    public static LevelRewardConfig GetLevelRewardConfig(int mapID, LevelType type)
    {
        foreach( LevelRewardConfig config in levelRewardConfig.Values )
        {
            if ( config.MapID == mapID && config.Type == (int)type )
            {
                return config;
            }
        }
        return null;
    }

    /// <summary>
    /// The list has the same copy semantics and enumeration order as the other list getters.
    /// </summary>
    public static List<LevelRewardConfig> GetLevelRewardConfigs()
    {
        List<LevelRewardConfig> ret = new List<LevelRewardConfig>();
        foreach ( LevelRewardConfig config in levelRewardConfig.Values )
        {
            ret.Add(config);
        }

        return ret;
    }
}
