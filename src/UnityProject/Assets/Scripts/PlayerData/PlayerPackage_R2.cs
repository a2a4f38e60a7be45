/*
 * Holds a player's full saved state as public fields of plain snapshot classes, and builds the
 * starting state for a new character. The two-argument constructor fills the lists from GameDB
 * configs and fixed starting values, choosing equipment, skills, exercises and achievements by
 * role id (GameConfig.MAN_PLAYER versus any other id, with WOMAN_PLAYER shifting exercise ids by
 * 14) and by whether the tutorial start is used. Most n-prefixed classes copy the getters of a
 * matching info object into public fields, and each also has a parameterless constructor. The
 * Get...ById helpers scan their list and return the first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

///<summary>
///玩家数据2
///</summary>
public class PlayerPackage_R2 {
	//pid
	public string pid;
	//游戏币列表
	public List<nItemData> gameMoneyItems;
	//佣兵列表
	public List<nItemData> mercanarItems;
	//佣兵碎片
	public List<nItemData> mercanarChipItems;
	//特训碎片
	public List<nItemData> exreciseChipItems;
	//特训列表
	public List<nItemData> exreciseItems;
	//装备列表
	public List<nItemData> equipItems;
	//装备碎片列表
	public List<nItemData> equipChipItems;
	//装备强化物品
	public List<nItemData> equipAdvanceItems;
	//佣兵列表
	public List<nMercenarData> nMercanarList;
	//特训信息列表
	public List<nExerciseData> nExreciseList;
	//签到
	public nSignRewardInfo signInfo;
	//神器列表
	public List<nTreasureData> nTreasureList;
	//技能列表
	public List<nSkilldata> nSkillList;
	//成就列表
	public List<nAchieveData> nAcheiveList;
	//任务列表
	public List<nTaskData> nTaskList;
	//商店商品
	public List<nItemData> shopItemList;
	//竞技场商店物品
	public List<nItemData> arenaShopItemList;
	//关卡列表
	public List<nLevelData> nLevelList;
	//关卡奖励
	public List<nLevelRewardData> nLevelReward;
	//首充列表
	public bool[] firstPay;
	//昵称
	public string nickName;
	//角色
	public nRoleDate role;
	//当前佣兵
	public int[] currentMercanar;
	//竞技场佣兵
	public int[] arenaCurrentMercanar;
	//当前穿着的装备
	public int[] currentEquips;
	//当前穿着的装备2
	public int[] currentEquips2;
	//当前穿着的时装
	public int[] currentFashion;
	//心法数据
	public nForceData force;
	//战法数据
	public nFightData fight;
	//体力
	public nPowerInfo power;
	//是否时装
	public bool isFashion = false;
	//是否装备2
	public bool isEquip2 = false;
	//新手引导id,用来判断新手引导标记
	public bool[] GuideState;
	//七日登录天数
	public int SevenCount;
	//7是否出现
	public bool SevenIsShow;
	//7购买状态
	public int[] BuyState;

	//抽卡信息
	public nLuckDrawData luckDrawData;
	///<summary>
	///Vip等级
	///</summary>
	public int vip = 0;
	///<summary>
	///VIP点数
	///</summary>
	public int vipExp = 0;
	///<summary>
	///是否自动战斗
	///</summary>
	public bool autoFight = false;
	///<summary>
	///是否扫荡过关卡
	///</summary>
	public bool mopUp = false;
	///<summary>
	///免费复活次数
	///</summary>
	public int freeRelive;
	///<summary>
	///击杀数
	///</summary>
	public int killCount;
	///<summary>
	///要求发走的世界Boss总伤
	///</summary>
	public long worldBossHurt;
	///<summary>
	///普通商店刷新次数
	///</summary>
	public int shopRefreshCount;
	///<summary>
	///竞技场商店刷新次数
	///</summary>
	public int arenaShopRefreshCount;
	///<summary>
	///钻石换金次数
	///</summary>
	public int DToMCount;
	///<summary>
	///是否购买月卡
	///</summary>
	public bool hasMonthCard = false;
	///<summary>
	///购买月卡时间
	///</summary>
	public long buyMonthCardTime;
	///<summary>
	///剩余领取月卡天数
	///</summary>
	public int monthCardCount;
	///<summary>
	///邮件列表
	///</summary>
	public List<MailRaw> mails;
	///<summary>
	///竞技场技能列表
	///</summary>
	public List<int> arenaUsedSkillList;
	///<summary>
	///战斗技能列表
	///</summary>
	public List<int> battleUsedSkillList;
	///<summary>
	///前一次登入时间
	///</summary>
	public long preLoginTime = -1;
	///<summary>
	///新手宝箱概率，欧皇2倍概率
	///</summary>
	public int chestOdds = 0;
	///<summary>
	///是否完成新手教程
	///</summary>
	public bool isTutoria;
	///<summary>
	///三界大战开始时间
	///</summary>
	public long startBossCdTime;
	///<summary>
	///活跃度
	///</summary>
	public int taskLiveness;
	///<summary>
	///活跃度奖励领取
	///</summary>
	public bool[] taskBox;
	///<summary>
	///第二队次数
	///</summary>
	public int[] teamBatCount;
	///<summary>
	///佣兵商店数据
	///</summary>
	public nMerShopInfo merShop;
	///<summary>
	///动态副本数据
	///</summary>
	public nDynPartyInfo dInfo;
	///<summary>
	///服务器关闭时间
	///</summary>
	public long svr_closeTimestamp;
	///<summary>
	///竞技场排名
	///</summary>
	public int svr_arenaRank;
	///<summary>
	///竞技场次数
	///</summary>
	public long arenaTimes;
	///<summary>
	///竞技场当天次数
	///</summary>
	public int arenaCounts;
	///<summary>
	///抽卡当天次数
	///</summary>
	public int luckCounts;
	///<summary>
	///是否在佣兵抽卡界面
	///</summary>
	public bool isMerPuzzle;
	///<summary>
	///创角时间
	///</summary>
	public long svr_createtimestamp;
	/// <summary>
	/// Leaves every field at its default, so all lists stay null and the Get...ById helpers throw
	/// until the lists are assigned; only the field initializers such as preLoginTime = -1 and the
	/// false flags apply.
	/// </summary>
	public PlayerPackage_R2(){}

	/// <summary>
	/// Builds the starting state for a character of roleId; isTutor selects the tutorial role
	/// level, the four preset battle skills and the alternate equipment set. GameDB configs for
	/// pay, VIP, levels, level rewards, mercenaries, exercises, role skills, tasks and achievements
	/// are read here, and PlayerData's tempNickName becomes the nickname.
	/// </summary>
	public PlayerPackage_R2(int roleId,bool isTutor){
		// Four activity-box flags start false, and all four team-battle counters start at
		// GameConfig.MAX_TEAMBAT_COUNT.
		taskBox = new bool[4];
		teamBatCount = new int[4];
		for(int i = 0;i<teamBatCount.Length;i++){
			teamBatCount[i] = (int)GameConfig.MAX_TEAMBAT_COUNT;
		}
		// Starting currencies in this order: GOLD_ITEMID 0, FIGHT_ITEMID 1000, DAIMOND_ITEMID 0,
		// STONE_ITEMID 10, POWER_ITEM at DEFUALT_POWER and MOPUP_ITEM 10.
		gameMoneyItems = new List<nItemData>();
		gameMoneyItems.Add(new nItemData(new ItemInfo((int)GameConfig.GOLD_ITEMID, 0,false,true)) );
		gameMoneyItems.Add(new nItemData(new ItemInfo((int)GameConfig.FIGHT_ITEMID, 1000,false,true)) );
		gameMoneyItems.Add(new nItemData(new ItemInfo((int)GameConfig.DAIMOND_ITEMID, 0,false,true)) );
		gameMoneyItems.Add(new nItemData(new ItemInfo((int)GameConfig.STONE_ITEMID, 10,false,true)) );
		gameMoneyItems.Add(new nItemData(new ItemInfo((int)GameConfig.POWER_ITEM, (int)GameConfig.DEFUALT_POWER,false,true)) );
		gameMoneyItems.Add(new nItemData(new ItemInfo((int)GameConfig.MOPUP_ITEM, 10,false,true)) );
		dInfo = new nDynPartyInfo();
		// mopUp and isTutoria start true for a new character, unlike the false field defaults.
		mopUp = true;
		isTutoria = true;
		// One first-pay flag per pay config, all set true; the length follows
		// GameDB.GetPayConfigs().Count at creation time.
		firstPay = new bool[GameDB.GetPayConfigs().Count];
		for(int i = 0;i<firstPay.Length;i++){
			firstPay[i] = true;
		}

		mails = new List<MailRaw> ();
		signInfo = new nSignRewardInfo ();
		freeRelive = 3;
		// The power record starts from a fresh PowerInfo, and the two shop lists start empty.
		power = new nPowerInfo (new PowerInfo ());
		vip = 0;
		shopItemList = new List<nItemData>();
		arenaShopItemList = new List<nItemData>();
		// Read after vip is set to 0, so vipExp is the Exp of the level-0 VIP config.
		vipExp = GameDB.GetVipConfig(vip).Exp;
		// Tutorial roles start at level 60 for MAN_PLAYER and 20 for any other id; otherwise
		// Android and iPhone builds start at level 1 and other platforms at level 30.
		if(isTutor) {
			if(roleId == (int)GameConfig.MAN_PLAYER)
				role = new nRoleDate(new RoleInfo(roleId, 60, 0, 1));
			else
				role = new nRoleDate(new RoleInfo(roleId, 20, 0, 1));
		} else {
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				role = new nRoleDate(new RoleInfo(roleId, 1, 0, 1));
			else {
				string RememberAccount = FileDB.Loads("RememberAccount");
				if(RememberAccount == null){
					RememberAccount = "";
				}
				bool IsRAContainZK = RememberAccount.Contains("zk");
				IsRAContainZK = false;
				if(IsRAContainZK)
					role = new nRoleDate(new RoleInfo(roleId, 100, 0, 1));
				else
					role = new nRoleDate(new RoleInfo(roleId, 30, 0, 1));
			}
		}



	
		force = new nForceData(new ForceInfo(1, (int)GameConfig.DEFAULT_INFOCE_COUNT)  );
		fight = new nFightData(new FightInfo(0));
	
		// Both mercenary slot arrays have GameConfig.MAX_MERCENAR entries, all 0, meaning no
		// mercenary is placed yet.
		currentMercanar = new int[(int)GameConfig.MAX_MERCENAR];
		arenaCurrentMercanar = new int[(int)GameConfig.MAX_MERCENAR];
		// tempNickName must hold a string or null, or the cast throws InvalidCastException.
		nickName = (string)Singleton<PlayerData>.Instance.tempNickName;


		// Four arena skill slots, all 0.
		arenaUsedSkillList = new List<int> ();
		arenaUsedSkillList.Add (0);
		arenaUsedSkillList.Add (0);
		arenaUsedSkillList.Add (0);
		arenaUsedSkillList.Add (0);
		battleUsedSkillList = new List<int> ();
		// Battle skills also get four slots: the tutorial start fills all four with role-specific
		// ids, while a normal start sets only the first slot and leaves the other three 0.
		if(roleId == (int)GameConfig.MAN_PLAYER) {
			if(isTutor) {
				battleUsedSkillList.Add(2);
				battleUsedSkillList.Add(4);
				battleUsedSkillList.Add(6);
				battleUsedSkillList.Add(7);
			}
			else {
				battleUsedSkillList.Add(3);
				battleUsedSkillList.Add(0);
				battleUsedSkillList.Add(0);
				battleUsedSkillList.Add(0);
			}			
		}
		else {
			if(isTutor) {
				battleUsedSkillList.Add(30);
				battleUsedSkillList.Add(33);
				battleUsedSkillList.Add(34);
				battleUsedSkillList.Add(36);
			}
			else {
				battleUsedSkillList.Add(29);
				battleUsedSkillList.Add(0);
				battleUsedSkillList.Add(0);
				battleUsedSkillList.Add(0);
			}
		}
		GuideIndex g = GuideIndex.Battle;
		// One guide flag per GuideIndex name; g only supplies the enum type, so adding a
		// GuideIndex member lengthens this array for new characters.
		GuideState = new bool[System.Enum.GetNames(g.GetType()).Length];
		SevenCount = 0;
		SevenIsShow = false;
		// BuyState has seven slots, all 0, and the draw data starts from a LuckDrawInfo built for
		// roleId.
		BuyState = new int[ 7 ];
		luckDrawData = new nLuckDrawData( new LuckDrawInfo(roleId) );

		// No treasures at start; each LevelConfig gets one nLevelData in config order, built from
		// a LevelInfo that holds only the config id.
		nTreasureList = new List<nTreasureData>();
		nLevelList = new List<nLevelData>();
		List<LevelConfig> mapDatas = GameDB.GetLevelConfigs();
	
		for(int i = 0;i<mapDatas.Count;i++){
			LevelInfo linfo = new LevelInfo(mapDatas[i]._id);
			nLevelList.Add(new nLevelData(linfo));
		}

		// One reward record per LevelRewardConfig, keyed by MapID and Type, with star10, star20
		// and star30 left 0.
		nLevelReward = new List<nLevelRewardData>();
		List<LevelRewardConfig> lrcs = GameDB.GetLevelRewardConfigs();
		for(int i = 0;i < lrcs.Count;i++){
			nLevelReward.Add(new nLevelRewardData(lrcs[i].MapID,lrcs[i].Type));
		}
		equipAdvanceItems = new List<nItemData>(); 
		// Forty of STRENGTH_ITEMID as the only equipment-advance item.
		equipAdvanceItems.Add(new nItemData(new ItemInfo((int)GameConfig.STRENGTH_ITEMID, 40,false,true)));

		// Six equipment items with count 1 each; the id set depends on MAN_PLAYER versus any other
		// role and on isTutor. The same six ids, in the same order, go into currentEquips below,
		// so a change here needs the matching change there.
		equipItems = new List<nItemData>();
        if (roleId == (int)GameConfig.MAN_PLAYER)
        {
            if (isTutor)
            {
                equipItems.Add(new nItemData(new ItemInfo(1060, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1061, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1062, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1063, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1064, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1065, 1, false, true)));
            }
            else
            {
                equipItems.Add(new nItemData(new ItemInfo(1000, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1001, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1002, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1003, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1004, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1005, 1, false, true)));
            }
        }
        else
        {
            if (isTutor)
            {
                equipItems.Add(new nItemData(new ItemInfo(1138, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1139, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1140, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1141, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1142, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1143, 1, false, true)));
            }
            else
            {
                equipItems.Add(new nItemData(new ItemInfo(1078, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1079, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1080, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1081, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1082, 1, false, true)));
                equipItems.Add(new nItemData(new ItemInfo(1083, 1, false, true)));
            }
        }

		// Worn equipment for slots 0 to 5, using the ids given as equipItems above for the same
		// role and isTutor case.
		currentEquips = new int[6];
        if (roleId == (int)GameConfig.MAN_PLAYER)
        {
            if (isTutor)
            {
                currentEquips[0] = 1060;
                currentEquips[1] = 1061;
                currentEquips[2] = 1062;
                currentEquips[3] = 1063;
                currentEquips[4] = 1064;
                currentEquips[5] = 1065;
            }
            else
            {
                currentEquips[0] = 1000;
                currentEquips[1] = 1001;
                currentEquips[2] = 1002;
                currentEquips[3] = 1003;
                currentEquips[4] = 1004;
                currentEquips[5] = 1005;
            }
        }
        else
        {
            if (isTutor)
            {
                currentEquips[0] = 1138;
                currentEquips[1] = 1139;
                currentEquips[2] = 1140;
                currentEquips[3] = 1141;
                currentEquips[4] = 1142;
                currentEquips[5] = 1143;
            }
            else
            {
                currentEquips[0] = 1078;
                currentEquips[1] = 1079;
                currentEquips[2] = 1080;
                currentEquips[3] = 1081;
                currentEquips[4] = 1082;
                currentEquips[5] = 1083;
            }
        }
        currentEquips2 = currentEquips;

        //当前穿着的时装
        currentFashion = new int[6];

		// Four of each equipment chip; MAN_PLAYER gets ids 2000 to 2005 and any other role 2078 to
		// 2083, whatever isTutor is.
		equipChipItems = new List<nItemData>();
        if (roleId == (int)GameConfig.MAN_PLAYER)
        {
            equipChipItems.Add(new nItemData(new ItemInfo(2000, 4, false, true)));
            equipChipItems.Add(new nItemData(new ItemInfo(2001, 4, false, true)));
            equipChipItems.Add(new nItemData(new ItemInfo(2002, 4, false, true)));
            equipChipItems.Add(new nItemData(new ItemInfo(2003, 4, false, true)));
            equipChipItems.Add(new nItemData(new ItemInfo(2004, 4, false, true)));
            equipChipItems.Add(new nItemData(new ItemInfo(2005, 4, false, true)));
        }
        else
        {
            equipChipItems.Add(new nItemData(new ItemInfo(2078, 4, false, true)));
            equipChipItems.Add(new nItemData(new ItemInfo(2079, 4, false, true)));
            equipChipItems.Add(new nItemData(new ItemInfo(2080, 4, false, true)));
            equipChipItems.Add(new nItemData(new ItemInfo(2081, 4, false, true)));
            equipChipItems.Add(new nItemData(new ItemInfo(2082, 4, false, true)));
            equipChipItems.Add(new nItemData(new ItemInfo(2083, 4, false, true)));
        }

        //特训信息列表
        nExreciseList = new List<nExerciseData>();
		exreciseItems = new List<nItemData>();
        // Exercise ids are offset by 14 for WOMAN_PLAYER and by 0 for any other role, the same
        // offset nRoleDate uses for its default useExec.
        int idOffset = 0;
        if (roleId == (int)GameConfig.WOMAN_PLAYER)
            idOffset = 14;
        // Fourteen items, ids 300 through 313 inclusive. Only 300 is owned, with item count 1 and
        // exercise state 1; the other thirteen get 0 for both. For WOMAN_PLAYER, an item whose
        // GetParam() is p yields exercise id p + 14.
        for (int i = 300; i <= 300 + 13; i++)
		{
			// iinfo is only read for its param and compound chip id; exreciseItems receives
			// separate ItemInfo objects.
			ItemInfo iinfo = new ItemInfo(i, 0, false,true);
			if(i == 300){
                exreciseItems.Add (new nItemData (new ItemInfo (i, 1, false,true)));
				nExreciseList.Add (new nExerciseData (iinfo.GetParam () +idOffset,1,iinfo.GetCompId()));
			}else{
				exreciseItems.Add (new nItemData (new ItemInfo(i,0,false,true)));
				nExreciseList.Add (new nExerciseData (iinfo.GetParam () +idOffset,0,iinfo.GetCompId()));
			}
			
		}


		
		////特训碎片
		//发400 ~ 400+13  发一个30其他的全部是0
		exreciseChipItems = new List<nItemData>();
		for(int i = 400;i<=400 + 13;i++){
			if(i==400){
				exreciseChipItems.Add (new nItemData (new ItemInfo(i,30,false,true)));
			}else{
				exreciseChipItems.Add (new nItemData (new ItemInfo(i,0,false,true)));
			}
		}


		// Walks the mercenary configs in order, adding one nMercenarData and one item per config
		// to two parallel lists. The first config is built as MercenarInfo(id, 1, 1) and the rest
		// as (id, 1, 0).
		nMercanarList = new List<nMercenarData> ();
		mercanarItems = new List<nItemData>();
		List<MercenaryConfig> mercenaryDatas = GameDB.GetMercenaryConfigs();
		for(int i = 0;i<mercenaryDatas.Count;i++){
			MercenarInfo inf = null;
			if (i == 0) {
				inf = new MercenarInfo (mercenaryDatas[i]._id, 1, 1);
			} else {
				inf = new MercenarInfo (mercenaryDatas[i]._id, 1, 0);
			}
			// The stored item id takes two steps: the mercenary's chip id gives an ItemInfo, and
			// that ItemInfo's GetCompId() is the id kept, with count 0, or 1 for the first
			// mercenary only.
			ItemInfo iinfo = new ItemInfo(inf.GetChipID());
            ItemInfo chipInfo = new ItemInfo(iinfo.GetCompId(), 0, false, true);
			if(i==0){
				chipInfo.SetNum(1);
			}
			nMercanarList.Add (new nMercenarData (inf));
            mercanarItems.Add(new nItemData(chipInfo));
		}
		
		///佣兵碎片
		mercanarChipItems = new List<nItemData>();
		// A single mercenary chip stack: 30 of item 600.
		mercanarChipItems.Add (new nItemData (new ItemInfo(600,30,false,true)));

		//刚好两个角色技能ID分开，只需要筛选自己的角色ID就ok
		nSkillList = new List<nSkilldata> ();
		List<RoleSkillConfig> roleSkillDatas = GameDB.GetRoleSkillConfigs();
		List<int> skillIDs = new List<int> ();
		// The starting unlocked skills come from exercise config 1, or 15 for WOMAN_PLAYER, which
		// is 1 plus the same offset of 14 used for exercises.
		ExercisesConfig sc = GameDB.GetExercisesConfig (1);
		if (roleId == (int)GameConfig.WOMAN_PLAYER) {
			sc = GameDB.GetExercisesConfig(15);
		}
		// SkillIDValue is read with 1-based indexes, from 1 through ListCount() inclusive.
		for (int i = 1; i <= sc.SkillIDValue.ListCount (); i++) {
			skillIDs.Add ((int)sc.SkillIDValue.GetValue (i));
		}
		int state = 0;
		// Each role skill whose RoleID equals roleId is added with state 1 when its id is among
		// skillIDs and 0 otherwise; state is reset for each skill, and a repeated id in skillIDs
		// still gives 1.
		for(int i = 0;i<roleSkillDatas.Count;i++){
			RoleSkillConfig rsc = roleSkillDatas [i];
			state = 0;
			if (rsc.RoleID == roleId) {	
				for (int j = 0; j < skillIDs.Count; j++) {
					if (rsc._id == skillIDs [j]) {
						Debug.Log (rsc.Name);
						state = 1;
					}
				}
				nSkillList.Add (new nSkilldata (new SkillInfo (rsc._id, 1,state)));
			}
		}

		// One task record per TaskConfig, whatever the role.
		nTaskList = new List<nTaskData>();
		List<TaskConfig> tcs = GameDB.GetTaskConfigs();
		foreach(TaskConfig tc in tcs){
			nTaskList.Add(new nTaskData(new TaskInfo(tc._id)));
		}

		nAcheiveList = new List<nAchieveData>();
		List<AchieveConfig> acfs = GameDB.GetAchieveConfigs();
		foreach(AchieveConfig acf in acfs){
			// An achievement is kept when its Manwo equals roleId or is 0, so Manwo 0 entries go
			// to any role.
			if(acf.Manwo == roleId || acf.Manwo == 0){
				nAcheiveList.Add(new nAchieveData(new AchieveInfo(acf._id,0)));
			}

		}
	}

	/// <summary>
	/// Linear scan that returns the first entry with a matching id, or null when none matches;
	/// throws if nAcheiveList is null, as after the parameterless constructor.
	/// </summary>
	public nAchieveData GetAchiveeById(int id){
		for(int i = 0;i<nAcheiveList.Count;i++){
			if(nAcheiveList[i].id == id){
				return nAcheiveList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Same first-match-or-null scan, over nTaskList.
	/// </summary>
	public nTaskData GetTaskById(int id){
		for(int i = 0;i<nTaskList.Count;i++){
			if(nTaskList[i].id == id){
				return nTaskList[i];
			}
		}
		return null;
	}

	///<summary>
	///通过佣兵ID获取佣兵属性信息
	///</summary>
	public nMercenarData GetMercenaryById(int id){
		// Same first-match-or-null scan, over nMercanarList.
		for(int i = 0;i<nMercanarList.Count;i++){
			if(nMercanarList[i].id == id){
				return nMercanarList[i];
			}
		}
		return null;
	}

	///<summary>
	///通过技能ID获取技能属性信息
	///</summary>
	public nSkilldata GetSkillById(int id){
		// Same first-match-or-null scan, over nSkillList.
		for(int i = 0;i<nSkillList.Count;i++){
			if(nSkillList[i].id == id){
				return nSkillList[i];
			}
		}
		return null;
	}
}

public class nLuckDrawData{
	public int luckDrawCount;
	public long freeGoldDrawTime;
	public long freeDaimondDrawTime;
	public bool firstGold;
	public bool firstDaimond;
	public nLuckDrawData(){
	}
	/// <summary>
	/// Copies the draw count, the gold and diamond free-draw start times and both first-draw flags
	/// from a LuckDrawInfo.
	/// </summary>
	public nLuckDrawData(LuckDrawInfo inf){
		luckDrawCount = inf.GetLuckDrawCount ();
		freeGoldDrawTime = inf.GetGoldStartTime ();
		freeDaimondDrawTime = inf.GetDaimondStartTime ();
		firstDaimond = inf.DaimondFirst;
		firstGold = inf.GoldFirst;
	}
}

public class nFightData{
	public int lv;
	public int remaingPoint;
	public int[] pros;
	public int tempLv;
	public int levupCount;
	public bool isFrist;
	public nFightData(){
	}
	/// <summary>
	/// Copies level, level-up count, remaining points, the pros array, temp level and the first
	/// flag from a FightInfo; the new-player constructor passes FightInfo(0).
	/// </summary>
	public nFightData(FightInfo fi){
		lv = fi.GetLv (false);
		levupCount = fi.GetLevupCount();
		remaingPoint = fi.GetRemaingPoint();
		pros = fi.GetPros ();
		tempLv = fi.GetTempLv();
		isFrist = fi.IsFirst();
	}
}


public class nItemData{
	public int id;
	public int lv;
	public int num;
	public bool isNew;
	public int rare;//神器等级 没有就是-1
	public nItemData(){}
	/// <summary>
	/// Every starting item list in PlayerPackage_R2 goes through this copy of id, level, count, new
	/// flag and rarity from an ItemInfo.
	/// </summary>
	public nItemData(ItemInfo inf){
		id = inf.GetId ();
		lv = inf.GetLv (false);
		num = inf.GetNum ();
		isNew = inf.IsNewItem ();
		rare = inf.GetRare ();
	}
}

public class nMercenarData{
	public int id;
	public int lv;
	public int starLv;
	public int mode;
	public int eState;
	public nMercenarData(){}
	public nMercenarData(MercenarInfo inf){
		id = inf.GetId ();
		lv = inf.GetLv (false);
		// Stores the mode returned by GetMercenarMode as its int value.
		mode = (int)inf.GetMercenarMode ();
		starLv = inf.GetStarLv();
		eState = inf.GetState ();
	}
}

public class nMerShopInfo{
	public List<int> shop;
	public List<bool> state;
	public long startTime;
	public int shopRefreshCount;

	/// <summary>
	/// Copies shop ids, per-entry state flags, the start time cast to long and the refresh count;
	/// the new-player constructor never assigns merShop, so it stays null there.
	/// </summary>
	public nMerShopInfo(MercShopInfo ms){
		shop = ms.GetShopList ();
		state = ms.GetShopState ();
		startTime = (long)ms.startTime;
		shopRefreshCount = ms.GetShopRefreshCount ();
	}
	public nMerShopInfo(){}
}

public class nSignRewardInfo{
	public long signRewardTime;
	public int allowSignIndex;
	public int currentSignIndex;
	public int month;
	/// <summary>
	/// Signing starts at index 1 in month 1, with both indexes equal and signRewardTime 0; the
	/// new-player constructor uses this form.
	/// </summary>
	public nSignRewardInfo(){
		allowSignIndex = 1;
		currentSignIndex = allowSignIndex;
		month = 1;
	}
	public nSignRewardInfo(SignRewardInfo sinfo){
		signRewardTime = sinfo.GetSignTime ();
		allowSignIndex = sinfo.GetAllowSignIndex ();
		currentSignIndex = sinfo.GetCurrentSignIndex ();
		month = sinfo.GetMonth ();
	}
}

public class nPowerInfo{
	public int buyCount;
	public long powerStartTime;
	public nPowerInfo(){}
	/// <summary>
	/// Copies buy count and start time from a PowerInfo.
	/// </summary>
	public nPowerInfo(PowerInfo pinfo){
		buyCount = pinfo.GetBuyCount ();
		powerStartTime = pinfo.GetStartTime ();
	}
}

public class nExerciseData{
	public int id;
	public int lv;
	public int quality;
	public int usetime;
	public long startTime;
	public int eState;
	public int compoundChipId;
	public int starLv;

	public nExerciseData(){}
	/// <summary>
	/// Copies all fields except starLv from an ExerciseInfo; starLv keeps 0.
	/// </summary>
	public nExerciseData(ExerciseInfo inf){
		id = inf.GetId ();
		lv = inf.GetLv (false);
		usetime = inf.GetUseTime ();
		startTime = inf.GetStartTime ();
		eState = inf.GetState ();
		compoundChipId = inf.GetCompoundChipId();
		quality = inf.GetQuality ();;
	}
	/// <summary>
	/// Used for starting exercises: level 1, use time 0, quality 1, with the given state and
	/// compound chip id; startTime and starLv keep 0.
	/// </summary>
	public nExerciseData(int id,int state,int comId){
		this.id = id;
		this.lv = 1;
		this.usetime = 0;
		this.eState = state;
		this.quality = 1;
		this.compoundChipId = comId;
	}
}

public class nDynPartyInfo{
	public bool isGetPurpleReward;
	public bool[] upgradeReward;
	/// <summary>
	/// Default state: purple reward not taken and six upgrade-reward flags, all false.
	/// </summary>
	public nDynPartyInfo(){
		isGetPurpleReward = false;
		upgradeReward = new bool[6];
	}
	public nDynPartyInfo(DynPartyInfo dp){
		isGetPurpleReward = dp.IsGetPurpleReward ();
		upgradeReward = dp.GetUpgradeReward ();
	}
}

public class nSkilldata{
	public int id;
	public int lv;
	public int eState;
	public nSkilldata(){}
	public nSkilldata(SkillInfo inf){
		id = inf.GetId ();
		lv = inf.GetLv (false);
		eState = inf.GetState ();
	}
}

public class nLevelData{
	public int id;		
	public int eState;
	public int star;
	public int isFrist;
	public int rushCount;     //扫荡次数
	public int refreshCount;  //刷新次数
	public int isReceive;     //是否领取
	public nLevelData(){}
	/// <summary>
	/// Copies id, state, stars, the first flag and the sweep, refresh and receive values from a
	/// LevelInfo.
	/// </summary>
	public nLevelData(LevelInfo info){
		id = info.GetId ();
		eState = info.GetState();
		star = info.GetStar ();
		isFrist = info.GetIsFrist ();
		rushCount = info.GetRushCount ();
		refreshCount = info.GetRefreshCount ();
		isReceive = info.GetIsReceive ();
	}
}

	

public class nTaskData{
	public int id;
	public int eState;
	public int dayCount;
	public nTaskData(){}
	/// <summary>
	/// Copies id, state and day count from a TaskInfo.
	/// </summary>
	public nTaskData(TaskInfo inf){
		id = inf.GetId ();
		eState = inf.GetState ();
		dayCount = inf.GetDayCount ();
	}
}

public class nAchieveData{
	public int id;
	public int eState;
	public nAchieveData(){}
	/// <summary>
	/// Copies id and state from an AchieveInfo; new players start with AchieveInfo(id, 0).
	/// </summary>
	public nAchieveData(AchieveInfo inf){
		id = inf.GetId ();
		eState = inf.GetState ();
	}
}

public class nRoleDate{
	public int id;
	public int lv;
	public long startLevTime;
	public int eState;
	public int useExec;
	public nRoleDate(){}
	public nRoleDate(RoleInfo inf){
		id = inf.GetRoleId ();
		lv = inf.GetLv (false);
		eState = inf.GetState ();
		startLevTime = inf.GetStartTime ();
        // When the RoleInfo has no exercise, useExec is 1 plus 14 for WOMAN_PLAYER, so 15 for that
        // role and 1 for any other, matching the offset used for exercise ids in PlayerPackage_R2.
        int idOffset = 0;
        if (id == (int)GameConfig.WOMAN_PLAYER)
            idOffset = 14;
        if (inf.GetExerciseInfo() == null)
        {
            useExec = 1 + idOffset;
        }else
        {
			useExec = inf.GetExerciseInfo().GetId ();
		}

	}
}

public class nForceData{
	public int lv;
	public int levupCount;
	public int exp;
	public nForceData(){}
	/// <summary>
	/// Copies level, level-up count and experience from a ForceInfo; new players start from
	/// ForceInfo(1, DEFAULT_INFOCE_COUNT).
	/// </summary>
	public nForceData(ForceInfo inf){
		lv = inf.GetLv (false);	
		levupCount = inf.GetLevupCount ();
		exp = inf.GetExp ();
	}
}

public class nTreasureData{
	public int type;
	public long startTime;
	public int eState;
	public int usetime;
	public int id;
	public nTreasureData(){}
	public nTreasureData(TreasureInfo inf){
		// GetType here is TreasureInfo's own method returning an int, since the result is stored
		// in an int field; it is not Object.GetType.
		type = inf.GetType ();
		usetime = inf.GetUseTime ();
		startTime = inf.GetStartTime ();
		eState = inf.GetState ();
		id = inf.GetId();
	}
}


public class nLevelRewardData{
	public int mapID = 0;      //关卡ID
	public int typeID;    //奖励类型
	public int star10;    //领取10星奖励
	public int star20;    //领取20星奖励
	public int star30;    //领取30星奖励
	public nLevelRewardData(){}
	/// <summary>
	/// Form used for new players: mapID and typeID are set and the three star fields stay 0.
	/// </summary>
	public nLevelRewardData(int map,int type){
		mapID = map;
		typeID = type;
	}
	/// <summary>
	/// Copies the map, type and the three star values from a LevelRewardInfo's properties.
	/// </summary>
	public nLevelRewardData(LevelRewardInfo inf){
		mapID = inf.MapID;
		typeID = inf.TypeID ;
		star10 = inf.Star10;
		star20 = inf.Star20;
		star30 = inf.Star30;
	}
}
