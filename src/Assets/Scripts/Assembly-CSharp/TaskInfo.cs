/*
 * Tracks one daily task: its id (gp) and state live in BaseInfo, next to a per-day progress
 * counter, and conditions and rewards come from the TaskConfig for the id. Reset sets eState to 1,
 * a passing check sets 4, and GetReward sets 5. AddCondition feeds progress, and CheckNeedOpen
 * chooses a check by the config's TypeName; each check can move the state to 4. GetReward then
 * pays out. Reset returns the task to state 1 with zero progress.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TaskInfo : BaseInfo
{
    private int dayCount;
    /// <summary>
    /// Labels are indexed by TypeName - 1, so GetTaskType relies on TypeName being 1..19.
    /// </summary>
    private string[] TaskTypes = new string[] {"关卡", "体力", "战魂", "封印", "秘籍", "技能", "装备", "佣兵", "点金手", "竞技场", "扫荡卷",
		"宝箱", "活动副本", "月卡", "等级", "每日普通副本", "每日精英副本", "佣兵数量", "佣兵进阶"};

    public TaskInfo(int id)
    {
        gp = id;
        eState = 1;
        dayCount = 0;
    }

    public TaskInfo(nTaskData td)
    {
        gp = td.id;
        eState = td.eState;
        dayCount = td.dayCount;
    }

    public int GetActive()
    {
        return GetConfig().Active;
    }

    public void Reset()
    {
        eState = 1;
        dayCount = 0;
    }

    public int GetDayCount()
    {
        return dayCount;
    }

    /// <summary>
    /// Progress counts only when ty matches this task's TypeName, so one call can be sent to every
    /// task.
    /// </summary>
    public void AddCondition(int ty, int ct)
    {
        if (GetTypeName() == ty)
            dayCount += ct;
    }

    /// <summary>
    /// Types 3..10, 12, 13, 16 and 17 are completed by reaching a day count, matching the
    /// CheckCountTask cases in CheckNeedOpen.
    /// </summary>
    public bool IsCountTask()
    {
        if (GetTypeName() >= 3 && GetTypeName() <= 10)
            return true;
        if (GetTypeName() == 12 || GetTypeName() == 13 || GetTypeName() == 16 || GetTypeName() == 17)
            return true;
        return false;
    }

    /// <summary>
    /// Each branch may set eState to 4 and returns true when the task is ready. Type 11 is ready
    /// whenever it has not been collected, and type 14 only while the player has a month card.
    /// Unlisted types return false.
    /// </summary>
    public bool CheckNeedOpen()
    {
        switch (GetTypeName())
        {
            case 1:
                return CheckOpenLevel();
            case 2:
                return CheckGetPower();
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 12:
            case 13:
            case 16:
            case 17: return CheckCountTask();
            case 18: return CheckMercenary();
            case 19: return CheckMercenaryStarLv();
            case 11:
                if (eState != 5)
                {
                    eState = 4;
                    return true;
                }
                break;
            case 14:
                if (Singleton<PlayerData>.Instance.HasMonthCard())
                {
                    if (eState != 5)
                    {
                        eState = 4;
                        return true;
                    }
                }
                break;

            case 15: return CheckRoleLv();
        }
        return false;
    }

    private bool CheckRoleLv()
    {
        if (AllowOpen())
        {
            if (Singleton<PlayerData>.Instance.selfData.GetLv() >= GetCondition())
            {
                eState = 4;
                return true;
            }
        }
        return false;
    }

    private bool CheckMercenaryStarLv()
    {
        if (AllowOpen())
        {
            if (Singleton<PlayerData>.Instance.GetMercenaryById(GetCondition()).GetStarLv() >= GetCount())
            {
                eState = 4;
                return true;
            }
        }
        return false;
    }
    private bool CheckMercenary()
    {
        if (AllowOpen())
        {
            if (Singleton<PlayerData>.Instance.HasMercenarCount() >= GetCount())
            {
                eState = 4;
                return true;
            }
        }
        return false;
    }

    private bool CheckCountTask()
    {
        if (AllowOpen())
        {
            if (dayCount >= GetCount())
            {
                eState = 4;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Time-window task: Condition and Count are the start and end hour. Hour 0 is read as 24, so
    /// e.g. Condition 12 and Count 14 accept hours 12 and 13 only. Outside the window a ready task
    /// falls back to state 1.
    /// </summary>
    private bool CheckGetPower()
    {
        if (eState == 1 || eState == 4)
        {
            int h = GameTimer.GetServerDataTime().Hour;
            if (h == 0) h = 24;
            if (h >= GetCondition() && h < GetCount())
            {
                eState = 4;
                return true;
            }
            else
            {
                eState = 1;
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same window test as CheckGetPower but only reads the state, for a task already at
    /// 4.
    /// </summary>
    public bool CheckGetPowerTask()
    {
        if (eState == 4)
        {

            int h = GameTimer.GetServerDataTime().Hour;
            if (h == 0) h = 24;
            if (h >= GetCondition() && h < GetCount())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// A level task is done once the level whose id is Condition has at least one star. Missing
    /// level info counts as not done.
    /// </summary>
    private bool CheckOpenLevel()
    {
        if (AllowOpen())
        {
            LevelInfo li = Singleton<PlayerData>.Instance.GetlevelById(GetCondition());
            if (li != null)
            {
                if (li.GetStar() > 0)
                {
                    eState = 4;
                    return true;
                }
            }
        }
        return false;
    }

    private TaskConfig GetConfig()
    {
        return GameDB.GetTaskConfig(gp);
    }

    public int GetTypeName()
    {
        return GetConfig().TypeName;
    }

    public string GetTaskType()
    {
        return Singleton<TextTool>.Instance.LanguageForNGUI(TaskTypes[GetTypeName() - 1]);
    }

    /// <summary>
    /// Checks start only in state 1, and only once the role level reaches OpenID.
    /// </summary>
    public bool AllowOpen()
    {
        if (eState == 1 && Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetLv(false) >= GetOpenID())
            return true;
        return false;
    }

    public int GetType()
    {
        return GetConfig().Type;
    }

    /// <summary>
    /// Role-level tasks build their text from the title for the Condition level instead of the
    /// configured description.
    /// </summary>
    public string GetDescribe()
    {
        if (GetTypeName() == 15)
        {
            return Singleton<TextTool>.Instance.LanguageForNGUI("达到") + GameDB.GetRoleTitle(GetCondition());
        }
        return Singleton<TextTool>.Instance.LanguageForNGUI(GetConfig().Describe);
    }

    public int GetCondition()
    {
        return GetConfig().Condition;
    }

    public int GetCount()
    {
        return GetConfig().Count;
    }

    public int GetOpenID()
    {
        return GetConfig().OpenID;
    }


    public int GetGoldReward()
    {
        return GetConfig().GoldReward;
    }

    public int GetDiamondReward()
    {
        return (int)GameConfig.GetDaimond(GetConfig().DiamondReward);
    }

    public int GetItemID()
    {
        return GetConfig().ItemID;
    }

    /// <summary>
    /// Type 11 gives the mop-up ticket count PlayerData currently allows. Type 14 converts
    /// ItemCount through GetDaimond. Other types use ItemCount as configured.
    /// </summary>
    public int GetItemCount()
    {
        if (GetTypeName() == 11)
        {
            return Singleton<PlayerData>.Instance.AllowRevMopupTickets();
        }
        else if (GetTypeName() == 14)
        {
            return (int)GameConfig.GetDaimond(GetConfig().ItemCount);
        }
        return GetConfig().ItemCount;
    }

    /// <summary>
    /// Pays gold and diamonds, an item if ItemID is nonzero, and liveness points, then marks the
    /// task collected (5). For type 14 the diamond amount is also added as VIP experience.
    /// </summary>
    public void GetReward()
    {
        Singleton<PlayerData>.Instance.AddGold(GetGoldReward());
        Singleton<PlayerData>.Instance.AddDaimond(GetDiamondReward());
        if (GetTypeName() == 14)
        {
            Singleton<PlayerData>.Instance.AddVipExp(GetDiamondReward());
        }


        if (GetItemID() != 0)
        {
            Singleton<PlayerData>.Instance.GetBag().AddItem(new ItemInfo(GetItemID(), GetItemCount(), true, true), false, false);
        }

        Singleton<PlayerData>.Instance.AddTaskLiveness(GetConfig().Active);

        eState = 5;
    }
}
