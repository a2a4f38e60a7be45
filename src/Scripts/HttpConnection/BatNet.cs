using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 网络接口：每个方法发送一个事件，存档方法把玩家数据的对应部分发给 savePlayer
/// </summary>
public class BatNet : Singleton<BatNet>
{
    public BatNet()
    {
    }

    private void Send(string order, Action<ResponsePackage> callback, bool showLoading, params object[] arg)
    {
        HttpConnection.Instance.Request(order, callback, showLoading, arg);
    }

    #region 登录
    public void GetVersion(Action<ResponsePackage> callback)
    {
        Send(Command.VERSION, callback, true);
    }

    public void Login(Action<ResponsePackage> callback, string account, string password)
    {
        Send(Command.LOGIN, callback, true, account, password);
    }

    public void Regist(Action<ResponsePackage> callback, params object[] arg)
    {
        Send(Command.REGISTER, callback, true, arg);
    }

    public void LoginLumi(Action<ResponsePackage> callback, string uid, string accountName, string appId, string timestamp, string token, string sign)
    {
        Send(Command.LUMISIGN, callback, true, uid, accountName, appId, timestamp, token, sign);
    }

    public void LoginAGame(Action<ResponsePackage> callback, string uid, string token)
    {
        Send(Command.ASDKLOGIN, callback, true, uid, token);
    }

    public void LoginEJie(Action<ResponsePackage> callback, string uid, string username, string token, string timestamp)
    {
        Send(Command.ESDKLOGIN, callback, true, uid, username, token, timestamp);
    }

    public void UpdatePass(Action<ResponsePackage> callback, string mail)
    {
        Send(Command.UPDATEPASS, callback, true, mail);
    }

    public void GetSvrList(Action<ResponsePackage> callback)
    {
        Send(Command.SVRLIST, callback, true);
    }

    public void GetNotice(Action<ResponsePackage> callback)
    {
        Send(Command.NOTICE, callback, true);
    }

    public void ReqAvata(Action<ResponsePackage> callback)
    {
        Send(Command.REQUESTAVATAR, callback, true);
    }

    public void CreateAvata(Action<ResponsePackage> callback, params object[] arg)
    {
        Send(Command.CREATEAVATAR, callback, true, arg);
    }

    public void SavePlayer(Action<ResponsePackage> callback, params object[] arg)
    {
        Send(Command.SAVEPLAYER, callback, true, arg);
    }

    public void BindEquipment()
    {
        Send(Command.BINDEQUIPMENT, null, false, SystemInfo.deviceUniqueIdentifier);
    }

    public void RepeatEquipment(Action<ResponsePackage> callback)
    {
        Send(Command.REPEATEQUIPMENT, callback, false, SystemInfo.deviceUniqueIdentifier);
    }

    public void OnWorldMap()
    {
        PlayerData pd = PlayerData.Instance;
        Send(Command.WORLDMAP, null, false, (string)pd.pids, pd.selfData.GetLv(), pd.GetNickName());
    }

    public void SvrStatus(Action<ResponsePackage> callback)
    {
        Send(Command.SVRSTATUS, callback, false);
    }

    public void SendReflog()
    {
        Send(Command.REFLOG, null, false, (string)PlayerData.Instance.pids);
    }
    #endregion

    #region 时间
    public void SynServerTime(Action callback)
    {
        GetTimeStamp(callback);
    }

    public void GetTimeStamp(Action callback)
    {
        Send(Command.TIMESTAMP, rp =>
        {
            GameTimer.SynTime(rp.GetResData<TimeStamp>().timestamp);
            callback();
        }, true);
    }
    #endregion

    #region 广播 道具日志 支付
    public void GetBroadcast(Action<ResponsePackage> callback)
    {
        Send(Command.BROADCAST, callback, false);
    }

    public void SendBorderCast(string content)
    {
        Send(Command.SENDBROADCAST, null, false, content);
    }

    public void PropsOut(string nickName, string propsId, string propsName, int count)
    {
        Send(Command.PROPSOUT, null, false, nickName, propsId, propsName, count);
    }

    public void PropsUse(string nickName, string propsId, string propsName, int count)
    {
        Send(Command.PROPSUSE, null, false, nickName, propsId, propsName, count);
    }

    public void IapVerify(string transactionId, string receipt)
    {
        Send(Command.IAPVERIFY, null, false, transactionId, receipt);
    }

    public void UseKey(Action<ResponsePackage> callback, string key)
    {
        Send(Command.USEKEY, callback, true, key);
    }

    public void FirstShopping(Action<ResponsePackage> callback)
    {
        Send(Command.FRLIST, callback, false, (string)PlayerData.Instance.pids);
    }
    #endregion

    #region 角色 关卡 副本
    public void UpLv(Action<ResponsePackage> callback)
    {
        Send(Command.UPLV, callback, true);
    }

    public void SendProperty(Action<ResponsePackage> callback)
    {
        PlayerData pd = PlayerData.Instance;
        RoleData rd = pd.selfData;
        MercenarInfo[] mers = rd.GetCurrentMercenar();
        MercenarInfo[] arenaMers = rd.GetArenaCurrentMercenar();
        Send(Command.SENDPROPERTY, callback, false, (string)pd.pids,
            rd.GetMaxHp(), rd.GetMaxMp(), rd.GetMaxAtk(), rd.GetMaxDef(),
            (int)(rd.GetMaxSpeed() * 10000), (int)(rd.GetMaxAccuracy() * 10000), (int)(rd.GetMaxDodge() * 10000),
            (int)(rd.GetMaxCritOdds() * 10000), (int)(rd.GetMaxCrit() * 10000), (int)(rd.GetMaxVertigo() * 10000),
            pd.GetSelfDataBattleNum(),
            pd.CalcMercenary(mers[0]), pd.CalcMercenary(mers[1]), pd.CalcMercenary2(mers[2]),
            pd.CalcMercenary(arenaMers[0]), pd.CalcMercenary(arenaMers[1]), pd.CalcMercenary2(arenaMers[2]));
    }

    public void GetPassRank(Action<ResponsePackage> callback, int level)
    {
        Send(Command.PASSRANK, callback, true, level);
    }

    public void UpPass(int level, string icon, int usetime)
    {
        Send(Command.UPPASS, null, false, level, icon, usetime);
    }

    public void EctypeConfig(Action<ResponsePackage> callback)
    {
        Send(Command.ECTYPE, callback, true);
    }

    public void SignConfig(Action<ResponsePackage> callback)
    {
        Send(Command.SIGNCONFIG, callback, true);
    }
    #endregion

    #region 排行 活动
    public void GetRank(Action<ResponsePackage> callback, int combatPowerVal)
    {
        Send(Command.GETRANK, callback, true, combatPowerVal);
    }

    public void GetBossRank(Action<ResponsePackage> callback)
    {
        PlayerData pd = PlayerData.Instance;
        Send(Command.BOSSRANK, callback, true, (string)pd.pids, pd.GetNickName());
    }

    public void GetPlayerRank(Action<ResponsePackage> callback, int lv)
    {
        Send(Command.PLAYERRANDK, callback, true, lv);
    }

    public void GetAllUseDiamond(Action<ResponsePackage> callback, long startTime, long endingTime)
    {
        Send(Command.AGGREGATECONSUMPTION, callback, true, startTime, endingTime);
    }
    #endregion

    #region 竞技场
    public void GetArenaPlayerRank(Action<ResponsePackage> callback)
    {
        Send(Command.ARENAPLAYERRANK, callback, true);
    }

    public void GetArenaPlayer(Action<ResponsePackage> callback)
    {
        Send(Command.ARENAPLAYER, callback, true, (string)PlayerData.Instance.pids);
    }

    public void GetArenaRank(Action<ResponsePackage> callback, int start, int end)
    {
        Send(Command.ARENARANK, callback, true, (string)PlayerData.Instance.pids, start, end);
    }

    public void ArenaLogs(Action<ResponsePackage> callback)
    {
        Send(Command.ARENALOGS, callback, true);
    }

    public void ArenaWiner(Action<ResponsePackage> callback, string vsPid, string score)
    {
        Send(Command.ARENASCORE, callback, true, vsPid, score);
    }

    //读取对手存档，放入 otherData[0]
    public void LoadPlayer(Action callback, string playerId)
    {
        Send(Command.LOADPLAYER, rp =>
        {
            PlayerData.Instance.CreateOtherPlayer(new List<PlayerPackage_R2> { rp.GetResData<PlayerPackage_R2>() });
            callback();
        }, true, playerId);
    }
    #endregion

    #region 世界Boss
    //回调：距离神兽出现的秒数，0 已出现，-99 已被击杀
    public void GetWorldBossTime(Action<float> callback)
    {
        Send(Command.REQBOSSINFO, rp =>
        {
            BossInfo boss = rp.GetResData<BossInfo>();
            if (boss.chp <= 0)
            {
                callback(-99);
            }
            else
            {
                callback(Math.Max(0, -GameTimer.ComputeUseTime(long.Parse(boss.startTime))));
            }
        }, false);
    }

    public void GetBossInfo(Action<ResponsePackage> callback, bool showLoading)
    {
        Send(Command.REQBOSSINFO, callback, showLoading);
    }

    public void GetBossReward(Action<ResponsePackage> callback)
    {
        Send(Command.BOSSREWARDLIST, callback, true);
    }

    public void InitAttackBoss(Action<ResponsePackage> callback, params object[] arg)
    {
        Send(Command.ATTACKBOSS, callback, true, arg);
    }

    public void AttackBoss(Action<ResponsePackage> callback, long attack)
    {
        PlayerData pd = PlayerData.Instance;
        Send(Command.ATTACKBOSS, callback, false, pd.boss.GetBossId(), (string)pd.pids, pd.GetNickName(), attack);
    }

    public void GetBossScore(Action<ResponsePackage> callback, bool showLoading)
    {
        PlayerData pd = PlayerData.Instance;
        Send(Command.BOSSSCORE, callback, showLoading, pd.boss.GetBossId(), (string)pd.pids, pd.GetNickName(), 0);
    }

    //随机其他玩家存档，放入 otherData
    public void GetRandomPlayer(Action callback, int count)
    {
        Send(Command.RANDOMPLAYER, rp =>
        {
            PlayerData.Instance.CreateOtherPlayer(rp.GetResData<LoadSaveDataPackage>().list);
            callback();
        }, true, count);
    }
    #endregion

    #region 存档
    private void Save(Dictionary<string, object> data)
    {
        Send(Command.SAVEPLAYER, null, false, data);
    }

    private void Save(string key, object value)
    {
        Save(new Dictionary<string, object> { { key, value } });
    }

    private static List<nItemData> Items(List<ItemInfo> list)
    {
        return list.ConvertAll(x => new nItemData(x));
    }

    private static Dictionary<string, List<ItemInfo>> BagLists()
    {
        ItemBag bag = PlayerData.Instance.GetBag();
        return new Dictionary<string, List<ItemInfo>>
        {
            { "gameMoneyItems", bag.gameMoneyList },
            { "mercanarItems", bag.mercanarList },
            { "mercanarChipItems", bag.mercanarChipList },
            { "exreciseChipItems", bag.exreciseChipList },
            { "exreciseItems", bag.exreciseList },
            { "equipItems", bag.equipList },
            { "equipChipItems", bag.equipChipList },
            { "equipAdvanceItems", bag.equipAdvanceList },
        };
    }

    public void SavePlayerData()
    {
        PlayerData pd = PlayerData.Instance;
        RoleData rd = pd.selfData;
        Save(WithBag(new Dictionary<string, object>
        {
            { "nickName", rd.GetNickName() },
            { "role", new nRoleDate(rd.GetRoleInfo()) },
            { "force", new nForceData(rd.GetForceInfo()) },
            { "fight", new nFightData(rd.GetFight()) },
            { "power", new nPowerInfo(pd.GetPowerInfo()) },
            { "merShop", new nMerShopInfo(pd.GetMerShop()) },
            { "mails", pd.GetMails() },
            { "vip", pd.GetVip() },
            { "vipExp", pd.GetVipExp() },
            { "autoFight", pd.AutoFight() },
            { "mopUp", pd.MopUp() },
            { "freeRelive", pd.GetFreeRelive() },
            { "killCount", pd.GetKillCount() },
            { "worldBossHurt", pd.GetWorldBossHurt() },
            { "DToMCount", pd.GetDToMCount() },
            { "shopRefreshCount", pd.GetRefreshShopcount() },
            { "arenaShopRefreshCount", pd.GetArenaRefreshShopcount() },
            { "hasMonthCard", pd.HasMonthCard() },
            { "monthCardCount", pd.GetMonthCardCount() },
            { "buyMonthCardTime", pd.GetBuyMonthCardTime() },
            { "firstPay", pd.FirstPays() },
            { "preLoginTime", (long)pd.preLoginTime },
            { "isTutoria", (bool)pd.isTutoria },
            { "startBossCdTime", (long)pd.startBossCdTime },
            { "teamBatCount", pd.GetTeamBatCount() },
        }));
    }

    //附上整个背包：奖励和购买加入的物品随这次存档保存
    private static Dictionary<string, object> WithBag(Dictionary<string, object> data)
    {
        foreach (KeyValuePair<string, List<ItemInfo>> kv in BagLists())
        {
            data[kv.Key] = Items(kv.Value);
        }
        return data;
    }

    public void SaveAllItem()
    {
        Save(WithBag(new Dictionary<string, object>()));
    }

    //保存物品所在的背包列表
    public void SaveItemByType(ItemInfo inf)
    {
        List<ItemInfo> list = PlayerData.Instance.GetBag().GetItemInList(inf.GetItemType());
        foreach (KeyValuePair<string, List<ItemInfo>> kv in BagLists())
        {
            if (kv.Value == list)
            {
                Save(kv.Key, Items(list));
            }
        }
    }

    public void SaveEquipAdvList()
    {
        Save("equipAdvanceItems", Items(PlayerData.Instance.GetBag().equipAdvanceList));
    }

    public void SaveEquipChips()
    {
        Save("equipChipItems", Items(PlayerData.Instance.GetBag().equipChipList));
    }

    public void SaveEquipMercanarChip()
    {
        Save("mercanarChipItems", Items(PlayerData.Instance.GetBag().mercanarChipList));
    }

    public void SaveExreciseChipList()
    {
        Save("exreciseChipItems", Items(PlayerData.Instance.GetBag().exreciseChipList));
    }

    public void SaveEquip()
    {
        PlayerData pd = PlayerData.Instance;
        Save(new Dictionary<string, object>
        {
            { "equipItems", Items(pd.GetBag().equipList) },
            { "currentEquips", pd.GetEquipsSaveData() },
            { "currentEquips2", pd.GetEquips2SaveData() },
            { "currentFashion", pd.GetCurrentFashionSaveData() },
            { "isFashion", pd.selfData.UseFashion() },
            { "isEquip2", pd.selfData.UseEquip2() },
        });
    }

    public void SaveMercanars()
    {
        RoleData rd = PlayerData.Instance.selfData;
        Save(new Dictionary<string, object>
        {
            { "nMercanarList", PlayerData.Instance.GetAllMercenarInfo().ConvertAll(x => new nMercenarData(x)) },
            { "currentMercanar", rd.GetCurrentMercenarSave() },
            { "arenaCurrentMercanar", rd.GetArenaCurrentMercenarSave() },
        });
    }

    public void SaveExecises()
    {
        Save(new Dictionary<string, object>
        {
            { "nExreciseList", PlayerData.Instance.selfData.GetAllExrecises().ConvertAll(x => new nExerciseData(x)) },
            { "exreciseItems", Items(PlayerData.Instance.GetBag().exreciseList) },
        });
    }

    public void SaveSkills()
    {
        Save("nSkillList", PlayerData.Instance.selfData.GetAllSkill().ConvertAll(x => new nSkilldata(x)));
    }

    public void SaveArenaUsedSkillList(List<int> list)
    {
        Save("arenaUsedSkillList", list);
    }

    public void SaveBattleUsedSkillList(List<int> list)
    {
        Save("battleUsedSkillList", list);
    }

    public void SaveLevels()
    {
        Save("nLevelList", PlayerData.Instance.GetAllLevelInfo().ConvertAll(x => new nLevelData(x)));
    }

    public void SaveRewardInfo()
    {
        Save("nLevelReward", PlayerData.Instance.GetLevelRewardInfos().ConvertAll(x => new nLevelRewardData(x)));
    }

    public void SaveAchievements()
    {
        Save("nAcheiveList", PlayerData.Instance.GetAllAchieve().ConvertAll(x => new nAchieveData(x)));
    }

    public void SaveTasks()
    {
        PlayerData pd = PlayerData.Instance;
        Save(new Dictionary<string, object>
        {
            { "nTaskList", pd.GetAllTask().ConvertAll(x => new nTaskData(x)) },
            { "taskLiveness", pd.GetTaskLiveness() },
            { "taskBox", pd.GetTaskBoxState() },
        });
    }

    public void SaveTreasure()
    {
        PlayerData pd = PlayerData.Instance;
        Save(new Dictionary<string, object>
        {
            { "nTreasureList", pd.GetTreasureList().ConvertAll(x => new nTreasureData(x)) },
            { "chestOdds", pd.GetChestOdds() },
        });
    }

    public void SaveSignReward()
    {
        Save("signInfo", new nSignRewardInfo(PlayerData.Instance.GetSignInfo()));
    }

    public void SaveShopItem()
    {
        PlayerData pd = PlayerData.Instance;
        Save(WithBag(new Dictionary<string, object>
        {
            { "shopItemList", Items(pd.GetShopItemList()) },
            { "shopRefreshCount", pd.GetRefreshShopcount() },
        }));
    }

    public void SaveArenaShopItem()
    {
        PlayerData pd = PlayerData.Instance;
        Save(new Dictionary<string, object>
        {
            { "arenaShopItemList", Items(pd.GetArenaShopItemList()) },
            { "arenaShopRefreshCount", pd.GetArenaRefreshShopcount() },
        });
    }

    public void SaveArenaCounts()
    {
        PlayerData pd = PlayerData.Instance;
        Save(new Dictionary<string, object>
        {
            { "arenaCounts", pd.GetArenaCounts() },
            { "arenaTimes", pd.GetArenaTimes() },
        });
    }

    public void SaveMonthCard()
    {
        PlayerData pd = PlayerData.Instance;
        Save(new Dictionary<string, object>
        {
            { "hasMonthCard", pd.HasMonthCard() },
            { "monthCardCount", pd.GetMonthCardCount() },
            { "buyMonthCardTime", pd.GetBuyMonthCardTime() },
            { "firstPay", pd.FirstPays() },
        });
    }

    public void SaveSevenCount()
    {
        PlayerData pd = PlayerData.Instance;
        Save(WithBag(new Dictionary<string, object>
        {
            { "SevenCount", pd.GetSevenCount() },
            { "SevenIsShow", pd.GetSevenIsShow() },
        }));
    }

    public void SaveBuyState()
    {
        Save(WithBag(new Dictionary<string, object> { { "BuyState", PlayerData.Instance.GetBuyState() } }));
    }

    public void SaveLuckData()
    {
        Save("luckDrawData", new nLuckDrawData(PlayerData.Instance.GetLuckDraw()));
    }

    public void SaveFruitLuck()
    {
        Save("luckCounts", PlayerData.Instance.GetFruitLuck());
    }

    public void SaveMerPuzzle()
    {
        Save("isMerPuzzle", PlayerData.Instance.GetMerPuzzle());
    }

    public void SaveDynParty()
    {
        Save("dInfo", new nDynPartyInfo(PlayerData.Instance.GetDynParty()));
    }

    public void SaveGuides(bool[] guides)
    {
        Save("GuideState", guides);
    }
    #endregion
}
