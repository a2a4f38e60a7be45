/*
 * Tracks one achievement by id and state code, reading its type, threshold and rewards from the
 * achievement config on each access. CheckNeedOpen picks a condition check by config type. Each
 * check compares player data against the config Count, and only when the state is 0 (CLOSE) does
 * it move it to 8 (WAITOPEN) and return true. SetAllowget later sets 4 (ALLOWGET), and
 * GetAchieveReward sets 5 (ISGET), grants gold and diamonds, and saves.
 */
using UnityEngine;


public class AchieveInfo : BaseInfo
{
	/// <summary>
	/// st is stored as a raw state code using BaseInfo's constants.
	/// </summary>
	public AchieveInfo(int _id,int st){
        gp = _id;
        eState = st;
	}

	public AchieveInfo(nAchieveData da){
		gp = da.id;
		eState = da.eState;
	}
	
    /// <summary>
    /// 是否达成 杀戮成就
    /// </summary>
    /// <returns></returns>
    bool CheckKill()
    {
        // Returns true only on the call that makes the transition; an achievement already past
        // CLOSE returns false even if the condition holds.
        if ( Singleton<PlayerData>.Instance.GetKillCount() >= GetCount())
        {
            if (GetState() == 0)
            {
                eState = 8;
                return true;
            }
        }
        return false;
    }

    bool CheckStage()
    {
        // Here Count is a level id, and the stage counts as cleared once it has at least one star.
        LevelInfo li = Singleton<PlayerData>.Instance.GetlevelById( GetCount());
        if (li != null)
        {
            if (li.GetStar() > 0)
            {
                if (GetState() == 0)
                {
                    eState = 8;
                    return true;
                }
            }
        }
        return false;
    }

    bool CheckMoney()
    {
        if (Singleton<PlayerData>.Instance.GetGold() >= GetCount())
        {
            if (GetState() == 0)
            {
                eState = 8;
                return true;
            }
        }
        return false;
    }

    bool CheckExrecise()
    {
        // Count is an item id here, and its parameter plus a role offset selects the player's
        // exercise entry. For the female role the offset is 14, so parameter 3 checks entry 17;
        // any state other than 0 counts.
        ItemInfo item = Singleton<PlayerData>.Instance.GetBag().GetExreciseById(GetCount());
        int sex = 0;
        if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId() == (int)GameConfig.WOMAN_PLAYER)
        {
            sex = 14;
        }
        if (item != null)
        {
            if (Singleton<PlayerData>.Instance.selfData.GetExrecisesById(item.GetParam()+sex).GetState() != 0)
            {
                if (GetState() == 0)
                {
                    eState = 8;
                    return true;
                }
            }
        }
        return false;
    }

    bool CheckSkill()
    {
        // Count is a skill id; the skill must exist and have a non-zero state.
        if (Singleton<PlayerData>.Instance.selfData.GetSkill(GetCount())!=null)
        {
            if (Singleton<PlayerData>.Instance.selfData.GetSkill(GetCount()).GetState() != 0)
            {
                if (GetState() == 0)
                {
                    eState = 8;
                    return true;
                }
            }
        }
        return false;
    }

    bool CheckFighter()
    {
        if (Singleton<PlayerData>.Instance.selfData.GetFight().GetLv() >= GetCount())
        {
            if (GetState() == 0)
            {
                eState = 8;
                return true;
            }
        }
        return false;
    }

    bool CheckInforce()
    {
        if (Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetLv() >= GetCount())
        {
            if (GetState() == 0)
            {
                eState = 8;
                return true;
            }
        }
        return false;
    }

    bool CheckEquip()
    {
        // Count is a suit id, checked against the bag.
        if (Singleton<PlayerData>.Instance.GetBag().HasSuit(GetCount()))
        {
            if (GetState() == 0)
            {
                eState = 8;
                return true;
            }
        }
        return false;
    }

    bool CheckMercenary()
    {
        ItemInfo item = Singleton<PlayerData>.Instance.GetBag().GetMercenaryById(GetCount());
        if (item != null)
        {
            // A mercenary in state 0 (CLOSE) or 6 (TRY) does not count, so a trial mercenary
            // cannot complete this achievement.
            if (Singleton<PlayerData>.Instance.GetMercenaryById(item.GetParam()) != null)
            {
                if (Singleton<PlayerData>.Instance.GetMercenaryById(item.GetParam()).GetState() != 0
                && Singleton<PlayerData>.Instance.GetMercenaryById(item.GetParam()).GetState() != 6
                )
                {
                    if (GetState() == 0)
                    {
                        eState = 8;
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public void SetAllowget()
    {
        eState = 4;
    }

    /// <summary>
    /// 检查是否达成  开启条件
    /// </summary>
    /// <returns></returns>
	public bool CheckNeedOpen()
	{
        bool bOpen = false;
        // Calls this class's int GetType, which hides object.GetType. A type outside 1 to 9 leaves
        // the result false and the state unchanged.
        switch(GetType())
        {
            case 1://击杀成就
                bOpen =CheckKill();
                break;
            case 2://通关关卡成就
                bOpen = CheckStage();
                break;
            case 3://拥有金币成就
                bOpen = CheckMoney();
                break;
            case 4://玩家拥有武器注魔成就
                bOpen = CheckExrecise();
                break;
            case 5://获得技能成就
                bOpen = CheckSkill();
                break;
            case 6://战力之王达到指定数值成就
                bOpen = CheckFighter();
                break;
            case 7://角色战力达到指定数值成就
                bOpen = CheckInforce();
                break;
            case 8://拥有组合装备成就
                bOpen = CheckEquip();
                break;
            case 9://拥有组合雇佣兵成就
                bOpen = CheckMercenary();
                break;
        }
        return bOpen;
	}
	
	public void GetAchieveReward(){
		// The state becomes ISGET before the rewards are added and before the save call runs.
		eState = 5;
      
       
        // Both rewards go into the bag as items keyed by the gold and diamond item ids.
        Singleton<PlayerData>.Instance.GetBag().AddItem( new ItemInfo((int)GameConfig.GOLD_ITEMID,GetGoldReward(),true,true),true,false);
        //获得成就奖励
        Singleton<PlayerData>.Instance.GetBag().AddItem( new ItemInfo((int)GameConfig.DAIMOND_ITEMID,GetDiamondReward(),true,true),true,false);

        Singleton<BatNet>.Instance.SaveAchievements();
	}

	private AchieveConfig GetConfig(){
		// The config is fetched again on every getter call; nothing is cached here.
		return GameDB.GetAchieveConfig(gp);
	}

	public int GetType(){
		return GetConfig().Type;
	}

	public string GetTypeName(){
		return Singleton<TextTool>.Instance.LanguageForNGUI( GetConfig().TypeName);
	}

	public string GetDescribe(){
		return Singleton<TextTool>.Instance.LanguageForNGUI( GetConfig().Describe);
	}

	public int GetCount(){
		return GetConfig().Count;
	}

	public int GetGoldReward(){
		return GetConfig().GoldReward;
	}

	public int GetDiamondReward(){
        // The configured diamond value is passed through GameConfig.GetDaimond before use.
        return (int)GameConfig.GetDaimond(GetConfig().DiamondReward);
	}

    //成就点数
    public int Points()
    {
        return GetConfig().Points;
    }

    public void save()
    {
    }
}
