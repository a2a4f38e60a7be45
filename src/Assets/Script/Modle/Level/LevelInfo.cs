/*
 * Holds one stage's saved progress (state, best stars, rush and refresh counters, first-clear and
 * received flags) and reads static data from the level row for its id. Changing the first-clear or
 * received flag saves all levels through BatNet at once; star and counter changes are not saved
 * here. Rewards are built from the row's four drop slots: GetMaybeGameAward only lists them, while
 * GetGameAward rolls them, guarantees at least one drop, adds the drops to the bag and saves all
 * items.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class LevelInfo : BaseInfo
{
	
	/// <summary>
	/// isReceive and isFrist are ints used as flags.
	/// </summary>
	private ObscuredInt
		star,
		rushCount,
		refreshCount,
		isReceive,
		isFrist = 0;

	public LevelInfo(nLevelData nd)
	{
		gp = nd.id;
		eState = nd.eState;
		star = nd.star;
		isFrist = nd.isFrist;
		rushCount = nd.rushCount;
		refreshCount = nd.refreshCount;
		isReceive = nd.isReceive;
	}
	
	public LevelInfo(int id)
	{
		eState = 0;
		gp = id;
		
		// Only level 1 starts with eState 1; every other new level starts at 0.
		if(id == 1)
		{
			isFrist = 0;
			eState = 1;
		}
	}
	
	public int GetRushCount()
	{
		return (int)rushCount;
	}
	
	public void AddRushCount()
	{
		rushCount++;
	}
	
	public void ResetRushCount()
	{
		rushCount = 0;
	}
	public void ResetRefreshCount()
	{
		refreshCount = 0;
	}
	
	public int GetRemaingRushCount()
	{
		// Remaining rushes are RUSH_COUNT minus rushes used; if RUSH_COUNT were 5, two rushes
		// would leave 3.
		return (int)GameConfig.RUSH_COUNT - (int)rushCount;
	}
	
	public int GetRefreshCount()
	{
		return (int)refreshCount;
	}
	
	public void AddRefreshCount()
	{
		refreshCount++;
	}
	
	public void SetStar(int st)
	{
		// Keeps the best result, so a lower star count never replaces a higher one.
		if((int)star < st)
		{
			star = st;
		}
	}
	
	public void SetFrist(int st)
	{
		isFrist = st;
		Singleton<BatNet>.Instance.SaveLevels();
	}
	
	public int GetIsFrist()
	{
		return (int)isFrist;
	}
	
	public void SetIsReceive(int value)
	{
		isReceive = value;
		
		Singleton<BatNet>.Instance.SaveLevels();
	}
	
	public int GetIsReceive()
	{
		return isReceive;
	}
	
	public bool IsNormalLevel()
	{
		if (GetLevelType() == LevelType.NORMAL) 
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool IsHardLevel()
	{
		if (GetLevelType() == LevelType.HARD) 
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public LevelType GetLevelType()
	{
		return (LevelType)GetConfig().Type;
	}
	
	public int GetStar()
	{
		return (int)star;
	}
	
	public int NeedRoleLv()
	{
		return GetConfig().OpenLv;
	}
	
	private LevelConfig GetConfig()
	{
		return GameDB.GetLevelConfig((int)gp);
	}
	
	public int GetMapID()
	{
		return GetConfig().MapID;
	}
	
	
	
	public int GetLevelID()
	{
		return GetConfig().LevelID;
	}

	public string GetMapNote()
	{
		return GetConfig().MapNote;
	}

	public string GetLevelNote()
	{
		return GetConfig().LevelNote;
	}
	
	/// <summary>
	/// The story chain depends on whether the player's IsMan is true.
	/// </summary>
	public int GetStoryId()
	{
		if(Singleton<PlayerData>.Instance.selfData.IsMan())
		{
			return GetConfig().ManStoryId;
		}
		else
		{
			return GetConfig().GirlStoryId;
		}
	}

	public int GetGoldReward()
	{
		return GetConfig().GoldReward * Singleton<PlayerData>.Instance.GetMultReward();
	}

	/// <summary>
	/// Follows the plot chain from the story id through GetNext1 until it reaches 0, one name per
	/// line, then removes every "|".
	/// </summary>
	public string GetMapDesc()
	{
		string s = "";
		PlotInfo plot = new PlotInfo(GetStoryId());
		s += plot.GetName();
		s += "\n";
		
		
		while(plot.GetNext1() != 0)
		{
			plot = new PlotInfo(plot.GetNext1());
			s += plot.GetName();
			s += "\n";
		}
		
		while(s.IndexOf("|") != -1)
		{
			s = s.Replace("|" , "");
		}
		
		return s;
	}
	/// <summary>
	/// Types 2 and 3 give 3; types 1 and 4 and any unlisted type give -1.
	/// </summary>
	public int GetMaxCount()
	{
		int maxCount = -1;
		switch(GetConfig().Type)
		{
		case 1:
		{
			maxCount = -1;
			break;
		}
		case 2:
		{
			maxCount = 3;
			break;	
		}
		case 3:
		{
		
			maxCount = 3;
			break;	
		}
		case 4:
		{
			
			maxCount = -1;
			break;	
		}
		}
		return maxCount;
	}
	
	/// <summary>
	/// Energy by type: 1 → 6, 2 → 12, 3 → 5, and 4 or any unlisted type → 0.
	/// </summary>
	public int GetEnergy()
	{
		int energy = 0;
		switch(GetConfig().Type)
		{
		case 1:
		{
			energy = 6;
			break;
		}
		case 2:
		{
			energy = 12;
			break;	
		}
		case 3:
		{
			energy = 5;
			break;	
		}
		case 4:
		{
			energy = 0;
			break;	
		}
		}
		return energy;
	}
	
	/// <summary>
	/// Lists one count-0 entry per nonzero drop id, in slot order, without rolling and without
	/// touching the bag.
	/// </summary>
	public List<ItemInfo> GetMaybeGameAward()
	{
		List<ItemInfo> ret = new List<ItemInfo>();
		//添加装备
		if(GetConfig().EquDropID1 != 0)
		{
			ItemInfo item = new ItemInfo(GetConfig().EquDropID1);
			
			ret.Add(GetItemInfo(item));
		}
		
		if(GetConfig().EquDrop2ID != 0)
		{
			ItemInfo item = new ItemInfo(GetConfig().EquDrop2ID);
			
			ret.Add(GetItemInfo(item));
		}
		if(GetConfig().EquDropID3 != 0)
		{
			ItemInfo item = new ItemInfo(GetConfig().EquDropID3);
			
			ret.Add(GetItemInfo(item));
		}
		if(GetConfig().EquDropID4 != 0)
		{
			ItemInfo item = new ItemInfo(GetConfig().EquDropID4);
			
			ret.Add(GetItemInfo(item));
		}
		
		
		
		return ret;
	}
	
	public List<ItemInfo> GetGameAward()
	{
		List<ItemInfo> ret = new List<ItemInfo>();
		//添加装备
		if(RandomChoose(GetConfig().EquOdds1))
		{
			if(GetConfig().EquDropID1 != 0)
			{
				int count = 1;
				if(GetConfig().EquOdds1 > 1.0f)
				{
					count = (int)GetConfig().EquOdds1;
				}

				count *= Singleton<PlayerData>.Instance.GetMultReward();
				
				ItemInfo item = new ItemInfo(GetConfig().EquDropID1 , count, true, true);
				
				ret.Add(GetItemInfo(item));
			}
		}
		
		if(RandomChoose(GetConfig().EquOdds2))
		{
			if(GetConfig().EquDrop2ID != 0)
			{
				int count = 1;
				if(GetConfig().EquOdds2 > 1.0f)
				{
					count = (int)GetConfig().EquOdds2;
				}

				count *= Singleton<PlayerData>.Instance.GetMultReward();
				
				ItemInfo item = new ItemInfo(GetConfig().EquDrop2ID , count, true, true);
				
				ret.Add(GetItemInfo(item));
			}

		}
		if(RandomChoose(GetConfig().EquOdds3))
		{
			if(GetConfig().EquDropID3 != 0)
			{
				int count = 1;
				if(GetConfig().EquOdds3 > 1.0f)
				{
					count = (int)GetConfig().EquOdds3;
				}

				count *= Singleton<PlayerData>.Instance.GetMultReward();
				
				ItemInfo item = new ItemInfo(GetConfig().EquDropID3 , count, true, true);
				
				ret.Add(GetItemInfo(item));
			}
		}
		if(RandomChoose(GetConfig().EquOdds4))
		{
			if(GetConfig().EquDropID4 != 0)
			{
				int count = 1;
				if(GetConfig().EquOdds4 > 1.0f)
				{
					count = (int)GetConfig().EquOdds4;
				}

				count *= Singleton<PlayerData>.Instance.GetMultReward();
				
				ItemInfo item = new ItemInfo(GetConfig().EquDropID4 , count, true, true);
				
				ret.Add(GetItemInfo(item));
			}
		}

		// If nothing dropped, the slot with the highest odds among nonzero ids is given once,
		// times the multiplier. Ties keep the earlier slot, and if no slot qualifies, index stays
		// 0.
		if(ret.Count < 1)
		{
			List<float> oddsList = new List<float>(){
				GetConfig().EquOdds1 , GetConfig().EquOdds2 , GetConfig().EquOdds3 , GetConfig().EquOdds4
			};
			List<int> itemList = new List<int>(){
				GetConfig().EquDropID1 , GetConfig().EquDrop2ID , GetConfig().EquDropID3 , GetConfig().EquDropID4
			};
			int index = 0;
			float maxOdds = 0;
			for(int i = 0; i < oddsList.Count; ++i)
			{
				if(oddsList[i] > maxOdds && itemList[i] != 0)
				{
					maxOdds = oddsList[i];
					index = i;
				}
			}
			int count = 1;
			
			count *= Singleton<PlayerData>.Instance.GetMultReward();
			
			ItemInfo item = new ItemInfo(itemList[index] , count, true, true);
			
			ret.Add(GetItemInfo(item));
		}
		
		List<ItemInfo> result = new List<ItemInfo>();
		
		// Callers get the entries returned by bag AddItem, and all items are saved once after the
		// loop.
		for(int i = 0; i < ret.Count; ++i)
		{
				result.Add(Singleton<PlayerData>.Instance.GetBag().AddItem(ret[i], false, false));
		}
		Singleton<BatNet>.Instance.SaveAllItem();
		return result;
	}

	private ItemInfo GetItemInfo(ItemInfo info)
	{
		ItemInfo ret = info;
		// For equipment and equipment chips, when IsMan is false the id is shifted by 78, keeping
		// the same count and new flag.
		if(info.GetItemType() == ItemType.EQUIP || info.GetItemType() == ItemType.EQUIP_CHIP)
		{
			if(!Singleton<PlayerData>.Instance.selfData.IsMan())
			{
				ret = new ItemInfo(info.GetId() + 78, info.GetNum(), info.IsNewItem(), true);
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Passes when a uniform draw in [0, 1] is at most odds, so 0.3 passes about 30% of the time
	/// and any value of 1 or more always passes.
	/// </summary>
	private bool RandomChoose(float odds)
	{
		if(Random.Range(0.0f, 1.0f) <= odds)
		{
			 return true;
		}
		return false;
	}
	
	/// <summary>
	/// The whole part of odds is counted for certain, and the remainder is a chance of one more:
	/// 2.3 gives 2, plus 1 with probability 0.3.
	/// </summary>
	private int GetCount(float odds)
	{
		int ret = 0;
		while(odds > 1)
		{
			odds -= 1;
			ret += 1;
		}
		if(Random.value < odds)
		{
			ret += 1;
		}
		
		return ret;
	}
}
