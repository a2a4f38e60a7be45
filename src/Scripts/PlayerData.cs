/*
 * Holds the local player's whole state as one singleton and answers the game's questions about it.
 * Init copies a saved PlayerPackage_R2 into ObscuredTypes fields and lists, fills in defaults for
 * parts the save lacks, and builds selfData. It then runs CheckResetTime so that day, month and
 * hour resets that fell between the last login and now are applied before the new login time is
 * saved. Most setters change memory and then ask BatNet.Instance to save the matching part, and
 * most getters go through selfData, so nearly every member needs Init to have run first.
 * UpdateTimes and ResetTimes advance all running countdowns together, and the last region adds up
 * a battle number from role, skills, fight source, force level, exercises and mercenaries.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

//玩家数据
public class PlayerData : Singleton<PlayerData>
{
    /// <summary>
    /// The player's own role, created in Init; it stays null until then, which GetNickName, the
    /// money getters, SetPreLoginTime, ResetDaySys and UpdateFight check for.
    /// </summary>
    public RoleData selfData;
    /// <summary>
    /// Separate role built by CreateTutorialData; UpdateFight ticks it only while selfData is still
    /// null.
    /// </summary>
    public RoleData TutorialData;
    /// <summary>
    /// Other players' roles, replaced as a whole by CreateOtherPlayer or SetOtherDatas; UpdateFight
    /// ticks only the entry at index 0.
    /// </summary>
    public List<RoleData> otherData;
    public WorldBossInfo boss;
    public ObscuredBool isTutoria;
    /// <summary>
    /// Boss countdown: ResetBossCd sets it to GameConfig.BOSS_CD, Init rebuilds it from
    /// startBossCdTime, and UseReliveTime and BossReliveTimeReset lower it, each flooring at zero.
    /// </summary>
    private ObscuredInt reliveTime;
    /// <summary>
    /// Server time at which the boss countdown last started; Init subtracts the time elapsed since
    /// then to restore reliveTime after a restart.
    /// </summary>
    public ObscuredLong startBossCdTime;
    /// <summary>
    /// Time of the last login or reset check; CheckResetTime compares it with the current server
    /// time and moves it forward.
    /// </summary>
    public ObscuredLong preLoginTime;
    /// <summary>
    /// Name returned by GetNickName while selfData is still null.
    /// </summary>
    public ObscuredString tempNickName;
    /// <summary>
    /// Holds the saved login time from Init until it is copied into preLoginTime just before
    /// CheckResetTime runs.
    /// </summary>
    public ObscuredLong tempLoginTime;
    /// <summary>
    /// When set, UpdateTimes and ResetTimes also advance the boss's own timer, so boss must be
    /// non-null while it is true.
    /// </summary>
    public ObscuredBool isAtkBoss;
    public ObscuredBool stopUpdateRolePro;
    public ObscuredString uid;
    public ObscuredString pids;
    /// <summary>
    /// Read by GetMultReward and GetMultExp to find the start and end of the double-drop and
    /// double-exp windows.
    /// </summary>
    public ServerListData serverData;

    public void CreateTutorialData()
    {
        // Builds the tutorial role from a new package for selfData's role id, so selfData must
        // exist; setRoleData links the role info back to its owner before GetCurrentPro works out
        // its properties.
        TutorialData = new RoleData(new PlayerPackage_R2(selfData.GetRoleInfo().GetRoleId(), true), isArenaPlayer: false);
        TutorialData.GetRoleInfo().setRoleData(TutorialData);
        TutorialData.GetRoleInfo().GetCurrentPro();
    }

    public ObscuredString tid = "1";

    #region 雇佣兵的试炼，传入雇佣兵的ID即可
    private ObscuredInt tryMercanaryID;
    /// <summary>
    /// The id is stored as given, with no check, and read back by GetTryMercanaryID.
    /// </summary>
    public void SetTryMercanaryID(int id)
    {
        tryMercanaryID = id;
    }

    public int GetTryMercanaryID()
    {
        return tryMercanaryID;
    }
    #endregion

    /// <summary>
    /// Loaded from the save in Init and changed only through SetMerPuzzle.
    /// </summary>
    ObscuredBool isMerPuzzle;
    public bool GetMerPuzzle()
    {
        return isMerPuzzle;
    }
    public void SetMerPuzzle(bool isMer)
    {
        isMerPuzzle = isMer;
    }
    #region 读取是否有好友
    string frList;
    public void SetFrlist(string list)
    {
        frList = list;
    }
    public  bool GetFrlist()
    {
        
        // True only when the stored text is exactly "1"; null, empty or any other text gives
        // false.
        return frList == "1";
    }
    #endregion

    //生成其他玩家数据
    public void CreateOtherPlayer(List<PlayerPackage_R2> pr2)
    {
        // A new list on each call, so roles from an earlier call are dropped; each one is built as
        // an arena player and linked with setRoleData the same way selfData is.
        otherData = new List<RoleData>();
        for (int i = 0; i < pr2.Count; i++)
        {
            RoleData role = new RoleData(pr2[i], isArenaPlayer: true);
            role.GetRoleInfo().setRoleData(role);
            this.otherData.Add(role);
        }
    }

    DynPartyInfo dParty;

    //获取动态竞技场信息
    public DynPartyInfo GetDynParty()
    {
        return dParty;
    }

    //根据游戏服务器职业编号获取网站的职业编号
    public int GetRoleIdForJson(int rid)
    {
        int rids = 0;

        // Only GameConfig.MAN_PLAYER maps to 1; every other id, known or not, maps to 2. Both shop
        // refreshes pass this value to GameDB.GetItemByType.
        if (rid == GameConfig.MAN_PLAYER)
        {
            rids = 1;
        }
        else
        {
            rids = 2;
        }

        return rids;
    }

    public int GetReliveTime()
    {
        return reliveTime;
    }

    public bool CheckSkillRed()
    {
        // Returns true at the first skill whose CheckNeedShowRed is true; an empty skill list
        // gives false.
        for (int i = 0; i < selfData.GetAllSkill().Count; i++)
        {
            if (selfData.GetAllSkill()[i].CheckNeedShowRed())
            {
                return true;
            }
        }

        return false;
    }

    ObscuredBool[] taskBox;

    public bool[] GetTaskBoxState()
    {
        // Copies into a plain bool array, so changes the caller makes never reach taskBox; taskBox
        // must already exist, so Init must have run.
        bool[] state = new bool[taskBox.Length];

        for (int i = 0; i < taskBox.Length; i++)
        {
            state[i] = taskBox[i];
        }

        return state;
    }

    public bool CheckAllowGetTaskBox(int index)
    {
        // index is zero-based and box index+1 is the liveness config id. A box already claimed is
        // never allowed again; otherwise taskLiveness must reach the config's Liveness text read
        // as an int, e.g. index 0 checks config 1 and passes at 60 liveness if it needs 60.
        if (taskBox[index])
            return false;

        LivenessReward reward = GameDB.GetLivenessConfig(index + 1);

        if (taskLiveness >= int.Parse(reward.Liveness))
        {
            return true;
        }

        return false;
    }

    public List<ItemInfo> GetTaskBoxReward(int index)
    {
        // The box is marked claimed before any item is built or added; ids and counts are paired
        // by position, so the config must list at least as many counts as ids.
        taskBox[index] = true;

        LivenessReward reward = GameDB.GetLivenessConfig(index + 1);
        List<ItemInfo> ItemReaward = new List<ItemInfo>();

        for (int i = 0; i < reward.GetItemIds().Count; i++)
        {
            ItemReaward.Add(new ItemInfo(reward.GetItemIds()[i], reward.GetItemCounts()[i], true, true));
        }

        // Items reach the bag only after the whole list is built, and the same list is returned so
        // the caller can show what was granted.
        for (int i = 0; i < ItemReaward.Count; i++)
        {
            selfData.bag.AddItem(ItemReaward[i], true);
        }

        return ItemReaward;
    }

    public void Resetrelivetime()
    {
        reliveTime = 0;
    }

    ObscuredInt taskLiveness;

    public int GetTaskLiveness()
    {
        return taskLiveness;
    }

    public void AddTaskLiveness(int d)
    {
        // No upper limit; ResetDaySys sets it back to zero together with every box flag.
        taskLiveness += d;
    }

    public void ResetBossCd()
    {
        // Restarts the full countdown from now and saves at once, so Init can rebuild the same
        // countdown after a restart.
        startBossCdTime = GameTimer.getTime();
        reliveTime = GameConfig.BOSS_CD;
        BatNet.Instance.SavePlayerData();
    }

    public void UseReliveTime()
    {
        // Called once per tick by UpdateTimes while boss exists; the floor keeps the count from
        // going below zero.
        reliveTime--;
        if (reliveTime < 0)
            reliveTime = 0;
    }


    #region  某个装备可以升级   或者  某个装备有可以升级的数据    
    public bool HasAdvExecise()
    {
        for (int i = 0; i < selfData.GetAllExrecises().Count; i++)
        {
            // True at the first exercise in state 8 or one that AllowAdvanced accepts.
            if (selfData.GetAllExrecises()[i].GetState() == 8 || selfData.GetAllExrecises()[i].AllowAdvanced())
            {
                return true;
            }
        }

        return false;
    }

    public bool HasUpgradeExecise()
    {
        // First pass: if any exercise is upgrading or has an unclaimed finished upgrade, the
        // answer is false whatever the others are. Only when none is, the second pass returns true
        // for the first active exercise below its maximum level.
        for (int i = 0; i < selfData.GetAllExrecises().Count; i++)
        {
            if (selfData.GetAllExrecises()[i].IsUpgrading() || selfData.GetAllExrecises()[i].UpgradeIsComplate())
            {
                return false;
            }
        }

        for (int i = 0; i < selfData.GetAllExrecises().Count; i++)
        {
            if (selfData.GetAllExrecises()[i].IsActive() && !selfData.GetAllExrecises()[i].IsMaxLv())
            {
                return true;
            }
        }

        return false;
    }

    public bool HasUpgradeRareEquip()
    {
        // Scans equipment types 0 to 4 through GetEquipByTypes, skipping null arrays and chips,
        // and returns true at the first item that can rise in rarity, is new, or is in state 8.
        for (int i = 0; i < 5; i++)
        {
            ItemInfo[] item = selfData.GetEquipByTypes(i);
            if (item != null)
            {
                for (int j = 0; j < item.Length; j++)
                {
                    if (item[j].GetItemType() != ItemType.EQUIP_CHIP)
                    {
                        if (item[j].CheckAllowUpgradRare() || item[j].IsNewItem() || item[j].GetState() == 8)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    public bool HasStrengthEquip()
    {
        // Same scan over types 0 to 4, true at the first non-chip item that passes
        // CheckAllowStrength.
        for (int i = 0; i < 5; i++)
        {
            ItemInfo[] item = selfData.GetEquipByTypes(i);
            if (item != null)
            {
                for (int j = 0; j < item.Length; j++)
                {
                    if (item[j].CheckAllowStrength() && item[j].GetItemType() != ItemType.EQUIP_CHIP)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }


    public bool HasAdvMercenary()
    {
        // True at the first mercenary in state 8, passing CheckAdvanced, or marked new;
        // mercanarList is built in Init, so this needs Init first.
        for (int i = 0; i < mercanarList.Count; i++)
        {
            if (mercanarList[i].GetState() == 8)
            {
                return true;
            }
            else if (mercanarList[i].CheckAdvanced())
            {
                return true;
            }
            if (mercanarList[i].IsNewItem())
            {
                return true;
            }
        }

        return false;
    }

    public bool HasUpgradeMercenary()
    {
        for (int i = 0; i < mercanarList.Count; i++)
        {
            // True at the first mercenary that CheckUpdrage accepts.
            if (mercanarList[i].CheckUpdrage())
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region 判断是否有黄钻
    ObscuredBool hasMonthCard;

    public bool HasMonthCard()
    {
        return hasMonthCard;
    }
    #endregion

    #region 获取月卡天数
    ObscuredInt monthCardCount;

    public int GetMonthCardCount()
    {
        return monthCardCount;
    }
    #endregion

    #region

    ObscuredInt revMopUpTickets;

    public int GetRevMopupTicket()
    {
        return revMopUpTickets;
    }

    public int AllowRevMopupTickets()
    {
        // VIP level 0 uses the default count; every higher level reads ticketCount from that
        // level's VIP config.
        if (vip == 0)
            return GameConfig.DEFAULT_REVTICKETS;
        else
            return GameDB.GetVipConfig(vip).ticketCount;
    }

    #endregion

    #region 金银树

    public int GetDtoMRemiang()
    {
        // Uses left = limit minus uses, floored at zero: with a limit of 5, 3 uses leave 2, and 7
        // uses still give 0.
        int r = GetMaxDToMCount() - GetDToMCount();
        if (r < 0)
            r = 0;
        return r;
    }

    ObscuredInt DToMCount;
    public int GetDToMCount()
    {
        return DToMCount;
    }

    public void AddDToMCount()
    {
        // Each use also feeds task condition 9 through AddTaskCondition, which saves all tasks.
        DToMCount++;
		AddTaskCondition (9,  1);
    }

    public int GetMaxDToMCount()
    {
        // Same VIP rule as AllowRevMopupTickets, reading goldTree for levels above 0.
        if (vip == 0)
            return GameConfig.DEFAULT_DTMCOUNT;
        else
            return GameDB.GetVipConfig(vip).goldTree;
    }
    #endregion

    #region mail

    List<MailRaw> email;

    public bool HasNewEmail()
    {
        // True at the first mail whose isGet flag is false; an empty list gives false.
        for (int i = 0; i < email.Count; i++)
        {
            if (!email[i].isGet)
            {
                return true;
            }
        }

        return false;
    }

    ObscuredInt freeRelive;
    ObscuredInt shopRefreshCount;
    ObscuredInt arenaShopRefreshCount;

	public void SetOtherDatas(List<RoleData> data){

		// Replaces the list reference with the one passed in; no copy is made.
		otherData = data;
	}

    public int GetFreeRelive()
    {
        return freeRelive;
    }

    public void DelFreeRelive()
    {
        freeRelive--;
    }

    public int GetRefreshShopcount()
    {
        return shopRefreshCount;
    }

    /// <summary>
    /// The price table is indexed by how many refreshes were bought today; counts past its end
    /// reuse the last entry, e.g. with three entries the fourth and later refreshes all cost the
    /// third price.
    /// </summary>
    public int GetRefreshShopPrice()
    {
        Debug.Log("shorefrouc count ==== " + shopRefreshCount);
        if (shopRefreshCount < GameConfig.SHOP_REFRESH_PRICE.Length)
        {
            return GameConfig.GetDaimond(GameConfig.SHOP_REFRESH_PRICE[shopRefreshCount]);
        }
        else
        {
            return GameConfig.GetDaimond(GameConfig.SHOP_REFRESH_PRICE[GameConfig.SHOP_REFRESH_PRICE.Length - 1]);
        }
    }

    public int GetArenaRefreshShopcount()
    {
        return arenaShopRefreshCount;
    }

    public int GetArenaRefreshShopPrice()
    {
Debug.Log("arenaShopRefreshCount " + arenaShopRefreshCount);
        // Same price table as the main shop, indexed by the arena refresh count, which ResetDaySys
        // clears separately.
        if (arenaShopRefreshCount < GameConfig.SHOP_REFRESH_PRICE.Length)
        {
            return GameConfig.GetDaimond(GameConfig.SHOP_REFRESH_PRICE[arenaShopRefreshCount]);
        }
        else
        {
            return GameConfig.GetDaimond(GameConfig.SHOP_REFRESH_PRICE[GameConfig.SHOP_REFRESH_PRICE.Length - 1]);
        }
    }

    #endregion

    PowerInfo power;

    public PowerInfo GetPowerInfo()
    {
        return power;
    }

	public void BossReliveTimeReset(int timeDiff){

		// Subtracts elapsed time in one step and floors at zero; ResetTimes calls it only while
		// boss exists.
		reliveTime -= timeDiff;
		if (reliveTime < 0)
			reliveTime = 0;		
	}


    public void Init(PlayerPackage_R2 pd)
    {
        // A save without task box flags gets four unclaimed boxes; otherwise the saved length is
        // kept.
        if (pd.taskBox == null)
        {
            taskBox = new ObscuredBool[4];
        }
        else
        {
            taskBox = new ObscuredBool[pd.taskBox.Length];
            for (int i = 0; i < pd.taskBox.Length; i++)
            {
                taskBox[i] = pd.taskBox[i];
            }
        }

        if (pd.teamBatCount == null)
        {
            // Without a saved array, four team battle slots each start at
            // GameConfig.MAX_TEAMBAT_COUNT, the same values ResetDaySys restores.
            teamBatCount = new ObscuredInt[4] { GameConfig.MAX_TEAMBAT_COUNT, GameConfig.MAX_TEAMBAT_COUNT, GameConfig.MAX_TEAMBAT_COUNT, GameConfig.MAX_TEAMBAT_COUNT };
        }
        else
        {
            teamBatCount = new ObscuredInt[pd.teamBatCount.Length];
            for (int i = 0; i < pd.teamBatCount.Length; i++)
            {
                teamBatCount[i] = pd.teamBatCount[i];
            }
        }
        taskLiveness = pd.taskLiveness;

        isTutoria = pd.isTutoria;
        startBossCdTime = pd.startBossCdTime;
        // Remaining countdown = BOSS_CD minus time since the countdown began, floored at zero; if
        // BOSS_CD were 300 and 120 had passed, 180 remains, and after 400 it is 0.
        int diffTime = GameTimer.ComputeUseTime(startBossCdTime);
        reliveTime = GameConfig.BOSS_CD - diffTime;
        if (reliveTime < 0)
            reliveTime = 0;

        // A saved arenaTimes of 0 is treated as missing: it becomes 100 and the arena count starts
        // at 0.
        if (pd.arenaTimes == 0)
        {
            arenaTimes = 100;
            arenaCounts = 0;
        }
        else
        {
            arenaTimes = pd.arenaTimes;
            arenaCounts = pd.arenaCounts;
        }


        luckCounts = pd.luckCounts;

        hasMonthCard = pd.hasMonthCard;
        monthCardCount = pd.monthCardCount;
        buyMonthCardTime = pd.buyMonthCardTime;
        tempWorldBossHurt = pd.worldBossHurt;
        tempLoginTime = pd.preLoginTime;

        killCount = pd.killCount;
        chestOdds = pd.chestOdds;
        DToMCount = pd.DToMCount;
        treasureList = new List<TreasureInfo>();
        // Treasures, the first-pay flags, mails and levels are rebuilt from the save into new
        // lists, so nothing is shared with the package's own collections.
        for (int i = 0; i < pd.nTreasureList.Count; i++)
        {
            treasureList.Add(new TreasureInfo(pd.nTreasureList[i]));
        }
        shopRefreshCount = pd.shopRefreshCount;
        arenaShopRefreshCount = pd.arenaShopRefreshCount;
        firstPay = new bool[pd.firstPay.Length];
        for (int i = 0; i < firstPay.Length; i++)
        {
            firstPay[i] = pd.firstPay[i];
        }

        // Mails with items are always kept; item-less mails are kept only while GetDifTime of
        // their timestamp divided by 86400 stays under 10, that is under ten days when the
        // difference is in seconds.
        email = new List<MailRaw>();
        for (int i = 0; i < pd.mails.Count; i++)
        {
            if (pd.mails[i].HasItems())
            {
                email.Add(pd.mails[i]);
            }
            else
            {
                if (GameTimer.GetDifTime(pd.mails[i].timestamp) / 86400 < 10)
                {
                    email.Add(pd.mails[i]);
                }
            }

        }

        levels = new List<LevelInfo>();

        for (int i = 0; i < pd.nLevelList.Count; i++)
        {
            levels.Add(new LevelInfo(pd.nLevelList[i]));
        }

        levelRewards = new List<LevelRewardInfo>();

        // When the save has no level rewards, one entry per LevelRewardConfig is built from its
        // MapID and Type and written back into the package before being wrapped below.
        if (pd.nLevelReward == null)
        {
            pd.nLevelReward = new List<nLevelRewardData>();
            List<LevelRewardConfig> levelRewardConfigs = GameDB.GetLevelRewardConfigs();
            for (int i = 0; i < levelRewardConfigs.Count; i++)
            {
                pd.nLevelReward.Add(new nLevelRewardData(levelRewardConfigs[i].MapID, levelRewardConfigs[i].Type));
            }
        }

        for (int i = 0; i < pd.nLevelReward.Count; i++)
        {
            levelRewards.Add(new LevelRewardInfo(pd.nLevelReward[i]));
        }

        // vip must be set here, before the calls below that read it.
        vip = pd.vip;
        vipExp = pd.vipExp;

        autoFight = pd.autoFight;
        mopUp = pd.mopUp;
        freeRelive = pd.freeRelive;

        // selfData is created only here; every step below that uses selfData, GetBag or the role
        // id depends on this order.
        selfData = new RoleData(pd, isArenaPlayer: false);

        //select chips

        GameConfig.InitChipsPos(selfData.GetRoleInfo().GetRoleId());

        isMerPuzzle = pd.isMerPuzzle;

        // An empty saved shop is regenerated with RefreshShopItem, which also saves it; otherwise
        // the saved items are wrapped as they are.
        if (pd.shopItemList.Count == 0)
        {
            RefreshShopItem(selfData.GetRoleInfo().GetRoleId());
        }
        else
        {
            shopItemList = new List<ItemInfo>();

            for (int i = 0; i < pd.shopItemList.Count; i++)
            {
                shopItemList.Add(new ItemInfo(pd.shopItemList[i]));
            }
        }

		// The arena shop is regenerated both when the saved list is null and when it is empty.
		if (pd.arenaShopItemList== null)
		{
			RefreshArenaShopItem(selfData.GetRoleInfo().GetRoleId());
		}
		else if (pd.arenaShopItemList.Count == 0)
		{
			RefreshArenaShopItem(selfData.GetRoleInfo().GetRoleId());
		}
		else
		{
			arenaShopItemList = new List<ItemInfo>();

			for (int i = 0; i < pd.arenaShopItemList.Count; i++)
			{
				arenaShopItemList.Add(new ItemInfo(pd.arenaShopItemList[i]));
			}
		}

        // Built with the role id; ResetDaySys and the timer methods use this object later.
        luckDraw = new LuckDrawInfo(pd.luckDrawData, selfData.GetRoleInfo().GetRoleId());

        mercanarList = new List<MercenarInfo>();

        List<MercenaryConfig> mSimpleList = GameDB.GetMercenaryConfigs();

        // Every configured mercenary gets an entry. One the save lacks starts with arguments 1 and
        // 0 and also puts a zero-count item for its chip's compound id in the bag; a saved one is
        // restored and placed in each current-mercenary slot whose saved id matches.
        for (int i = 0; i < mSimpleList.Count; i++)
        {
            if (pd.GetMercenaryById(mSimpleList[i]._id) == null)
            {
                MercenarInfo simpeM = new MercenarInfo(mSimpleList[i]._id, 1, 0);
                ItemInfo mChip = new ItemInfo(simpeM.GetChipID());
                ItemInfo mChiping = new ItemInfo(mChip.GetCompId(), 0, false, true);
                mercanarList.Add(simpeM);
                selfData.bag.AddItemToList(mChiping);
            }
            else
            {
                MercenarInfo merang = new MercenarInfo(pd.GetMercenaryById(mSimpleList[i]._id), false);
                mercanarList.Add(merang);

                for (int j = 0; j < pd.currentMercanar.Length; j++)
                {
                    if (pd.currentMercanar[j] == merang.GetId())
                    {
                        selfData.GetCurrentMercenar()[j] = merang;
                    }
                }
            }
        }

        // Sized by the number of GuideIndex names; slots past the saved array stay false, and
        // NeedGuide treats false as still needing the guide.
        GuideState = new bool[Enum.GetNames(typeof(GuideIndex)).Length];

        for (int i = 0; i < pd.GuideState.Length; i++)
        {
            GuideState[i] = pd.GuideState[i];
        }

        SevenCount = pd.SevenCount;
        SevenIsShow = pd.SevenIsShow;
        // Always seven slots, left at 0 when the save has no buy state.
        BuyState = new ObscuredInt[7];
        if (pd.BuyState != null)
        {
            for (int i = 0; i < pd.BuyState.Length; i++)
            {
                BuyState[i] = pd.BuyState[i];
            }
        }

        achieve = new List<AchieveInfo>();

        List<AchieveConfig> achieveSimpleList = GameDB.GetAchieveConfigs();

        for (int i = 0; i < achieveSimpleList.Count; i++)
        {
            nAchieveData ac = pd.GetAchiveeById(achieveSimpleList[i]._id);
            if (ac == null)
            {
                // A missing achievement is created only when its Manwo is 0 or equals this role's
                // id; saved ones are restored whatever their Manwo.
                if (achieveSimpleList[i].Manwo == 0 || achieveSimpleList[i].Manwo == selfData.GetRoleInfo().GetRoleId())
                {
                    achieve.Add(new AchieveInfo(achieveSimpleList[i]._id, 0));
                }
            }
            else
            {
                achieve.Add(new AchieveInfo(ac));
            }
        }

        task = new List<TaskInfo>();

        List<TaskConfig> taskSimpleList = GameDB.GetTaskConfigs();

        // Every task config gets a TaskInfo, fresh or restored, so GetTaskById can find any
        // configured id afterwards.
        for (int i = 0; i < taskSimpleList.Count; i++)
        {
            nTaskData ta = pd.GetTaskById(taskSimpleList[i]._id);
            if (ta == null)
            {
                task.Add(new TaskInfo(taskSimpleList[i]._id));
            }
            else
            {
                task.Add(new TaskInfo(ta));
            }
        }

        // The mercenary shop and sign info fall back to empty constructors when the save has none;
        // ResetHourSys and ResetDaySys rely on them being set here.
        if (pd.merShop == null)
        {
            merShop = new MercShopInfo();
        }
        else
        {
            merShop = new MercShopInfo(pd.merShop);
        }

        if (pd.signInfo != null)
        {
            signInfo = new SignRewardInfo(pd.signInfo);
        }
        else
        {
            signInfo = new SignRewardInfo();
        }
        power = new PowerInfo(pd.power);
        dParty = new DynPartyInfo(pd.dInfo);
        // Links role info to selfData and recomputes its properties before UpdateRoleSkillPro adds
        // skill and mercenary effects.
        selfData.GetRoleInfo().setRoleData(selfData);
        selfData.GetRoleInfo().ResetCurrentPro();
        UpdateRoleSkillPro();

        // The saved login time goes in first so CheckResetTime can apply resets missed while
        // offline; only then is the current time stored and saved.
        preLoginTime = tempLoginTime;
        CheckResetTime();
        SetPreLoginTime(GameTimer.getTime());
    }

    // 上次登录或检查（服务器时间）之后：跨月则新的一月，跨日则新的一天，其间转过的每个整点（至多一天）
    public void CheckResetTime()
    {
        // Returns at once before Init (no selfData), when no earlier time exists, or while both
        // times fall in the same whole hour of the epoch, so repeated calls within one hour do
        // nothing.
        long last = preLoginTime, now = GameTimer.getTime();
        if (selfData == null || last <= 0 || now / 3600 == last / 3600)
            return;
        // preLoginTime moves to now before the resets run, so a call made during them returns at
        // the early check.
        preLoginTime = now;
        System.DateTime pre = GameTimer.CreateServerDataTime(last), today = GameTimer.CreateServerDataTime(now);
        // A change of calendar date runs the day reset once however many days passed; a change of
        // month or year also runs the month reset first.
        if (pre.Date != today.Date)
        {
            if (pre.Month != today.Month || pre.Year != today.Year)
                ResetMonthSys();
            ResetDaySys();
        }
        // Runs one hour reset per whole hour crossed, at most 24. Example: last check at 10:40 and
        // now 13:05 crosses three hour marks, so ResetHourSys gets 11, 12 and 13; after two
        // offline days only 24 calls run, with hours that wrap past 23.
        for (long i = 1; i <= Math.Min(now / 3600 - last / 3600, 24); i++)
            ResetHourSys(pre.Hour + (int)i);
    }

    ObscuredInt SevenCount;
    ObscuredBool SevenIsShow;
    public int GetSevenCount()
    {
        return SevenCount;
    }
    public void SetSevenCount()
    {
        // Adds one each call; ResetDaySys does not clear this count.
        SevenCount += 1;
    }
    public bool GetSevenIsShow()
    {
        return SevenIsShow;
    }
    public void SetSevenIsShow(bool value)
    {
        SevenIsShow = value;
    }

    ObscuredInt[] BuyState;
    public int[] GetBuyState()
    {
        // Returns a plain copy of the seven buy-state values; Init must have created BuyState.
        int[] buyState = new int[BuyState.Length];
        for (int i = 0; i < BuyState.Length; i++)
        {
            buyState[i] = BuyState[i];
        }
        return buyState;
    }
    public void SetBuyState(int i, int count)
    {
        // Writes straight into slot i with no range check, so i must be 0 to 6; saving is left to
        // the caller, while ResetDaySys saves it through SaveBuyState.
        BuyState[i] = count;
    }

    ObscuredInt[] teamBatCount;
    public int[] GetTeamBatCount() {
        int[] counts = new int[teamBatCount.Length];
        for (int i = 0; i < teamBatCount.Length; i++)
        {
            counts[i] = teamBatCount[i];
        }
        return counts;
    }
    public void SetTeamBatCount(int i)
    {
        // Takes one from slot i with no floor; ResetDaySys refills all four slots.
        teamBatCount[i] -= 1;
    }

    ObscuredLong arenaTimes;
    public long GetArenaTimes()
    {
        return arenaTimes;
    }
    public void SetArenaTimes(long time)
    {
        arenaTimes = time;
    }

    ObscuredInt arenaCounts;
    public int GetArenaCounts()
    {
        return arenaCounts;
    }
    public void SetArenaCounts()
    {
        // Counts arena entries for the day; ResetDaySys and ResetArenaCount set it back to 0.
        arenaCounts += 1;
    }
    public void ResetArenaCount()
    {
        arenaCounts = 0;
    }

    MercShopInfo merShop;
    public MercShopInfo GetMerShop()
    {
        return merShop;
    }

    #region 月卡
    ObscuredLong buyMonthCardTime;

    public long GetBuyMonthCardTime()
    {
        return buyMonthCardTime;
    }

    public int GetMonthCardRemainingDay()
    {
        // Remaining days = days from purchase to purchase plus monthCardCount months, minus days
        // since purchase. Example: bought on 10 January with one card, the span to 10 February is
        // 31 days; on 25 January 15 have passed, so 16 remain.
        var beginTime = GameTimer.CreateServerDataTime(buyMonthCardTime);
        var endTime = beginTime.AddMonths(monthCardCount);
        TimeSpan ts = endTime.Subtract(beginTime);

        var endDay = ts.Days;

        ts = GameTimer.CreateServerDataTime(GameTimer.getTime()).Subtract(beginTime);
        var beginDay = ts.Days;

        var remainingDay = endDay - beginDay;
        // A negative result clears the card and returns 0; ResetDaySys also clears the card when
        // exactly 0 is returned.
        if (remainingDay < 0)
        {
            Singleton<PlayerData>.Instance.ResetMonthCard();
            remainingDay = 0;

        }
        return remainingDay;
    }
    #endregion

    #region 水果机
    ObscuredInt luckCounts;
    public int GetFruitLuck()
    {
        return luckCounts;
    }
    public void SetFruitLuck()
    {
        luckCounts += 1;
    }
    #endregion
    #region  setter getter   get set   save load

    public string GetNickName()
    {
        // Before Init there is no selfData, so the temporary name is returned instead.
        if (selfData == null)
            return tempNickName;

        return selfData.GetNickName();
    }

    List<TaskInfo> task;

    public List<TaskInfo> GetAllTask()
    {
        return task;
    }

    public TaskInfo GetTaskById(int id)
    {
        // Linear search by id; null when no task has it.
        for (int i = 0; i < task.Count; i++)
        {
            if (task[i].GetId() == id)
            {
                return task[i];
            }
        }

        return null;
    }

    public int GetInforceCount()
    {
        return GameConfig.DEFAULT_INFOCE_COUNT;
    }

    public void ResetHourSys(int h)
    {
        // Wraps the hour so CheckResetTime can pass values above 23, e.g. 25 becomes 1.
        h = h % 24;

        // At the configured force-reset hour the force count refills to the VIP-adjusted maximum
        // and the player data is saved.
        if (h == GameConfig.RESET_INFORCE_TIME)
        {
            selfData.GetForceInfo().ResetCount(GetMaxInforceCount());
            BatNet.Instance.SavePlayerData();
        }
        if (merShop != null)
        {
            // At hour 5 the mercenary shop refreshes its goods and its count and raises its red
            // marker.
            if (h == 5)
            {
                merShop.Refresh();
                merShop.RefreshCount();
                merShop.needShowRed = true;
            }
        }
        if (selfData != null)
        {
            // At hours 12, 18 and 21 both shops get new goods and the refresh red marker is
            // raised; each refresh saves its own list, then the player data is saved.
            if (h == 12 || h == 18 || h == 21)
            {
                showRereshShopRedPoint = true;
                RefreshShopItem(selfData.GetRoleInfo().GetRoleId());
				RefreshArenaShopItem(selfData.GetRoleInfo().GetRoleId());
                BatNet.Instance.SavePlayerData();
            }
        }
    }

    public void ResetMonthSys()
    {
        Debug.Log("新的一月");
        // A new month starts sign rewards over with a new SignRewardInfo and saves it.
        signInfo = new SignRewardInfo();
        BatNet.Instance.SaveSignReward();
    }

    public void ResetDaySys()
    {
       Debug.Log("新的一天");
        // Nothing is reset before Init, because selfData is still null.
        if (selfData != null)
        {
            if (task != null)
            {
                for (int i = 0; i < task.Count; i++)
                {
                    // Only DAY tasks are reset; the same block clears liveness and every task box
                    // flag before saving tasks.
                    if (task[i].GetType() == (int)TaskType.DAY)
                    {
                        task[i].Reset();
                    }
                }

                taskLiveness = 0;
                for (int i = 0; i < taskBox.Length; i++)
                {
                    taskBox[i] = false;
                }

                BatNet.Instance.SaveTasks();
            }

            if (power != null)
            {
                GetPowerInfo().Reset();
            }

            // Daily counters for gold tree uses, both shop refreshes and arena entries go back to
            // zero here.
            DToMCount = 0;
            shopRefreshCount = 0;

			arenaShopRefreshCount=0;


            arenaCounts = 0;//每日
            

            // Also clears the month card when exactly zero days remain; GetMonthCardRemainingDay
            // itself clears it only when the count is negative.
            if (PlayerData.Instance.GetMonthCardRemainingDay() == 0)
            {
                PlayerData.Instance.ResetMonthCard();
            }

            // luckDraw must already exist, which Init ensures before it calls CheckResetTime.
            luckDraw.ResetLuckDrawCount();

            if (signInfo != null)
            {
                signInfo.ResetSignReward();
            }

            if (levels != null)
            {
                // Every level's rush and refresh counts are reset, then levels are saved.
                levels.ForEach(x => x.ResetRushCount());
                levels.ForEach(x => x.ResetRefreshCount());
                BatNet.Instance.SaveLevels();
            }
            // Team battle counts are refilled to four full slots, the same default Init uses.
            teamBatCount = new ObscuredInt[4] { GameConfig.MAX_TEAMBAT_COUNT, GameConfig.MAX_TEAMBAT_COUNT, GameConfig.MAX_TEAMBAT_COUNT, GameConfig.MAX_TEAMBAT_COUNT };



            // The seven-day panel is hidden again and every changed part is saved one by one.
            SetSevenIsShow(false);
            BatNet.Instance.SaveSevenCount();
            BatNet.Instance.SavePlayerData();
            BatNet.Instance.SaveArenaCounts();
            BatNet.Instance.SaveBuyState();
            BatNet.Instance.SaveLuckData();
        }

    }

    SignRewardInfo signInfo;

    public SignRewardInfo GetSignInfo()
    {
        return signInfo;
    }

    public List<TaskInfo> GetTaskByType(TaskType type)
    {
        // Keeps tasks of the given type that can open or be collected, then orders them in three
        // stable groups: state 4 first, then state 0 or 1, then the rest.
        List<TaskInfo> tasks = new List<TaskInfo>();
        for (int i = 0; i < task.Count; i++)
        {
            if (task[i].GetType() == (int)type)
            {
                if (task[i].AllowOpen() || task[i].AllowGet())
                {
                    tasks.Add(task[i]);
                }
            }
        }

        List<TaskInfo> realTask = new List<TaskInfo>();
        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].GetState() == 4)
            {
                realTask.Add(tasks[i]);
                // RemoveAt moves the next item into slot i, so i is stepped back to check that
                // slot again.
                tasks.RemoveAt(i);
                i--;
            }
        }

        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].GetState() == 0 || tasks[i].GetState() == 1)
            {
                realTask.Add(tasks[i]);
                tasks.RemoveAt(i);
                i--;
            }
        }

        for (int i = 0; i < tasks.Count; i++)
        {
            realTask.Add(tasks[i]);
        }

        return realTask;

    }

    List<AchieveInfo> achieve;

    public List<AchieveInfo> GetSortAchieve()
    {
        // Achievements of types 1, 2, 3, 6 and 7 show at most one entry per type; the other types
        // show all their entries.
        List<int> AchievePreAcheiveIds = new List<int>() { 1, 2, 3, 6, 7 };
        List<int> sortType = new List<int>();
        List<AchieveInfo> backUp = new List<AchieveInfo>();
        for (int i = 0; i < achieve.Count; i++)
        {
            backUp.Add(achieve[i]);
        }
        List<AchieveInfo> sortedAchieve = new List<AchieveInfo>();
        // First pass takes state 4 entries. For a grouped type only the first one found is kept
        // and the rest are removed from the result entirely.
        for (int i = 0; i < backUp.Count; i++)
        {
            if (backUp[i].GetState() == 4)
            {
                if (AchievePreAcheiveIds.IndexOf(backUp[i].GetType()) != -1)
                {
                    if (sortType.IndexOf(backUp[i].GetType()) == -1)
                    {
                        sortType.Add(backUp[i].GetType());
                        sortedAchieve.Add(backUp[i]);
                    }
                    backUp.RemoveAt(i);
                    i--;
                }
                else
                {
                    sortedAchieve.Add(backUp[i]);
                    backUp.RemoveAt(i);
                    i--;
                }
            }
        }

        // Second pass takes state 0 entries; sortType is shared with the first pass, so a grouped
        // type that already showed a state 4 entry adds none here. Example: two type 1 entries in
        // state 0 and one type 5 entry in state 0 yield the first type 1 entry and the type 5
        // entry.
        for (int i = 0; i < backUp.Count; i++)
        {
            if (backUp[i].GetState() == 0)
            {
                if (AchievePreAcheiveIds.IndexOf(backUp[i].GetType()) != -1)
                {
                    if (sortType.IndexOf(backUp[i].GetType()) == -1)
                    {
                        sortType.Add(backUp[i].GetType());
                        sortedAchieve.Add(backUp[i]);
                    }
                    backUp.RemoveAt(i);
                    i--;
                }
                else
                {
                    sortedAchieve.Add(backUp[i]);
                    backUp.RemoveAt(i);
                    i--;
                }
            }
        }

        // Whatever is left, in any other state, is appended in its original order.
        for (int i = 0; i < backUp.Count; i++)
        {
            sortedAchieve.Add(backUp[i]);
        }

        return sortedAchieve;
    }

    List<LevelInfo> levels;
    List<LevelRewardInfo> levelRewards;

    public void OpenNextLevel(int id, LevelType type)
    {
        // Finishing level id opens id+1 if it exists.
        LevelInfo level = GetlevelById(id + 1);

        if (level != null)
        {
            level.Open();
        }

        if (type == LevelType.NORMAL)
        {
            // A normal level whose id is a multiple of 10 also opens level id-9+1000, e.g.
            // finishing 20 opens 21 and 1011; levels are saved in every case.
            if (id % 10 == 0)
            {
                level = GetlevelById(id - 9 + 1000);
                if (level != null)
                {
                    level.Open();
                }
            }
        }

        BatNet.Instance.SaveLevels();
    }

    public LevelRewardInfo GetLevelRewardInfo(int mapID, LevelType mapType)
    {
        for (int i = 0; i < levelRewards.Count; i++)
        {
            // Matches both the map id and the level type as an int; null when no reward entry
            // fits.
            if (mapID == levelRewards[i].MapID && (int)mapType == levelRewards[i].TypeID)
            {
                return levelRewards[i];
            }
        }
        return null;
    }

    public List<LevelRewardInfo> GetLevelRewardInfos()
    {
        return levelRewards;
    }

    public List<LevelInfo> GetAllLevelInfo()
    {
        return levels;
    }

    public LevelInfo GetlevelById(int id)
    {
        for (int i = 0; i < levels.Count; i++)
        {
            if (levels[i].GetId() == id)
            {
                return levels[i];
            }
        }
        return null;
    }

    public List<LevelInfo> GetLevelByMap(int id, LevelType type)
    {
        // The local list hides the field, so the field is reached through this.levels.
        List<LevelInfo> levels = new List<LevelInfo>();

        for (int i = 0; i < this.levels.Count; i++)
        {
            if (this.levels[i].GetMapID() == id && this.levels[i].GetLevelType() == type)
            {
                levels.Add(this.levels[i]);
            }
        }

        return levels;
    }

    public bool CheckMapIsOpenHard(int id)
    {
        for (int i = 0; i < levels.Count; i++)
        {
            // False as soon as any normal level of the map is locked (state 0) or has no star; a
            // map with no normal levels gives true.
            if (levels[i].GetMapID() == id && levels[i].IsNormalLevel())
            {
                if (levels[i].GetState() == 0 || levels[i].GetStar() == 0)
                {
                    return false;
                }
            }
        }
        return true;
    }

    public LevelInfo GetFirstLevelByMap(int id)
    {
        // Reads by list position, not by level id: map 1 reads index 1 and map 2 reads index 11,
        // so the list order must follow that layout.
        return levels[(id - 1) * 10 + 1];
    }

    public bool CheckShowLevelRed()
    {
        for (int i = 0; i < levels.Count; i++)
        {
            // Red marker when any level other than TEAM or WORLD is open but still has no star.
            if (levels[i].GetLevelType() != LevelType.TEAM && levels[i].GetLevelType() != LevelType.WORLD && levels[i].GetState() != 0 && levels[i].GetStar() == 0)
            {
                return true;
            }
        }

        return false;
    }

    List<TreasureInfo> treasureList;

    public List<TreasureInfo> GetTreasureList()
    {
        return treasureList;
    }

    public bool HasUpgradeChestBox()
    {
        for (int i = 0; i < treasureList.Count; i++)
        {
            // Null entries are skipped; true at the first chest still upgrading.
            if (treasureList[i] != null && treasureList[i].IsUpgrading())
            {
                return true;
            }
        }
        return false;
    }

    public void RemoveChestBox(TreasureInfo inf)
    {
        // Removes that chest object and saves the whole treasure list.
        treasureList.Remove(inf);
        BatNet.Instance.SaveTreasure();
    }

    ObscuredInt chestOdds;

    public int GetChestOdds()
    {
        return chestOdds;
    }

    public TreasureInfo AddChestBox()
    {
        // At the chest limit nothing is added and null is returned, so callers must handle null.
        if (treasureList.Count == GameConfig.MAX_CHESTBOX)
        {
            return null;
        }
        else
        {

            int ipd = 1;
            // chestOdds runs through 0 to 20 and picks the kind: 0 and every value not a multiple
            // of 4 give 1, 4, 8, 12 and 16 give 2, and 20 gives 3 and sets it to -1 so the
            // increment brings it back to 0. One cycle of 21 chests yields sixteen of kind 1, four
            // of kind 2 and one of kind 3.
            if (chestOdds % 4 == 0)
            {
                if (chestOdds == 0)
                {
                    ipd = 1;
                }
                else if (chestOdds == 20)
                {                    
                    ipd = 3;
                    chestOdds = -1;
                }
                else
                {
                    ipd = 2;
                }
            }
            chestOdds++;
            TreasureInfo inf = new TreasureInfo(ipd);

            treasureList.Add(inf);
            BatNet.Instance.SaveTreasure();
            return inf;
        }
    }

    #endregion

    #region  mail
    public List<MailRaw> GetMails()
    {
        return email;
    }

    public void AddMails(MailRaw mr)
    {
        // When the list is full the oldest mail is dropped only if it has no items; if it has
        // items nothing is removed and the new mail is added anyway, then player data is saved.
        if (email.Count == GameConfig.MAX_EMAIL)
        {
            if (!email[0].HasItems())
            {
                email.RemoveAt(0);
            }
        }

        email.Add(mr);

        BatNet.Instance.SavePlayerData();
    }

    public void RemoveMail(MailRaw mr)
    {
        // Removes that mail from memory only; no save is requested here.
        email.Remove(mr);
    }

    #endregion

    public List<int> GetBattleUsedSkillList()
    {
        return selfData.BattleUsedSkillList;
    }

    public void SetBattleUsedSkillList(List<int> list)
    {
        // Stores the list on selfData and sends it to be saved.
        selfData.BattleUsedSkillList = list;
        BatNet.Instance.SaveBattleUsedSkillList(list);
    }	

    ObscuredInt multReward;
    ObscuredInt multExp;

    public void SetMultReward(int i)
    {
        multReward = i;
    }

    public void SetMultExp(int i)
    {
        multExp = i;
    }

    public int GetMultReward()
    {
        // A zero multiplier is stored as 1, so an unset value never zeroes rewards.
        if ((int)multReward == 0)
        {
            multReward = 1;
        }

        // With no double-drop event from the server the answer is 1, whatever is stored.
        if (Singleton<PlayerData>.Instance.serverData.dropDouble == null)
            return 1;

        // Outside the event window the stored value is reset to 1; inside it the stored value is
        // returned. Example: a stored 2 during the event gives 2, and after endingTime it becomes
        // and stays 1 until SetMultReward is called again.
        if (GameTimer.getTime() > Singleton<PlayerData>.Instance.serverData.dropDouble.endingTime || GameTimer.getTime() < Singleton<PlayerData>.Instance.serverData.dropDouble.startTime)
        {
            multReward = 1;
        }

        return multReward;
    }

    public int GetMultExp()
    {

        // Same rules as GetMultReward, using the server's double-exp event window.
        if ((int)multExp == 0)
        {
            multExp = 1;
        }

        if (Singleton<PlayerData>.Instance.serverData.expDouble == null)
            return 1;

        if (GameTimer.getTime() > Singleton<PlayerData>.Instance.serverData.expDouble.endingTime || GameTimer.getTime() < Singleton<PlayerData>.Instance.serverData.expDouble.startTime)
        {
            multExp = 1;
        }


        return multExp;
    }

    public void UpdateRoleSkillPro()
    {
        // Recomputes the role's skill properties and then each mercenary's, when the mercenary
        // list exists.
        selfData.UpdateRoleSkillPro();
        if (mercanarList != null)
        {
            mercanarList.ForEach(x => x.UpdateProperty());
        }
    }

	public void RefreshShopItem(int rid){

		shopItemList = new List<ItemInfo>();
		// Fills one slot per shop config id from 1 to SHOP_MAX_ITEMS, choosing a random item of
		// the config's type and rarity for this role's class; configs with no matching item are
		// logged and skipped, so the list can be shorter.
		for (int i = 1; i <= GameConfig.SHOP_MAX_ITEMS; i++)
		{
			ShopConfig sc = GameDB.GetShopConfig(i);

			List<ItemInfo> game = GameDB.GetItemByType((ItemType)sc.Type, sc.Rare, GetRoleIdForJson(rid));

			if (game.Count == 0)
			{
				Debug.LogError("refersh shop but no match item...........");
				continue;
			}

			ItemInfo add = game[UnityEngine.Random.Range(0, game.Count)];
			// Unity's integer Random.Range leaves out its upper bound, so the count lies from 1 to
			// Param-1; a result of 0 is raised to 1.
			add.SetNum(UnityEngine.Random.Range(1, sc.Param));
			if (add.GetNum() == 0)
				add.SetNum(1);
			// Equipment is sold as its chip, converted through the bag.
			if (add.GetItemType() == ItemType.EQUIP) {
				add = GetBag ().EquipToChip (add);
			}
			shopItemList.Add(add);
		};

		// The new list is saved before returning.
		BatNet.Instance.SaveShopItem();
	}
	public void RefreshArenaShopItem(int rid){

		arenaShopItemList = new List<ItemInfo>();
		// Arena goods use config ids 101 to SHOP_MAX_ITEMS+100 and pass true as the last
		// GameDB.GetItemByType argument; the other steps match RefreshShopItem.
		for (int i = 101; i <= GameConfig.SHOP_MAX_ITEMS+100; i++)
		{
			ShopConfig sc = GameDB.GetShopConfig(i);

			List<ItemInfo> game = GameDB.GetItemByType((ItemType)sc.Type, sc.Rare, GetRoleIdForJson(rid),true);

			if (game.Count == 0)
			{
				Debug.LogError("refersh shop but no match item..........."+sc.Type+"---"+sc.Rare);
				continue;
			}

			ItemInfo add = game[UnityEngine.Random.Range(0, game.Count)];
			add.SetNum(UnityEngine.Random.Range(1, sc.Param));
			if (add.GetNum() == 0)
				add.SetNum(1);
			if (add.GetItemType() == ItemType.EQUIP) {
				add = GetBag ().EquipToChip (add);
			}
			arenaShopItemList.Add(add);
		};

		BatNet.Instance.SaveArenaShopItem();
	}

    public void AddShoprefreshCount()
    {
        shopRefreshCount++;
    }

	public void AddArenaShopRefreshCount()
	{
		arenaShopRefreshCount++;
	}

    List<ItemInfo> shopItemList;
	List<ItemInfo> arenaShopItemList;

    public List<ItemInfo> GetShopItemList()
    {
        return shopItemList;
    }

	public List<ItemInfo> GetArenaShopItemList()
	{
		return arenaShopItemList;
	}

    public ObscuredBool showRereshShopRedPoint;

    ObscuredBool autoFight;
    ObscuredBool mopUp;

    public void OpenAutoFight()
    {
        autoFight = true;
    }

    public void OpenMopUp()
    {
        mopUp = true;
    }

    public bool AutoFight()
    {
        // Reaching GameConfig.OPEN_AUTO_LV unlocks auto fight whatever the flag; below it only the
        // flag set by a VIP reward counts.
        if (Singleton<PlayerData>.Instance.selfData.GetLv() >= GameConfig.OPEN_AUTO_LV)
            return true;
        else
            return autoFight;
    }

    public bool MopUp()
    {
        return mopUp;
    }

    public int GetMaxInforceCount()
    {
        int defalutCount = GameConfig.DEFAULT_INFOCE_COUNT;

        // Walks VIP configs 0 to vip; the last one whose second bonus is ForceCount sets the total
        // to default plus its count, so bonuses are not added up. Example: levels 2 and 5 give +1
        // and +3, at VIP 6 the result is default+3.
        for (int i = 0; i <= vip; i++)
        {
            VipConfig vipConfig = GameDB.GetVipConfig(i);
            if (vipConfig.addType2 == (int)VIP_TYPE.ForceCount)
            {
                defalutCount = GameConfig.DEFAULT_INFOCE_COUNT + vipConfig.addCount2;
            }
        }

        return defalutCount;
    }

    public int ComputeVsTicket()
    {
        int defalutCount = GameConfig.DEFAULT_VS_TICKET;

        // Same walk for VsTicket, but the count replaces the default instead of adding to it.
        for (int i = 0; i <= vip; i++)
        {
            VipConfig vipConfig = GameDB.GetVipConfig(i);
            if (vipConfig.addType2 == (int)VIP_TYPE.VsTicket)
            {
                defalutCount = vipConfig.addCount2;
            }
        }

        return defalutCount;
    }

    ObscuredInt vipExp;

    public int GetVipExp()
    {
        return vipExp;
    }

    public void AddVipExp(int t)
    {
        Debug.Log("add exp + " + t + " vip lv = " + vip);
        // vipExp holds the exp still needed for the next level, so gains are subtracted from it.
        vipExp -= t;

        if (vipExp <= 0)
        {
            // Once it reaches zero the overflow is kept, the level rises by one, vipExp becomes
            // the new level's Exp and both of that level's rewards are granted.
            int sub = Mathf.Abs(vipExp);
            vipExp = 0;

            // At the top level the count stays at 0 and the overflow is dropped.
            if (vip >= GameConfig.MAXVIP)
            {
                vip = GameConfig.MAXVIP;
            }
            else
            {
                vip++;
                vipExp = GameDB.GetVipConfig(vip).Exp;
                

                AddVipReward(GameDB.GetVipConfig(vip).addType, GameDB.GetVipConfig(vip).addId, GameDB.GetVipConfig(vip).addCount);
                AddVipReward(GameDB.GetVipConfig(vip).addType2, GameDB.GetVipConfig(vip).addId2, GameDB.GetVipConfig(vip).addCount2);
                if (sub != 0)
                {
                    // The overflow is applied again, so one large gain can pass several levels.
                    // Example: 30 needed and 50 gained leaves 20; if the next level needs 100,
                    // vipExp ends at 80.
                    AddVipExp(sub);
                }
            }
        }
    }

    public float GetVipProgress()
    {
        // Works out to vipExp divided by the level's Exp, e.g. 80 of 100 gives 0.8; an Exp of 0
        // would divide by zero.
        float foo = (vipExp / (GameDB.GetVipConfig(vip).Exp / 100.0f)) / 100.0f;

        return foo;
    }

    bool[] firstPay;
    public bool[] FirstPays()
    {
        return firstPay;
    }
    public bool GetFirstPay(int index)
    {
        // Indexes past the array report true.
        if (index >= firstPay.Length)
            return true;
        else
            return firstPay[index];

    }

    public void SetFirstPay(int index)
    {
        if (index >= firstPay.Length)
            return;
        // Index 0 also adds one month card, turns the card on and stamps the purchase time that
        // GetMonthCardRemainingDay counts from.
        firstPay[index] = false;
        if (index == 0)
        {
            monthCardCount += 1;
            hasMonthCard = true;
            buyMonthCardTime = GameTimer.getTime();
        }
    }

    public void ResetMonthCard()
    {
        monthCardCount = 0;
        hasMonthCard = false;
    }

    private void AddVipReward(int ty, int ids, int count)
    {
        // Applies one VIP bonus by type; types not listed here do nothing.
        switch ((VIP_TYPE)ty)
        {
            case VIP_TYPE.AutoFight:
                OpenAutoFight();
                BatNet.Instance.SavePlayerData();
                break;

            case VIP_TYPE.MopUp:
                OpenMopUp();
                BatNet.Instance.SavePlayerData();
                break;

            case VIP_TYPE.VsTicket:
                ComputeVsTicket();
                break;

            case VIP_TYPE.AddItem:
                // An item bonus with id 0 is skipped.
                if (ids != 0)
                {
                    ItemInfo man = selfData.bag.AddItem(new ItemInfo(ids, count, true, true), true, false);
                }
                break;

            case VIP_TYPE.AddSuit:
                // The suit goes into the bag, is equipped at once, and the equipment is saved.
                selfData.bag.AddSuit(ids);
                selfData.EquipSuit(ids);
                BatNet.Instance.SaveEquip();
                break;
        }
    }

    ObscuredInt vip;

    public int GetVip()
    {
        return vip;
    }

    public void AddVip()
    {
        vip++;
    }

    LuckDrawInfo luckDraw;
    public LuckDrawInfo GetLuckDraw()
    {
        return luckDraw;
    }

    bool[] GuideState;

    public void CloseGuide(GuideIndex ind)
    {
        // Marks the guide as done, clears the world map's guide flag and saves all guide states;
        // OpenGuide reopens it without saving.
        GuideState[(int)ind] = true;
        WorldMapView.IsGuide = false;
        BatNet.Instance.SaveGuides(GuideState);
    }

    public void OpenGuide(GuideIndex ind)
    {
        GuideState[(int)ind] = false;
    }

    public bool NeedGuide(GuideIndex ind)
    {
        return !GuideState[(int)ind];
    }

    public List<AchieveInfo> GetAllAchieve()
    {
        return achieve;
    }

    public int GetFightSource()
    {
        // Money getters return 0 before Init instead of touching a null selfData.
        if (selfData == null)
            return 0;
        else
            return selfData.bag.GetMoneyNumber(ItemType.FIGHTSOURCE);
    }

    public int GetDaimond()
    {
        if (selfData == null)
            return 0;
        else
            return selfData.bag.GetMoneyNumber(ItemType.DAIMOND);
    }

    public int GetVSMoney()
    {
        if (selfData == null)
            return 0;
        else
            return selfData.bag.GetMoneyNumber(ItemType.VS_MONEY);
    }

    ObscuredLong tempWorldBossHurt;
    public long GetWorldBossHurt()
    {
        return tempWorldBossHurt;
    }

    public void AddWorldBossHurt(long l)
    {
        tempWorldBossHurt += l;
    }

    public void SetNickName(string n)
    {
        selfData.SetNickName(n);
        BatNet.Instance.SavePlayerData();
    }


    ObscuredInt killCount;
    public void AddKillCount(int i)
    {
        killCount += i;

    }
    public int GetKillCount()
    {
        return killCount;
    }

    public void AddForceExp()
    {
        selfData.GetForceInfo().AddExp();
        Singleton<PlayerData>.Instance.AddTaskCondition(4, 1);
    }

    public ItemBag GetBag()
    {
        return selfData.bag;
    }

    public int GetPlayerIconID()
    {
        // Uses the id of show-equip slot 1.
        return selfData.GetShowEquips()[1].GetId();
    }

    public ItemInfo GetAutoComposeItems()
    {
        return selfData.bag.CheckComposeEquips();
    }

    public ItemInfo GetAutoComposeExerise()
    {
        // Returns at most one exercise per call: the first unopened one that is already waiting to
        // open, or whose chip count covers its need, which then spends those chips.
        for (int i = 0; i < selfData.GetAllExrecises().Count; i++)
        {
            if (!selfData.GetAllExrecises()[i].IsOpen())
            {
                ItemInfo dic = selfData.bag.GetExerciseChipById(selfData.GetAllExrecises()[i].GetCompoundChipId());

                // With no chip in the bag a new chip item is built from the id, so GetCompId can
                // still find the exercise.
                if (dic == null) dic = new ItemInfo(selfData.GetAllExrecises()[i].GetCompoundChipId());
                ItemInfo exr = selfData.bag.GetExreciseById(dic.GetCompId());

                if (selfData.GetAllExrecises()[i].IsWaitOpen())
                {
                    selfData.GetAllExrecises()[i].SetOpen();
                    return exr;
                }
                else
                {
                    if (dic.GetNum() >= selfData.GetAllExrecises()[i].GetNeedChipCount())
                    {
                        selfData.GetAllExrecises()[i].SetOpen();
                        Singleton<PlayerData>.Instance.GetBag().UseExrChip(dic.GetId(), selfData.GetAllExrecises()[i].GetNeedChipCount());

                        // The exercise item's count is set to 1 before it is returned.
                        exr.SetNum(1);
                        return exr;
                    }
                }
            }
        }
        return null;
    }

    public ItemInfo GetAutoCompseMercenary()
    {
        // Same rule for mercenaries: the first unopened one that is waiting, or whose chips cover
        // GetlevupNeedChip, is opened and returned; the chips are spent in the second case.
        for (int i = 0; i < mercanarList.Count; i++)
        {
            if (!mercanarList[i].IsOpen())
            {

                ItemInfo dic = selfData.bag.GetMercenarChipById(mercanarList[i].GetChipID());
                if (dic == null) dic = new ItemInfo(mercanarList[i].GetChipID());

                ItemInfo merc = selfData.bag.GetMercenaryById(dic.GetCompId());

                if (mercanarList[i].IsWaitOpen())
                {
                    mercanarList[i].SetOpen();
                    return merc;
                }
                else
                {
                    if (dic.GetNum() >= mercanarList[i].GetlevupNeedChip())
                    {
                        Debug.Log("mercenliast[i] " + mercanarList[i].GetName() + " chipid = " + mercanarList[i].GetChipID() + " getleveneeechip = " + mercanarList[i].GetlevupNeedChip());
                        mercanarList[i].SetOpen();
                        Singleton<PlayerData>.Instance.GetBag().UseMercenarChip(dic.GetId(), mercanarList[i].GetlevupNeedChip());

                        merc.SetNum(1);
                        // The item is looked up again after the count change and that lookup is
                        // returned.
                        return selfData.bag.GetMercenaryById(dic.GetCompId());
                    }
                }
            }
        }

        return null;
    }

    public int[] GetEquipsSaveData()
    {
        // Save arrays hold one item id per slot, with 0 left in empty slots.
        int[] save = new int[selfData.GetEquip1().Length];
        for (int i = 0; i < save.Length; i++)
        {
            if (selfData.equips[i] != null)
            {
                save[i] = selfData.equips[i].GetId();
            }
        }
        return save;
    }

    public int[] GetEquips2SaveData()
    {
        int[] save = new int[selfData.GetCurrentEquips().Length];
        for (int i = 0; i < save.Length; i++)
        {
            if (selfData.equips2[i] != null)
            {
                save[i] = selfData.equips2[i].GetId();
            }
        }

        return save;
    }

    public int[] GetCurrentFashionSaveData()
    {
        int[] save = new int[selfData.equipsF.Length];
        for (int i = 0; i < save.Length; i++)
        {
            if (selfData.equipsF[i] != null)
            {
                save[i] = selfData.equipsF[i].GetId();
            }
        }

        return save;
    }

    public int HasMercenarCount()
    {
        int count = 0;
        // Counts only mercenaries that are open.
        for (int i = 0; i < mercanarList.Count; i++)
        {
            if (mercanarList[i].IsOpen())
            {
                count++;
            }
        }
        return count;
    }

    public MercenarInfo GetMercenaryById(int id)
    {
        for (int i = 0; i < mercanarList.Count; i++)
        {
            if (mercanarList[i].GetId() == id)
            {
                return mercanarList[i];
            }
        }
        return null;
    }

    public List<MercenarInfo> GetMercenaryByType(int t)
    {
        List<MercenarInfo> rlist = new List<MercenarInfo>();

        for (int i = 0; i < mercanarList.Count; i++)
        {
            // The type is compared as an int.
            if ((int)mercanarList[i].GetMercanarType() == t)
            {
                rlist.Add(mercanarList[i]);
            }
        }

        return rlist;
    }

    List<MercenarInfo> mercanarList;

    public List<MercenarInfo> GetAllMercenarInfo()
    {
        return mercanarList;
    }

    public ExerciseInfo GetUpgradeExciseInfo()
    {
        for (int i = 0; i < selfData.GetAllExrecises().Count; i++)
        {
            if (selfData.GetAllExrecises()[i].IsUpgrading())
            {
                return selfData.GetAllExrecises()[i];
            }
        }
        return null;
    }

    public void GetAllAchieveReward()
    {
        for (int i = 0; i < achieve.Count; i++)
        {
            // Claims every achievement in state 4, one after another.
            if (achieve[i].GetState() == 4)
            {
                achieve[i].GetAchieveReward();
            }
        }
    }

    public int GetSkillStone()
    {
        int stone = Singleton<PlayerData>.Instance.GetBag().GetMoneyNumber(ItemType.SKILL_STONE);

        return stone;
    }

    public int GetGold()
    {
        int gold = Singleton<PlayerData>.Instance.GetBag().GetMoneyNumber(ItemType.GOLD);

        return gold;
    }

    public int GetStrengthSampleCount()
    {
        // Reads the count of the money item GameConfig.STRENGTH_ITEMID.
        int count = Singleton<PlayerData>.Instance.GetBag().GetMoneyItemById(GameConfig.STRENGTH_ITEMID).GetNum();

        return count;
    }

    public void AddDaimond(int i)
    {
        Singleton<PlayerData>.Instance.GetBag().AddItem(new ItemInfo(GameConfig.DAIMOND_ITEMID, i, false, true), false, false);
    }

    public bool UseDaimond(int i)
    {
		// Amounts of zero or less are turned into 1000000 before the balance check, so such a call
		// succeeds only with that much on hand; otherwise the money is spent only if the balance
		// covers it.
		if (i <= 0)
			i = 1000000;
        if (GetDaimond() >= i)
        {
            selfData.bag.UseMoney(GameConfig.DAIMOND_ITEMID, i);
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool UseVSMoney(int i)
    {
		if (i <= 0)
			i = 1000000;
        if (GetVSMoney() >= i)
        {
            selfData.bag.UseMoney(GameConfig.VSMONEY_ITEM, i);
            return true;
        }
        else
        {
            return false;
        }
    }

    public int GetMopUp()
    {
        int item = GetBag().GetMoneyNumber(ItemType.MOP_UP);
        return item;
    }

    public bool UseMopup(int i)
    {
        // Spends mop-up items only when the balance covers i.
        if (GetBag().GetMoneyNumber(ItemType.MOP_UP)>= i)
        {
            selfData.bag.UseMoney(GameConfig.MOPUP_ITEM, i);
            return true;
        }
        else
        {
            return false;
        }
    }


    //金币
    public void AddGold(int i)
    {
        Singleton<PlayerData>.Instance.GetBag().AddItem(new ItemInfo(GameConfig.GOLD_ITEMID, i, false, true), true, false);
    }



    public void AddTaskCondition(int ty, int i)
    {
        // Every task gets the condition update, then all tasks are saved, so each call costs one
        // save.
        task.ForEach(x => x.AddCondition(ty, i));
        BatNet.Instance.SaveTasks();
    }

	public void SetOpenServiceRed(bool value){
		
		isOpenServiceRed = value ;
	}

	ObscuredBool isOpenServiceRed = true;

	public bool GetOpenServiceRed(){

		return isOpenServiceRed; 
	}

    public bool CheckTask()
    {
        bool find = false;

        // Every task runs CheckNeedOpen before the result is known; the result is true if any task
        // ends in state 4.
        for (int i = 0; i < task.Count; i++)
        {
            task[i].CheckNeedOpen();
            if (task[i].GetState() == 4)
            {
                find = true;
            }
        }

        return find;
    }

    public void CheckAchieves()
    {
        bool dealData = false;

        if (achieve == null)
            return;

        // Saves achievements only when at least one CheckNeedOpen reported a change.
        for (int i = 0; i < achieve.Count; i++)
        {
            if (achieve[i].CheckNeedOpen())
            {
                dealData = true;
            }
        }

        if (dealData)
            BatNet.Instance.SaveAchievements();
    }

    public bool UseGold(int i)
    {
		if (i <= 0)
			i = 1000000;
        if (GetGold() >= i)
        {
            selfData.bag.UseMoney(GameConfig.GOLD_ITEMID, i);
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool UseSkillStone(int i)
    {
		if (i <= 0)
			i = 1000000;
        if (GetSkillStone() >= i)
        {
            selfData.bag.UseMoney(GameConfig.STONE_ITEMID, i);
            return true;
        }
        else
        {
            return false;
        }
    }

    public void UpdateFight()
    {
        // Ticks the own role's fight, or the tutorial role's while selfData is null, plus the
        // first other player when that list exists.
        if (selfData != null)
            selfData.GetFight().UseTime();
        else if (TutorialData != null)
            TutorialData.GetFight().UseTime();

        if (otherData != null)
        {
            if (otherData[0] != null)
                otherData[0].GetFight().UseTime();
        }
    }

    public void ResetTimes(int timeDiff)
    {
        // ResetTimes subtracts timeDiff from the same timers that UpdateTimes ticks: the boss
        // countdown, an upgrading exercise, the boss itself while attacking, power, role info, the
        // luck draw and every treasure.
        if (boss != null)
            BossReliveTimeReset(timeDiff);
        ExerciseInfo ex = GetUpgradeExciseInfo();
        if (ex != null)
            ex.TimeReset(timeDiff);
        if (isAtkBoss)
            boss.TimeReset(timeDiff);

        if (power != null)
            power.TimeReset(timeDiff);
        // Role info is reached without a null check, so both timer methods need selfData to exist.
        selfData.GetRoleInfo().ResetTime(timeDiff);
        if (luckDraw != null)
            luckDraw.TimeReset(timeDiff);
        if (treasureList != null)
        {
            treasureList.ForEach(x => x.TimeReset(timeDiff));
        }
    }

    public void UpdateTimes()
    {
        // The boss countdown ticks only while boss is set, and the boss itself only while
        // isAtkBoss is true.
        if (boss != null)
            UseReliveTime();
        ExerciseInfo ex = GetUpgradeExciseInfo();
        if (ex != null)
            ex.UpdateRemainigTime();
        if (isAtkBoss)
            boss.Update();

        if (power != null)
            power.UpdateRemainigTime();
        selfData.GetRoleInfo().UpdateRemainigTime();
        if (luckDraw != null)
            luckDraw.UpdateTime();
        if (treasureList != null)
        {
            treasureList.ForEach(x => x.UpdateRemainigTime());
        }
    }

    public void SetPreLoginTime(long l)
    {
        // Before Init the time is neither stored nor saved.
        if (selfData != null)
        {
            preLoginTime = l;
            BatNet.Instance.SavePlayerData();
        }
    }

    #region 活动HD
    public int GetSelfDataBattleNum()
    {
        return GetBattleNum(selfData);
    }
    /// <summary>
    /// Battle number = role part + skill part + fight source part + force level × 280 + exercise
    /// part + mercenary part.
    /// </summary>
    public int GetBattleNum(RoleData data)
    {
        //1ge
        int d1 = CalcRoleNum(data);

        //2ge 
        int d2 = CalcSkillNum(data);

        //3ge 
        int d3 = CalcFSourceNum(data);

        //4ge fane 
        int d4 = data.GetForceInfo().GetLv(false) * 280;

        //5ge 
        int d5 = CalcExrNum(data);

        //6ge 
        int d6 = 0;
        // The first two mercenary slots count every property; the third counts only attack and
        // crit through CalcMercenary2.
        int m1 = CalcMercenary(data.GetCurrentMercenar()[0]);
        int m2 = CalcMercenary(data.GetCurrentMercenar()[1]);
        int m3 = CalcMercenary2(data.GetCurrentMercenar()[2]);
        d6 = m1 + m2 + m3;

        int total = d1 + d2 + d3 + d4 + d5 + d6;

        return total;
    }

    public int CalcMercenary(MercenarInfo mers)
    {
        // An empty slot adds 0.
        if (mers == null)
        {
            return 0;
        }

        BaseProperty bsp = mers.GetProperty();
        float hp1 = bsp.GetHp();
        float mark1 = bsp.GetMp();
        float atk1 = bsp.GetAtk();
        float def1 = bsp.GetDef();
        // Accuracy counts only above 1, and dizziness and crit odds are capped at 1 before
        // weighting.
        float hit1 = bsp.GetAccuracy() - 1;
        float know1 = bsp.GetDodge();
        float mab1 = bsp.GetVertigo();
        if (mab1 > 1)
            mab1 = 1;
        float luck1 = bsp.GetCrit();
        float lodd1 = bsp.GetCritOdds();
        if (lodd1 > 1)
            lodd1 = 1;
        float speed1 = bsp.GetSpeed() * 100;

        float rhp1 = hp1 / 6f;
        float rdef1 = def1 * 12f;
        float ratk1 = atk1 * 4f;
        // Crit part = attack × crit odds × (crit factor − 1) × 4; with attack 100, odds 0.5 and
        // factor 1.5 it is 100.
        float rluck1 = atk1 * lodd1 * (luck1 - 1) * 4f;
        float rmark1 = (mark1 - 50) * 0f;
        float rhit1 = hit1 * 10000f;
        float rknow1 = know1 * 10000f;
        float rmab1 = mab1 * 10000f;
        float rspeed1 = speed1;
        // The weighted sum is halved.
        float total = (rhp1 + rmark1 + ratk1 + rdef1 + rluck1 + rhit1 + rknow1 + rmab1 + rspeed1) / 2f;

        //skill add
        List<MercenarSkillInfo> rs = mers.GetSkills();
        int index = 0;
        // Each skill whose config StateName differs from the fixed name compared here adds 1500
        // after the halving.
        for (int i = 0; i < rs.Count; i++)
        {
            if (rs[i].GetConfig().StateName != "普通攻击")
            {
                index++;
            }
        }
        total += index * 1500;

        return (int)total;
    }

    public int CalcMercenary2(MercenarInfo mers)
    {
        if (mers == null)
        {
            return 0;
        }

        BaseProperty bsp = mers.GetProperty();
        float atk1 = bsp.GetAtk();
        float luck1 = bsp.GetCrit();
        float lodd1 = bsp.GetCritOdds();
        if (lodd1 > 1)
            lodd1 = 1;

        float ratk1 = atk1 * 4f;
        float rluck1 = atk1 * lodd1 * (luck1 - 1) * 4f;

        // Attack and crit parts only, halved.
        float total = (ratk1 + rluck1) / 2f;

        return (int)total;
    }

    private int CalcFSourceNum(RoleData data)
    {
        // Refreshes the fight's properties before reading them.
        data.GetFight().UpdateProperty();

        BaseProperty bsp = data.GetFight().GetProperty();

        float hp = bsp.GetHp();
        float mab = bsp.GetMp();
        float atk = bsp.GetAtk();
        float def = bsp.GetDef();
        float hit = bsp.GetAccuracy();
        float know = bsp.GetDodge();
        float lodd = bsp.GetCritOdds();
        float time = data.GetFight().GetTestKeeptime();

        RoleInfo ri = data.GetRoleInfo();

        // Also recomputes the role's current properties, whose attack and crit feed the crit term.
        ri.ResetCurrentPro();

        BaseProperty bsp2 = ri.GetCurrentPro();

        float rhp = hp / 6f;
        float rdef = def * 12f;
        float ratk = atk * 4f;
        float rmab = mab * 25f;
        float rluck = bsp2.GetAtk() * lodd * (bsp2.GetCrit() - 1) * 4f;
        float rhit = hit * 10000f;
        float rknow = know * 10000f;

        // The weighted sum is divided by 4 and scaled by test keep time / 100, so a keep time of 0
        // gives 0.
        float total = (rhp + rmab + ratk + rdef + rluck + rhit + rknow) / 4f * (time / 100f);
        return (int)total;
    }

    private int CalcSkillNum(RoleData data)
    {
        int total = 0;

        List<SkillInfo> sis = data.GetAllSkill();
        List<SkillInfo> myL = new List<SkillInfo>();
        for (int i = 0; i < sis.Count; i++)
        {
            // Only skills with a state other than 0 count.
            if (sis[i].GetState() != 0)
            {
                myL.Add(sis[i]);
            }
        }
        int normal = 0;
        int normal_lv = 0;

        for (int i = 0; i < myL.Count; i++)
        {
            total += myL[i].GetLv();

            if (myL[i].GetType() == 0)
            {
                normal++;
                normal_lv += myL[i].GetLv();
            }
        }
        // Each type-0 skill is worth 2000 plus 200 per level, each other skill 200 plus 6 per
        // level. Example: type-0 skills at levels 3 and 5 and one other at level 4 give
        // 4000+1600+200+24 = 5824.
        int num2 = normal * 2000 + normal_lv * 200 + (myL.Count - normal) * 200 + (total - normal_lv) * 6;

        return num2;
    }

    private int CalcExrNum(RoleData data)
    {
        int num = 0;
        int tqlv = 0;
        List<ExerciseInfo> myL = new List<ExerciseInfo>();
        List<ExerciseInfo> allL = data.GetAllExrecises();
        for (int i = 0; i < allL.Count; i++)
        {
            // Only exercises with a state other than 0 count.
            if (allL[i].GetState() != 0)
            {
                myL.Add(allL[i]);
            }
        }
        for (int i = 0; i < myL.Count; i++)
        {
            num += myL[i].GetLv();
        }
        for (int i = 0; i < myL.Count; i++)
        {
            tqlv += myL[i].GetQuality();
        }
        int num1 = myL.Count;
        // Each counted exercise gives 100, 4 per level and 50 per quality point; levels 3 and 5
        // with qualities 1 and 2 give 200+32+150 = 382.
        int ret = num1 * 100 + num * 4 + tqlv * 50;

        return ret;
    }

    private int CalcRoleNum(RoleData data)
    {
        RoleInfo ri = data.GetRoleInfo();
        // Recomputes the role's current properties before reading them, so this call changes the
        // role's stored values.
        ri.ResetCurrentPro();

        BaseProperty bsp = ri.GetCurrentPro();

        float hp1 = bsp.GetHp();
        float mark1 = bsp.GetMp();
        float atk1 = bsp.GetAtk();
        float def1 = bsp.GetDef();
        float hit1 = bsp.GetAccuracy() - 1;
        float know1 = bsp.GetDodge();
        float mab1 = bsp.GetVertigo();
        if (mab1 > 1)
            mab1 = 1;
        float luck1 = bsp.GetCrit();
        float lodd1 = bsp.GetCritOdds();
        if (lodd1 > 1)
            lodd1 = 1;
        float speed1 = bsp.GetSpeed() * 100;

        float crying1 = data.GetMaxWater();
        float rhyme1 = data.GetMaxThunder();
        float design1 = data.GetMaxLight();
        float ming1 = data.GetMaxDark();

        float roleHp1 = hp1 / 6f;
        float roleDef1 = def1 * 12f;
        float roleAtk1 = atk1 * 4f;
        float roleLuck1 = atk1 * lodd1 * (luck1 - 1) * 4f;
        // Mana counts only above 50, at 25 per point.
        float roleMark1 = (mark1 - 50) * 25f;
        float roleHit1 = hit1 * 10000f;
        float roleKnow1 = know1 * 10000f;
        float roleMab1 = mab1 * 10000f;
        float roleSpeed1 = speed1;
        // The four maxima read from the role data weight health/50, capped dizziness×200,
        // attack/10 and raw mana, and are added to the rest.
        float rolePower = crying1 * hp1 / 50f + rhyme1 * mab1 * 200f + design1 * atk1 / 10f + ming1 * mark1;

        float total = roleHp1 + roleMark1 + roleAtk1 + roleDef1 + roleLuck1 + roleHit1 + roleKnow1 + roleMab1 + roleSpeed1 + rolePower;

        return (int)total;
    }
    #endregion
}
