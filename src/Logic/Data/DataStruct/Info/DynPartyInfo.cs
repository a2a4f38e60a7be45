/*
 * Keeps one player's event state: a pool of purple-grade reward items with a claimed flag, six
 * upgrade-reward flags, and start and end times for the double-experience, double-drop and
 * mercenary-trial windows. Both constructors build the item pool from weight configs, and the
 * second one also restores the flags from saved data. Claiming a reward sets its flag and
 * immediately asks BatNet to save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DynPartyInfo
{
	private List<ItemInfo> purpleItems;
	
	private bool isGetPurpleReward;
	
	private bool[] upgradeReward;
	
	private long doubleExpEndTime;
	
	private long doubleExpStartTime;
	
	private long doubleDropEndTime;

	private long doubleDropStartTime;
	
	private long merTryEndTime;

	private long merTryStartTime;

	private long teamEndTime;

	public DynPartyInfo()
	{
		InitPurple();
		// Six flags, so SetUpgradeReward accepts indices 0 to 5.
		upgradeReward = new bool[6];
	}

	public DynPartyInfo(nDynPartyInfo dn)
	{
		InitPurple();
		// With no saved data, every flag starts false.
		if (dn == null)
		{
			upgradeReward = new bool[6];
			isGetPurpleReward = false;
		}
		else
		{
			upgradeReward = dn.upgradeReward;
			isGetPurpleReward = dn.isGetPurpleReward;
		}
	}
	
	public void SetDoubleExpTime(long start,long end){
		doubleExpStartTime=start;
		doubleExpEndTime=end;
	}

	public long DoubleExpEndTime(){
		
		return doubleExpEndTime;
	}
	
	public long DoubleExpStartTime(){
		
		return doubleExpStartTime;
	}

	public void SetDoubleDropTime(long start,long end){
		doubleDropStartTime=start;
		doubleDropEndTime=end;
	}
	
	public long DoubleDropEndTime(){

		return doubleDropEndTime;
	}
	
	public long DoubleDropStartTime(){
		
		return doubleDropStartTime;
	}

	public void SetMerTryTime(long start,long end){
		merTryStartTime=start;
		merTryEndTime=end;
	}

	public long MerTryEndTime(){

		return merTryEndTime;
	}

	public long MerTryStartTime(){

		return merTryStartTime;
	}

	public int GetDoubleExpTime()
	{
		// Seconds remaining, floored at 0; unlike GetMerTryTime, the start time is not checked.
		int time = (int)(doubleExpEndTime - GameTimer.getTime());
		if (time < 0)
		{
			time = 0;
		}
		return time;
	}
	
	public int GetMerTryTime(){
		// Before the window starts this reports 0 rather than the full length; afterwards it
		// returns end minus now, for example 120 when 120 seconds are left.
		if(merTryStartTime > GameTimer.getTime()){
			return 0;
		}else{

			int time = (int)(merTryEndTime - GameTimer.getTime());
			if (time < 0)
			{
				time = 0;
			}
			return time;
		}

	}
    public bool[] GetUpgradeReward()
	{
		return  upgradeReward;
	}

	public void SetUpgradeReward(int index)
	{
		upgradeReward[index] = true;
        Singleton<BatNet>.Instance.SaveDynParty();
	}

    public bool IsGetPurpleReward()
	{
        return isGetPurpleReward;
	}

	public ItemInfo GetPurpleItem()
	{
        // The integer Random.Range excludes its upper bound, so the index stays in range provided
        // the pool is non-empty. The claimed flag is set and saved before the item is returned.
        int index = UnityEngine.Random.Range(0, purpleItems.Count);
        isGetPurpleReward = true;
        Singleton<BatNet>.Instance.SaveDynParty();
		return  purpleItems[index];
	}

	//初始化紫色以上物品  用于奖励
	private void InitPurple(){


		List<WeightConfig> infos = GameDB.GetWeightConfigs();
			
		List<ItemInfo> items = new List<ItemInfo>();
		int sex = 1;
		// Reads the player's role, so selfData must exist before this object is built. A sex of 1
		// or 2 must match the config field, where 0 means either role.
		if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId() == (int)GameConfig.WOMAN_PLAYER)
		{
			sex = 2;
		}
		for (int i=0;i<infos.Count;i++){
			if(infos[i].man==0||infos[i].man==sex)
			{
				items.Add(new ItemInfo(infos[i]._id,1,1,infos[i].Rare));
			}
		}
	
		purpleItems=new List<ItemInfo>();
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].GetItemType() == ItemType.EQUIP)
			{
				EquConfig config = items[i].GetEquipConfig();
				// Keeps only equipment whose rarity lies from PURPLE to TURQUOISE inclusive; other
				// item types are dropped.
				if (config.Rare >=(int)Common_quality.PURPLE && config.Rare <= (int)Common_quality.TURQUOISE)
				{
					purpleItems.Add(items[i]);
					
				}
			}
		}
		
	}
}
