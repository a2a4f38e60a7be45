/*
 * Runs the gold and diamond lucky draws for one role. Both constructors call InitTempWeightConfig,
 * which builds four weighted pools, their totals and a pool of rare items from GameDB configs.
 * Every draw rolls a random number against a pool's running totals, builds the item and adds it to
 * the player's bag. Free draws depend on two counters that UpdateTime or TimeReset raise until
 * they reach GameConfig thresholds, and that the free draws set back to zero. The free gold draw
 * also spends luckDrawCount, which ResetLuckDrawCount refills.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LuckDrawInfo
{
    /// <summary>
    /// Free gold draws left; FreeGoldDraw takes one, and AllowFreeGoldDraw needs it above zero.
    /// </summary>
    int luckDrawCount;
    /// <summary>
    /// Counters raised by UpdateTime and TimeReset and compared against FREE_GOLD_TIME and
    /// FREE_DAIMOND_TIME; zero means a free draw was just taken.
    /// </summary>
    int freeGoldDrawTime;
    int freeDaimondDrawTime;
    /// <summary>
    /// Times from GameTimer.getTime of the last free draw that restarted a counter, returned by the
    /// start-time getters.
    /// </summary>
    long goldStartTime;
    long daimondStartTime;
	
    /// <summary>
    /// Pools for gold single draws, diamond single draws, the gold tenth slot and the diamond tenth
    /// slot, in that order; each keeps, in GameDB order, the configs whose matching weight column
    /// is nonzero.
    /// </summary>
    List<WeightConfig>	goldWeigthConfig;
    List<WeightConfig>  daimondWeigthConfig;
    List<WeightConfig>	blueGoldWeigth;
    List<WeightConfig>  mercaneraWeigth;
    /// <summary>
    /// Sum of each pool's weights, used as the exclusive upper bound of its random roll.
    /// </summary>
    int totalGoldWeigth;
    int totalDaimondWeight;
    int totalTenGoldWeight;
    int totalTenDaimondWeight;

    bool goldFirst;
    /// <summary>
    /// Diamond-pool items of equip, exercise or mercenary type with rarity 6 to 9 inclusive, used
    /// by DrawOnePurple.
    /// </summary>
    List<ItemInfo> purpleItems;
    bool daimondFirst;
    /// <summary>
    /// Configs from GameDB; InitTempWeightConfig writes the running totals onto these objects, so
    /// one config can serve several pools.
    /// </summary>
    List<WeightConfig> baseList;

    /// <summary>
    /// Fresh state: the full free gold count, both counters at zero so neither free draw is ready
    /// until the counters reach their thresholds, and both first-ten-draw flags false.
    /// </summary>
    public LuckDrawInfo(int rid)
    {
        luckDrawCount = (int)GameConfig.LUCK_DRAW_COUNT;
        freeGoldDrawTime = 0;
        freeDaimondDrawTime = 0;
        goldStartTime = 0;
        daimondStartTime = 0;
        InitTempWeightConfig(rid);
        goldFirst = false;
        daimondFirst = false;
    }

    /// <summary>
    /// Restores saved state; the saved free-draw values are start times, which
    /// GameTimer.ComputeUseTime turns into elapsed counters.
    /// </summary>
    public LuckDrawInfo(nLuckDrawData data, int rid)
    {
        goldFirst = data.firstGold;
        daimondFirst = data.firstDaimond;
        goldStartTime = data.freeGoldDrawTime;
        daimondStartTime = data.freeDaimondDrawTime;
        this.luckDrawCount = data.luckDrawCount;
        long t = GameTimer.ComputeUseTime(data.freeGoldDrawTime);
        // A negative elapsed value is clamped to zero before the cast to int.
        if (t < 0)
        {
            t = 0;
        }
        freeGoldDrawTime = (int)t;
        t = GameTimer.ComputeUseTime(data.freeDaimondDrawTime);
        if (t < 0)
        {
            t = 0;
        }
        freeDaimondDrawTime = (int)t;
        InitTempWeightConfig(rid);
    }

    public bool GoldFirst
    {
        get
        {
            return goldFirst;
        }
        set
        {
            goldFirst = value;
        }
    }

    public bool DaimondFirst
    {
        get
        {
            return daimondFirst;
        }
        set
        {
            daimondFirst = value;
        }
    }

    public void ResetLuckDrawCount()
    {
        luckDrawCount = (int)GameConfig.LUCK_DRAW_COUNT;
    }

    /// <summary>
    /// Rebuilds every pool and total from scratch, so calling it again does not double the totals.
    /// </summary>
    void InitTempWeightConfig(int rid)
    {
        baseList = GameDB.GetWeightConfigs();
        purpleItems = new List<ItemInfo>();
        goldWeigthConfig = new List<WeightConfig>();
        daimondWeigthConfig = new List<WeightConfig>();
        blueGoldWeigth = new List<WeightConfig>();
        mercaneraWeigth = new List<WeightConfig>();
        totalGoldWeigth = 0;
        totalDaimondWeight = 0;
        totalTenGoldWeight = 0;
        totalTenDaimondWeight = 0;
        // Configs with man 0 apply to every role; the others apply only to the role whose json id
        // matches.
        int roleLbId = Singleton<PlayerData>.Instance.GetRoleIdForJson(rid);
        for (int i = 0; i < baseList.Count; i++)
        {
            if ((baseList[i].man == 0) || (baseList[i].man == roleLbId))
            {

                // Each nonzero weight column adds to its pool's total and stores the new total on
                // the config: CompId1 weights of 10, 0 and 30 give gold entries with
                // tempGoldWeight 10 and 40 and a total of 40.
                if (baseList[i].CompId1 != 0)
                {
                    totalGoldWeigth += baseList[i].CompId1;
                    baseList[i].tempGoldWeight = totalGoldWeigth;
                    goldWeigthConfig.Add(baseList[i]);
                }
                if (baseList[i].Ten1 != 0)
                {
                    totalTenGoldWeight += baseList[i].Ten1;
                    baseList[i].tempGoldTenWeight = totalTenGoldWeight;
                    blueGoldWeigth.Add(baseList[i]);
                }
                if (baseList[i].CompId2 != 0)
                {
                    totalDaimondWeight += baseList[i].CompId2;
                    baseList[i].tempDaimondWeigth = totalDaimondWeight;
                    daimondWeigthConfig.Add(baseList[i]);
                }
                if (baseList[i].Ten2 != 0)
                {
                    totalTenDaimondWeight += baseList[i].Ten2;
                    baseList[i].tempDaimondTenWeight = totalTenDaimondWeight;
                    mercaneraWeigth.Add(baseList[i]);
                }
            }
        }

        // This must come after the loop, because GetDaimondLuckDrawItems reads the diamond pools
        // just filled.
        List<ItemInfo> itms = GetDaimondLuckDrawItems();
        for (int i = 0; i < itms.Count; i++)
        {
            if (itms[i].GetItemType() == ItemType.EQUIP || itms[i].GetItemType() == ItemType.EXERCISE || itms[i].GetItemType() == ItemType.MERCENARY)
            {
                if (itms[i].GetRare() >= 6 && itms[i].GetRare() <= 9)
                {
                    purpleItems.Add(itms[i]);
                }
            }
        }
    }

    //获得金币抽奖可以抽到的物品
    public List<ItemInfo> GetGoldLuckDrawItems()
    {
        return GetLuckDrawItems(goldWeigthConfig, blueGoldWeigth);
    }

    //获得宝石抽奖可以抽到的物品
    public List<ItemInfo> GetDaimondLuckDrawItems()
    {
        return GetLuckDrawItems(daimondWeigthConfig, mercaneraWeigth);
    }

    /// <summary>
    /// Builds a display list of what the two pools can give. Ids are merged without duplicates in
    /// first-seen order, then grouped as equip, mercenary, exercise and ITEMS-table entries, each
    /// group sorted by descending rarity; an id matching none of the four tests is left out.
    /// </summary>
    public List<ItemInfo> GetLuckDrawItems(List<WeightConfig> weightList, List<WeightConfig> weightList2)
    {
        List<ItemInfo> info = new List<ItemInfo>();

        List<int> vals = new List<int>();
        for (int i = 0; i < weightList.Count; i++)
        {
            if (vals.IndexOf(weightList[i]._id) == -1)
            {
                vals.Add(weightList[i]._id);
            }
        }
        for (int i = 0; i < weightList2.Count; i++)
        {
            if (vals.IndexOf(weightList2[i]._id) == -1)
            {
                vals.Add(weightList2[i]._id);
            }
        }
        ItemInfo item;

        List<ItemInfo> tmpList = new List<ItemInfo>();
        for (int i = 0; i < vals.Count; i++)
        {
            // Each pass builds its own ItemInfo per id, so the groups never share instances.
            item = new ItemInfo(vals[i], 0, false, true);
            if (item.GetItemType() == ItemType.EQUIP)
            {
                tmpList.Add(item);
            }
        }

        // List.Sort is not stable, so items of equal rarity may lose config order.
        tmpList.Sort((ItemInfo x, ItemInfo y) => { return y.GetRare().CompareTo(x.GetRare()); });


        List<ItemInfo> merList = new List<ItemInfo>();
        for (int i = 0; i < vals.Count; i++)
        {
            item = new ItemInfo(vals[i], 0, false, true);
            if (item.GetItemType() == ItemType.MERCENARY)
            {
                merList.Add(item);
            }
        }

        merList.Sort((ItemInfo x, ItemInfo y) => { return y.GetRare().CompareTo(x.GetRare()); });


        List<ItemInfo> exeList = new List<ItemInfo>();
        for (int i = 0; i < vals.Count; i++)
        {
            item = new ItemInfo(vals[i], 0, false, true);
            if (item.GetItemType() == ItemType.EXERCISE)
            {
                exeList.Add(item);
            }
        }

        exeList.Sort((ItemInfo x, ItemInfo y) => { return y.GetRare().CompareTo(x.GetRare()); });

        List<ItemInfo> itmList = new List<ItemInfo>();
        for (int i = 0; i < vals.Count; i++)
        {
            item = new ItemInfo(vals[i], 0, false, true);
            if (item.GetTableIndex() == ItemTabelIndex.ITEMS)
            {
                itmList.Add(item);
            }
        }


        itmList.Sort((ItemInfo x, ItemInfo y) => { return y.GetRare().CompareTo(x.GetRare()); });


        for (int i = 0; i < tmpList.Count; i++)
        {
            info.Add(tmpList[i]);
        }

        for (int i = 0; i < merList.Count; i++)
        {
            info.Add(merList[i]);
        }

        for (int i = 0; i < exeList.Count; i++)
        {
            info.Add(exeList[i]);
        }

        for (int i = 0; i < itmList.Count; i++)
        {
            info.Add(itmList[i]);
        }

        return info;
    }

    public long GetGoldStartTime()
    {
        return goldStartTime;
    }

    public long GetDaimondStartTime()
    {
        return daimondStartTime;
    }

    /// <summary>
    /// Adds the whole elapsed amount to each counter still below its threshold, so a counter can
    /// pass it: counter 90, threshold 100 and timeDiff 30 give 120.
    /// </summary>
    public void TimeReset(int timeDiff)
    {
        if (freeGoldDrawTime < (int)GameConfig.FREE_GOLD_TIME)
        {
            freeGoldDrawTime += timeDiff;
        }
        if (freeDaimondDrawTime < (int)GameConfig.FREE_DAIMOND_TIME)
        {
            freeDaimondDrawTime += timeDiff;
        }
    }

    /// <summary>
    /// Adds one to each counter below its threshold; a counter that has reached its threshold stays
    /// put.
    /// </summary>
    public void UpdateTime()
    {
        if (freeGoldDrawTime < (int)GameConfig.FREE_GOLD_TIME)
        {
            freeGoldDrawTime += 1;
        }
        if (freeDaimondDrawTime < (int)GameConfig.FREE_DAIMOND_TIME)
        {
            freeDaimondDrawTime += 1;
        }
    }

    /// <summary>
    /// Restarts the diamond counter and start time, saves items through BatNet, then draws one item
    /// from the diamond single pool.
    /// </summary>
    public ItemInfo FreeDaimondDraw()
    {
        daimondStartTime = GameTimer.getTime();
        freeDaimondDrawTime = 0;
        Singleton<BatNet>.Instance.SaveAllItem();
        return DrawOne(false);
    }

    public ItemInfo FreeGoldDraw()
    {
        // The timer restarts only while draws remain: with one draw left, the count goes to 0, the
        // counter and start time are kept, and the draw still happens.
        --luckDrawCount;
        if (luckDrawCount > 0)
        {
            goldStartTime = GameTimer.getTime();
        	freeGoldDrawTime = 0;
        }
        Singleton<BatNet>.Instance.SaveAllItem();
        return DrawOne(true);
    }

    /// <summary>
    /// Single draws pass the default number of -1, so DrawOne reads the single-draw running totals
    /// and the Param1 or Param2 counts.
    /// </summary>
    public ItemInfo DrawOne(bool isGold)
    {
        ItemInfo info;
        if (isGold)
        {
            info = DrawOne(true, goldWeigthConfig, totalGoldWeigth);
        }
        else
        {
            info = DrawOne(false, daimondWeigthConfig, totalDaimondWeight);
        }
        return info;
    }

    /// <summary>
    /// Picks uniformly from purpleItems because the int Random.Range excludes its upper bound; an
    /// empty pool makes index 0 out of range and throws.
    /// </summary>
    public ItemInfo DrawOnePurple()
    {
    
		ItemInfo info =  purpleItems[UnityEngine.Random.Range(0,purpleItems.Count)];
        // SetNum changes the pooled ItemInfo itself before it is passed to the bag.
        info.SetNum(1);
		info = Singleton<PlayerData>.Instance.GetBag().AddItem(info, true, false);
        return info;
    }

	/// <summary>
	/// Each call adds one to the NORMAL_DRAW task condition, then rolls randWeight from 0 to
	/// totalWeight minus one. The first pass takes the entry after the one whose running total
	/// equals the roll; otherwise the second pass takes the first entry whose total exceeds it.
	/// With totals 10 and 40, roll 5 gives index 0, roll 10 gives index 1 and roll 39 gives index
	/// 1; if neither pass matches, index 0 is used.
	/// </summary>
	public ItemInfo DrawOne(bool isGold, List<WeightConfig> wList, int totalWeight, int number = -1)
    {
		Singleton<PlayerData>.Instance.AddTaskCondition((int)TaskCondition.NORMAL_DRAW,1);
        int randWeight = 0;

        List<WeightConfig> weightList = wList;

        if (isGold)
        {
            randWeight = UnityEngine.Random.Range(0, totalWeight);
        }
        else
        {
            randWeight = UnityEngine.Random.Range(0, totalWeight);
        }
		 
        int index = -1;
        for (int i = 0; i < weightList.Count; i++)
        {
            int weigth = 0;
            if (isGold)
            {
                // number -1 selects the single-draw totals and any other value selects the
                // ten-draw totals, which have to belong to the list passed as wList.
                if (number == -1)
                {
                    weigth = weightList[i].tempGoldWeight;
                }
                else
                {
                    weigth = weightList[i].tempGoldTenWeight;
                }
            }
            else
            {
                if (number == -1)
                {
                    weigth = weightList[i].tempDaimondWeigth;
                }
                else
                {
                    weigth = weightList[i].tempDaimondTenWeight;
                }
            }

            if (randWeight == weigth)
            {
                index = i + 1;
                break;
            }
        }

        if (index == -1)
        {
            for (int i = 0; i < weightList.Count; i++)
            {
                int weigth = 0;
                if (isGold)
                {
                    if (number == -1)
                    {
                        weigth = weightList[i].tempGoldWeight;
                    }
                    else
                    {
                        weigth = weightList[i].tempGoldTenWeight;
                    }
                }
                else
                {
                    if (number == -1)
                    {
                        weigth = weightList[i].tempDaimondWeigth;
                    }
                    else
                    {
                        weigth = weightList[i].tempDaimondTenWeight;
                    }
                }

                if (weigth > randWeight)
                {
                    index = i;
                    break;
                }
            }

            if (index < 0)
            {
                index = 0;
            }
        }
          

        int id = 0;
        int num = 0;
        id = weightList[index]._id;
        // The count roll also excludes its upper bound and is then raised to at least 1: a Param1
        // of 3 rolls 0, 1 or 2, giving 1, 1 or 2 items.
        if (number == -1)
        {
            if (isGold)
            {
                num = UnityEngine.Random.Range(0, weightList[index].Param1);
            }
            else
            {
                num = UnityEngine.Random.Range(0, weightList[index].Param2);
            }
        }
        else
        {
            if (isGold)
            {
                num = UnityEngine.Random.Range(0, weightList[index].Ten1Numb);
            }
            else
            {
                num = UnityEngine.Random.Range(0, weightList[index].Ten2Numb);
            }
        }
        if (num < 1)
            num = 1;
        ItemInfo info = new ItemInfo(id, 1, num, weightList[index].Rare);
        // Equip ids are moved across an offset of 78 into the range that fits selfData.IsMan():
        // for a role where it is false, id 1010 becomes 1088, and for one where it is true, 1088
        // becomes 1010. Equip chips follow the same rule around 2078.
        if (info.GetItemType() == ItemType.EQUIP)
        {
            if (Singleton<PlayerData>.Instance.selfData.IsMan() && info.GetId() >= 1078)
            {
                info = new ItemInfo(id - 78, 1, num, weightList[index].Rare);
            }
            else if (!Singleton<PlayerData>.Instance.selfData.IsMan() && info.GetId() < 1078)
            {
                info = new ItemInfo(id + 78, 1, num, weightList[index].Rare);
            }
        }
        else if (info.GetItemType() == ItemType.EQUIP_CHIP)
        {
            if (Singleton<PlayerData>.Instance.selfData.IsMan() && info.GetId() >= 2078)
            {
                info = new ItemInfo(id - 78, 1, num, weightList[index].Rare);
            }
            else if (!Singleton<PlayerData>.Instance.selfData.IsMan() && info.GetId() < 2078)
            {
                info = new ItemInfo(id + 78, 1, num, weightList[index].Rare);
            }
        }
		// Callers get back the ItemInfo returned by the bag.
		info = Singleton<PlayerData>.Instance.GetBag().AddItem(info, true, false);
        return info;
    }

    /// <summary>
    /// Makes nine single gold draws, then fills a tenth slot. While GoldFirst is false, that slot
    /// holds the fixed GOLD_TENDRAW_FIRST_ITEM (plus 78 when selfData.IsMan() is false); otherwise
    /// it is a draw from the gold ten pool. GoldFirst is not changed here, so the fixed item
    /// repeats until its setter runs.
    /// </summary>
    public List<ItemInfo> GoldDrawTen()
    {
        List<ItemInfo> items = new List<ItemInfo>();
        for (int i = 0; i < 9; i++)
        {
            items.Add(DrawOne(true));
        }

        if (!GoldFirst)
        {
            int itemId = (int)GameConfig.GOLD_TENDRAW_FIRST_ITEM;
            if (!Singleton<PlayerData>.Instance.selfData.IsMan())
            {
                itemId += 78;
            }
            items.Add(Singleton<PlayerData>.Instance.GetBag().AddItem(new ItemInfo(itemId, 1, true, true), true, false));
        }
        else
        {
            items.Add(DrawOne(true, blueGoldWeigth, totalTenGoldWeight, 1));
        }
        return items;
    }

    /// <summary>
    /// Follows the same pattern as GoldDrawTen for diamonds, except that once DaimondFirst is true
    /// the tenth item comes from DrawOnePurple.
    /// </summary>
    public List<ItemInfo> DaimondDrawTen()
    {
        List<ItemInfo> items = new List<ItemInfo>();
        for (int i = 0; i < 9; i++)
        {
            items.Add(DrawOne(false));
        }

        if (!DaimondFirst)
        {
            int itemId = (int)GameConfig.DAIMOND_TENDRAW_FIRST_ITEM;
            if (!Singleton<PlayerData>.Instance.selfData.IsMan())
            {
                itemId += 78;
            }
            items.Add(Singleton<PlayerData>.Instance.GetBag().AddItem(new ItemInfo(itemId, 1, true, true), true, false));
        }
        else
        {
            items.Add(DrawOnePurple());
        }
        return items;
    }

	/// <summary>
	/// 是否显示免费次数提示
	/// </summary>
	/// <returns>true显示,false不显示.</returns>
	public bool CheckAllowShowRed()
	{
		// Reads the PlayerData luck-draw object rather than this instance. The gold check also
		// needs free draws left, but the diamond check needs only its counter at the threshold.
		if(Singleton<PlayerData>.Instance.GetLuckDraw().AllowFreeGoldDraw()
			&&Singleton<PlayerData>.Instance.GetLuckDraw().GetFreeGoldTime()>=(int)GameConfig.FREE_GOLD_TIME){
			return true;
		}else if(Singleton<PlayerData>.Instance.GetLuckDraw().GetFreeDaimondTime()>=(int)GameConfig.FREE_DAIMOND_TIME){
			return true;
		}
		return false;
	}

    public bool AllowFreeGoldDraw()
    {
        if (luckDrawCount > 0)
            return true;
        return false;
    }

    public int GetLuckDrawCount()
    {
        return this.luckDrawCount;
    }

    public int GetFreeGoldTime()
    {
        return freeGoldDrawTime;
    }

    public int GetFreeDaimondTime()
    {
        return freeDaimondDrawTime;
    }
}
