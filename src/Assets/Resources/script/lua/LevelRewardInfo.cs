/*
 * Holds one level's reward record (a map id, a type id and three star values), either left at zero
 * by the empty constructor or copied from an nLevelRewardData, and exposes each value through a
 * read-write property that stores any value without checks.
 */
using UnityEngine;

public class LevelRewardInfo
{
    int mapID;
    int typeID;
    int star10;
    int star20;
    int star30;

    public LevelRewardInfo()
    {
    }

    /// <summary>
    /// Copies all five values from data; a null data throws before any field is set.
    /// </summary>
    public LevelRewardInfo(nLevelRewardData data)
    {
        mapID = data.mapID;
        typeID = data.typeID;
        star10 = data.star10;
        star20 = data.star20;
        star30 = data.star30;
    }


    public int MapID
    {
        get
        {
            return mapID;
        }
        set
        {
            mapID = value;
        }
    }

    public int TypeID 
    {
        get
        {
            return typeID;
        }
        set
        {
            typeID = value;
        }
    }

    public int Star10
    {
        get
        {
            return star10;
        }
        set
        {
            star10 = value;
        }
    }

    public int Star20
    {
        get
        {
            return star20;
        }
        set
        {
            star20 = value;
        }
    }

    public int Star30
    {
        get
        {
            return star30;
        }
        set
        {
            star30 = value;
        }
    }
}
