/*
 * Holds the record classes that ConfigBase fills from JSON tables, plus ListValue and ListFloat,
 * which split comma-separated strings into arrays read by 1-based, clamped position. Fields marked
 * [Config] are loaded by name. Unmarked fields such as SkillIDValue and OffsetValue are built in
 * PostprocessData from the loaded strings. The helper methods on the records work out rewards,
 * costs, offsets and display text from a record's values, some of them calling GameDB, GameConfig
 * or PlayerData.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Comma-separated whole numbers. list is null for an empty input and otherwise has at least one
/// entry, since Split returns one piece or more; GetValue and SetValue rely on that to stay in
/// range.
/// </summary>
public class ListValue
{
    public long[] list;
    public static readonly char[] ValueSplit = { ',' };//优化

    public ListValue(string _value)
    {
        Init(_value);
    }

    public ListValue()
    {
        
    }

    public void Clear()
    {
        list = null;
    }

    public int ListCount()
    {
        return list == null ? 0 : list.Length;
    }

    public void Init(string _value)
    {
        if (!string.IsNullOrEmpty(_value))
        {
            string[] ss = _value.Split(ValueSplit);
            list = new long[ss.Length];
            for (int i = 0; i < ss.Length; ++i)
            {
                // A piece that isn't an integer is parsed as a double and truncated, and an
                // unparseable piece becomes 0, e.g. "3,4.9,x" gives {3, 4, 0}.
                if (!long.TryParse(ss[i], out list[i]))
                {
                    double d;
                    double.TryParse(ss[i], out d);
                    list[i] = (long)d;
                }
            }
        }
        else
        {
            list = null;
        }
    }

    /// <summary>
    /// Reads by 1-based position, clamped to the ends: with {10, 20, 30}, 0 and 1 give 10, 2 gives
    /// 20 and 9 gives 30. A null list gives 0.
    /// </summary>
    public long GetValue(int _level)
    {
        if (list != null)
        {
            _level--;
            if (_level < 0)
            {
                _level = 0;
            }
            if (_level >= list.Length)
            {
                _level = list.Length - 1;
            }
            
            return list[_level];
            
        }
        
        return 0;
    }

    /// <summary>
    /// Uses the same 1-based clamping as GetValue, so an out-of-range level overwrites the first or
    /// last entry; it does nothing when list is null.
    /// </summary>
    public  void SetValue(int _level, long value)
    {
        if (list != null)
        {
            _level--;
            if (_level < 0)
            {
                _level = 0;
            }
            if (_level >= list.Length)
            {
                _level = list.Length - 1;
            }
            list[_level] = value;
        }
    }
}


/// <summary>
/// Float counterpart of ListValue, with a private array and no setter; it keeps the same
/// null-or-nonempty rule and clamped 1-based reads.
/// </summary>
public class ListFloat
{
    private float[] list;
    public static readonly char[] ValueSplit = { ',' }; 

    public ListFloat(string _value)
    {
        Init(_value);
    }

    public ListFloat()
    {
        
    }
    

    public void Clear()
    {
        list = null;
    }

    public int ListCount()
    {
        return list == null ? 0 : list.Length;
    }
    

    public void Init(string _value)
    {
        if (!string.IsNullOrEmpty(_value))
        {
            string[] ss = _value.Split(ValueSplit);
            list = new float[ss.Length];
            for (int i = 0; i < ss.Length; ++i)
            {
                // Falls back to a double parse narrowed to float; a piece that neither parser
                // accepts becomes 0.
                if (!float.TryParse(ss[i], out list[i]))
                {
                    double d;
                    double.TryParse(ss[i], out d);
                    list[i] = (float)d;
                }
            }
        }
        else
        {
            list = null;
        }
    }

    public float GetValue(int _level)
    {
        if (list != null)
        {
            _level--;
            if (_level < 0)
            {
                _level = 0;
            }
            if (_level >= list.Length)
            {
                _level = list.Length - 1;
            }

            return list[_level];

        }

        return 0;
    }
}

/// <summary>
/// [Config] numeric fields get 0 and [Config("")] strings get an empty string when a row lacks the
/// key, and the same holds for every record class below.
/// </summary>
public class EquAdvancedConfig : ConfigBase { 
[Config("")]
	public string Note;
[Config]
	public int Item1ID;
[Config]
	public int Item1Count;
[Config]
	public int Item2ID;
[Config]
	public int Item2Count;
[Config]
	public int Chip;
[Config]
	public float AttributeAdds;
}

public class EquConfig : ConfigBase { 
	/// <summary>
	/// Config(1) gives a row without SuitID the value 1 instead of 0.
	/// </summary>
	[Config(1)]
	public int SuitID;
[Config("")]
	public string Name;
[Config]
	public int Rare;
/// <summary>
/// The string constructor sets only StringDefaultValue, so a missing UpgradeID becomes 0.
/// </summary>
[Config("")]
	public int UpgradeID;
[Config("")]
	public string Note;
[Config]
	public int IsFashion;
[Config]
	public int TypeId;
[Config]
	public int AttID1;
[Config]
	public float AttValue1;
[Config]
	public int AttID2;
[Config]
	public float AttValue2;
[Config]
	public int AttID3;
[Config]
	public float AttValue3;
[Config]
	public int AttID4;
[Config]
	public float AttValue4;


    /// <summary>
    /// An AttID1 of 0 marks an empty slot and yields a BaseProperty from the parameterless
    /// constructor; GetPro2 to GetPro4 do the same for their slots.
    /// </summary>
    public BaseProperty GetPro1()
    {
        if (AttID1 == 0)
        {
            return new BaseProperty();
        }
        else
        {
            return new BaseProperty(AttID1, AttValue1);
        }
    }

    public BaseProperty GetPro2()
    {
        if (AttID2 == 0)
        {
            return new BaseProperty();
        }
        else
        {
            return new BaseProperty(AttID2, AttValue2);
        }
    }

    public BaseProperty GetPro3()
    {
        if (AttID3 == 0)
        {
            return new BaseProperty();
        }
        else
        {
            return new BaseProperty(AttID3, AttValue3);
        }
    }

    public BaseProperty GetPro4()
    {
        if (AttID4 == 0)
        {
            return new BaseProperty();
        }
        else
        {
            return new BaseProperty(AttID4, AttValue4);
        }
    }
}

public class EquLvConfig : ConfigBase { 
[Config("")]
	public string Note;
[Config]
	public float Rate;
[Config]
	public int isDegraded;
[Config]
	public int ItemCount;
[Config]
	public int Gold;
[Config]
	public float AttributeAdds;
}

public class ExercisesConfig : ConfigBase { 
[Config]
	public int RoleID;
[Config("")]
	public string Name;
[Config("")]
	public string Note;
[Config]
	public int Quality;
[Config]
	public int Chip;
[Config]
	public int LvMin;
[Config]
	public int LvMax;
[Config]
	public float ExeSpeed;
[Config]
	public int ExeTimeBase;
[Config]
	public int ExeTimeStep;
[Config("")]
	public string SkillID;
    /// <summary>
    /// Has no ConfigAttribute, so LoadItem skips it; PostprocessData builds it from SkillID.
    /// </summary>
    public ListValue SkillIDValue;

	[Config]
	public int Buff1ID;
[Config]
	public float Buff1Base;
[Config]
	public float Buff1Step;

[Config]
	public int Buff2ID;
[Config]
	public float Buff2Base;
[Config]
	public float Buff2Step;

	protected override void PostprocessData()
	{
		base.PostprocessData ();
		SkillIDValue = new ListValue (SkillID);
	}

    /// <summary>
    /// A buff id of 0 means no buff and gives null; otherwise the AttributeConfig comes from
    /// GameDB.
    /// </summary>
    public AttributeConfig GetBuuf1()
    {
        if (Buff1ID == 0)
        {
            return null;
        }
        else
        {
            return GameDB.GetAttributeConfig(Buff1ID);
        }
    }

    public AttributeConfig GetBuuf2()
    {
        if (Buff2ID == 0)
        {
            return null;
        }
        else
        {
            return GameDB.GetAttributeConfig(Buff2ID);
        }
    }

    /// <summary>
    /// Linear in level, with level 1 giving the base: Base 1, Step 0.5 and lv 3 give 2.
    /// </summary>
    public float Buf1Val(int lv)
    {
        return Buff1Base + Buff1Step * (lv-1);
    }

    public float Buf2Val(int lv)
    {
        return Buff2Base + Buff2Step * (lv - 1);
    }

    /// <summary>
    /// Builds one line per buff by using the attribute's note as a format string for the scaled
    /// value. quality indexes GameConfig.EXE_RARE_ADDS at quality - 1, so it must be at least 1 and
    /// within that table, and Buff1ID must be nonzero because attr is used without a null check.
    /// </summary>
    public string GetBuffNote(int lv, int quality)
    {
        if (lv < 1)
        {
            Debug.LogWarning("Input Exercises level error!!");
            return null;
        }
        else
        {
            float rate = (float)GameConfig.EXE_RARE_ADDS[quality - 1];
            AttributeConfig attr = GetBuuf1();
            // PRE-type values are also multiplied by 100; e.g. a value of 0.25 with rate 2 gives
            // 50.
            float val = (attr.Type == "PRE") ? Buf1Val(lv) * 100 * rate : Buf1Val(lv) * rate;
            val = val * 100;
            // Keeps two decimals by truncation, not rounding: 2.3456 becomes 234.56, then 234,
            // then 2.34.
            float val2 = (int)val / 100.0f;
            string txt = string.Format(attr.GetNote(), val2);
            if (Buff2ID != 0)
            {

                AttributeConfig attr2 = GetBuuf2();
                float val3 = (attr2.Type == "PRE") ? Buf2Val(lv) * 100 * rate : Buf2Val(lv) * rate;
                val3 = val3 * 100;
                float val4 = (int)val3 / 100.0f;
                txt = txt + "\n" + string.Format(attr2.GetNote(), val4);
            }
            return txt;
        }
    }

    /// <summary>
    /// Three levels per quality step, e.g. quality 4 gives 12.
    /// </summary>
    public int GetMaxLvl()
    {
        return Quality * 3;
    }

    /// <summary>
    /// Level 0 costs the same as level 1; Base 60, Step 30 and lv 4 give 150.
    /// </summary>
    public int GetNeedTime(int lv)
    {
        if (lv == 0)
        {
            lv = 1;
        }
        return ExeTimeBase + ExeTimeStep * (lv - 1);
    }
}

public class FightingSpiritConfig : ConfigBase { 
[Config]
	public int AttID;
[Config("")]
	public string Name;
[Config]
	public float InitNum;
[Config]
	public float EverLevel;
}

public class ForceConfig : ConfigBase { 
[Config]
	public int LV;
[Config("")]
	public string Name;
[Config]
	public int EXP;
[Config]
	public float LockTime;
}

public class FruitLuckDrawConfig : ConfigBase { 
[Config]
	public int Type;
[Config("")]
	public string Items;
[Config]
	public int Nums;
[Config]
	public float Odds;
[Config]
	public float Zoom;
    /// <summary>
    /// Parses Items on every call and picks one id at random; the int upper bound of Random.Range
    /// is exclusive, so the position runs from 1 to ListCount. An empty Items gives Range(1, 1),
    /// which returns 1, and GetValue then returns 0, so itemID is 0.
    /// </summary>
    public ItemInfo GetItemInfo()
    {
        ItemInfo retItem = null;
        ListValue itemList = new ListValue(Items);
        int index = UnityEngine.Random.Range(1, itemList.ListCount() + 1);
        int itemID = (int)itemList.GetValue(index);
        retItem = new ItemInfo(itemID, Nums, true, false);
        if (retItem.GetItemType() == ItemType.EQUIP || retItem.GetItemType() == ItemType.EQUIP_CHIP)
        {
            //设置性别装备碎片
            if (!Singleton<PlayerData>.Instance.selfData.IsMan())
            {
                // For equipment and equipment chips, the id is shifted by 78 when IsMan() is
                // false.
                retItem = new ItemInfo(itemID + 78, Nums, true, false);
            }
        }
        return retItem;
    }
}

public class ItemConfig : ConfigBase { 
[Config("")]
	public string Name;
[Config("")]
	public string Note;
[Config]
	public int Type;
[Config]
	public int Param;
[Config]
	public int SaleGold;
[Config]
	public int PurchaseGold;
[Config]
	public int PurchaseDiamand;
[Config]
	public int Rare;
[Config]
	public int CompId;
[Config]
	public int JingjiGold;
[Config]
    public int man;
}

public class LevelConfig : ConfigBase { 
[Config]
	public int Type;
[Config]
	public int MapID;
[Config]
	public int LevelID;
[Config]
	public int OpenLv;
[Config("")]
	public string SceneName;
[Config("")]
	public string MapNote;
[Config("")]
	public string LevelNote;
[Config("")]
	public string MapDesc;
[Config]
	public float BoundTop;
[Config]
	public float BoundBottom;
[Config]
	public int GoldReward;
[Config]
	public int EquDropID1;
[Config]
	public float EquOdds1;
[Config]
	public int EquDrop2ID;
[Config]
	public float EquOdds2;
[Config]
	public int EquDropID3;
[Config]
	public float EquOdds3;
[Config]
	public int EquDropID4;
[Config]
	public float EquOdds4;
[Config]
	public int ManStoryId;
[Config]
	public int GirlStoryId;
[Config]
	public int Time;
}

public class LevelRankConfig : ConfigBase { 
[Config]
	public int Number1;
[Config]
	public int ID1;
[Config]
	public int Rank;
}

public class LevelRewardConfig : ConfigBase { 
[Config]
	public int Type;
[Config]
	public int MapID;
[Config("")]
	public string Star10ItemID;
[Config("")]
	public string Star10ItemNums;
[Config("")]
	public string Star20ItemID;
[Config("")]
	public string Star20ItemNums;
[Config("")]
	public string Star30ItemID;
[Config("")]
    public string Star30ItemNums;
    /// <summary>
    /// Pairs ids and counts by position, taking the length from the id list. A shorter count list
    /// repeats its last count, e.g. ids "101,102,103" with counts "5,2" give 5, 2, 2, and an empty
    /// count string gives 0 for each. GetStar20Items and GetStar30Items work the same way.
    /// </summary>
    public List<ItemInfo> GetStar10Items()
    {
        List<ItemInfo> retList = new List<ItemInfo>();
        ListValue itemIDs = new ListValue(Star10ItemID);
        ListValue itemNums = new ListValue(Star10ItemNums);
        for (int i = 1 ; i <= itemIDs.ListCount(); i++)
        {
            ItemInfo item = new ItemInfo((int)itemIDs.GetValue(i), (int)itemNums.GetValue(i), true, true);
            retList.Add(item);
        }
        return retList;
    }

    public List<ItemInfo> GetStar20Items()
    {
        List<ItemInfo> retList = new List<ItemInfo>();
        ListValue itemIDs = new ListValue(Star20ItemID);
        ListValue itemNums = new ListValue(Star20ItemNums);
        for (int i = 1; i <= itemIDs.ListCount(); i++)
        {
            ItemInfo item = new ItemInfo((int)itemIDs.GetValue(i), (int)itemNums.GetValue(i), true, true);
            retList.Add(item);
        }
        return retList;
    }

    public List<ItemInfo> GetStar30Items()
    {
        List<ItemInfo> retList = new List<ItemInfo>();
        ListValue itemIDs = new ListValue(Star30ItemID);
        ListValue itemNums = new ListValue(Star30ItemNums);
        for (int i = 1; i <= itemIDs.ListCount(); i++)
        {
            ItemInfo item = new ItemInfo((int)itemIDs.GetValue(i), (int)itemNums.GetValue(i), true, true);
            retList.Add(item);
        }
        return retList;
    }
}

public class LivenessReward : ConfigBase
{
    [Config("")]
    public string ItemId;
    [Config("")]
    public string ItemCount;
    [Config("")]
    public string Liveness;

    /// <summary>
    /// Every comma piece must be a valid int; an empty ItemId, which the loader gives a row without
    /// the key, leaves one empty piece and int.Parse throws.
    /// </summary>
    public List<int> GetItemIds()
    {
        string[] ids = ItemId.Split(',');
        List<int> item_ids = new List<int>();
        for (int i = 0; i < ids.Length; i++)
        {
            item_ids.Add(int.Parse(ids[i]));
        }
        return item_ids;
    }

    /// <summary>
    /// Follows the same parsing rule as GetItemIds, and the number of counts is not checked against
    /// the number of ids.
    /// </summary>
    public List<int> GetItemCounts()
    {
        string[] ids = ItemCount.Split(',');
        List<int> item_counts = new List<int>();
        for (int i = 0; i < ids.Length; i++)
        {
            item_counts.Add(int.Parse(ids[i]));
        }
        return item_counts;
    }
}

/// <summary>
/// LoadItem reads all public fields of the runtime type, so inherited MonsterConfig fields marked
/// [Config] are filled from the same row.
/// </summary>
public class MercenaryConfig : MonsterConfig { 
[Config]
	public int GoldBase;
[Config]
	public int GoldStep;
[Config]
	public int ChipBase;
[Config]
	public int ChipID;
[Config]
	public int ChipStep;
[Config]
	public int RBM;
[Config("")]
	public string MerAI;
[Config("")]
	public string Offset;

        public ListValue  OffsetValue;

	protected override void PostprocessData()
	{
		// Runs MonsterConfig's post-processing first; without this call that step would be skipped
		// for mercenaries.
		base.PostprocessData ();
		OffsetValue = new ListValue (Offset);
	}

    /// <summary>
    /// Uses the first two Offset values as x and y, with z at 0. The values are whole numbers
    /// because ListValue truncates, so "1.5,2" gives (1, 2, 0). A single value such as "3" gives
    /// (3, 3, 0) through clamping, and an empty Offset gives (0, 0, 0).
    /// </summary>
    public Vector3 GetOffset()
    {
        Vector3 pos = new Vector3(
                (float)OffsetValue.GetValue(1),
                (float)OffsetValue.GetValue(2));
        return pos;
    }

    /// <summary>
    /// Level 0 counts as 1, and levels at or above GameConfig.ROLE_MAX_LV cost nothing; Base 100,
    /// Step 50 and lv 3 give 200.
    /// </summary>
    public int GetLevupNeedGold(int lv)
    {
        if (lv == 0)
        {
            lv = 1;
        }
        if (lv >= (int)GameConfig.ROLE_MAX_LV)
        {
            return 0;
        }
        return GoldBase + GoldStep * (lv - 1);
    }

    /// <summary>
    /// Multiplies by lv itself, not lv - 1, and has no max-level cutoff: with Base 10 and Step 5,
    /// levels 0 and 1 both give 15 and level 3 gives 25.
    /// </summary>
    public int GetLevupNeedChip(int lv)
    {
        if (lv == 0)
        {
            lv = 1;
        }
        return ChipBase + ChipStep * (lv);
    }
}

public class MercenarylvConfig : ConfigBase { 
[Config]
	public float HPBase;
[Config]
	public float MPBase;
[Config]
	public float ATKBase;
[Config]
	public float DEFBase;
[Config]
	public float ACCBase;
[Config]
	public float DodgeBase;
[Config]
	public float CritBase;
[Config]
	public float CritPBase;
[Config]
	public float SPBase;
}
