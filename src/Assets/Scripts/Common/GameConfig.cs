/*
 * Holds the game's tuning constants as static fields, most wrapped in the Obscured types of the
 * CodeStage AntiCheat library, which keep the values encoded in memory. Three GetDaimond overloads
 * scale a diamond amount by DAIMOND_SCALE and round it to a multiple of ten. InitChipsPos fills
 * the shared static defaultChips and fashionChips tables for one of two player ids. Both tables
 * stay null until it has run, and each call replaces them.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class GameConfig
{
	public static ObscuredString HTTP_URL = "http://203.0.113.10:3088/";
    /// <summary>
    /// DAIMOND_SCALE is a mutable static read by every GetDaimond overload, so changing it changes
    /// every amount they return; at 1 they only round.
    /// </summary>
    public static ObscuredFloat DAIMOND_SCALE = 1f;

    /// <summary>
    /// Multiplies by DAIMOND_SCALE, divides by ten, adds 0.5, truncates, then multiplies by ten.
    /// For non-negative amounts this rounds half up to the nearest ten: 286 gives 28.6, then 29.1,
    /// then 29, so 290; 2572 gives 257.7, then 257, so 2570.
    /// </summary>
    public static ObscuredInt GetDaimond(ObscuredFloat daimond)
    {
        var daimodTmp = daimond * DAIMOND_SCALE;

        daimodTmp /= 10;
        var total = ((ObscuredInt)(daimodTmp + 0.5)) * 10;
        return total;
    }
    /// <summary>
    /// Same rounding as the float overload; the ObscuredInt is cast to int first, so the product
    /// with DAIMOND_SCALE is taken on a plain value.
    /// </summary>
    public static ObscuredInt GetDaimond(ObscuredInt daimond)
    {
        ObscuredFloat daimodTmp = (int)daimond * DAIMOND_SCALE;

        daimodTmp /= 10;
        var total = ((ObscuredInt)(daimodTmp + 0.5)) * 10;
        return total;
    }
    /// <summary>
    /// Plain int overload with the same rounding. For example, 15 becomes 1.5 + 0.5 = 2.0, so 20,
    /// while 14 becomes 1.9, truncated to 1, so 10.
    /// </summary>
    public static ObscuredInt GetDaimond(int daimond)
    {
        ObscuredFloat daimodTmp = daimond * DAIMOND_SCALE;

        daimodTmp /= 10;
        var total = ((ObscuredInt)(daimodTmp + 0.5)) * 10;
        return total;
    }

    public static ObscuredInt ROLE_MAX_LV = 100;
    public static ObscuredInt SKILL_MAX_LV = 20;
    public static ObscuredInt MAN_PLAYER = 10001;
    public static ObscuredInt MAN_EXE_ID = 1;
    public static ObscuredInt WOMAN_PLAYER = 10002;
    public static ObscuredInt WOMAN_EXE_ID = 15;

    public static ObscuredInt MAXVIP = 15;
    public static ObscuredInt MAX_RARE =15;
    public static ObscuredInt EXE_MAX_RARE = 12;
    public static ObscuredInt EXERCISE_MAX_RARE = 4;
    public static ObscuredInt RESET_INFORCE_TIME = 5;
    public static ObscuredInt WORLDBOSS_IN_TIME = 300;
    public static ObscuredInt SHOP_MAX_ITEMS = 12;
    public static ObscuredInt DEFAULT_VS_TICKET = 5;
    public static ObscuredInt DEFUALT_POWER = 120;
    public static ObscuredInt DEFUALT_BUYPOWER_COUNT = 0;
    public static ObscuredInt RE_POWER_TIME = 360;
    public static ObscuredInt DEFAULT_INFOCE_COUNT = 10;
    public static ObscuredInt SKILL_MAX_COUNT = 4;
    public static ObscuredInt MAX_CHESTBOX = 3;
    public static ObscuredInt MAN_PLOT = 1;
    public static ObscuredInt WOMAN_PLOT = 24;
    public static ObscuredInt MAX_EMAIL = 20;
    public static ObscuredInt FIGHT_RESET_PRICE = 500;
    public static ObscuredInt WORLD_BOSS_MAP_OPEN = 13;
    public static ObscuredInt BOSS_CD = 60;
    public static ObscuredInt RESET_BOSSCD_PRICE = 50;
    public static ObscuredInt DEFAULT_DTMCOUNT = 5;
    public static ObscuredInt DEFAULT_REVTICKETS = 20;
    public static ObscuredInt MAX_LIVENESS = 100;
    public static ObscuredInt MAX_RELIVE = 3;
    public static ObscuredInt MAX_TEAMBAT_COUNT = 3;
    public static ObscuredInt RUSH_COUNT = 3;
    public static ObscuredInt ARENA_COUNT = 5;
    public static ObscuredInt ARENA_CD = 5;
    public static ObscuredInt BOSS_SKILL_CD = 40;

    /// <summary>
    /// Nine non-decreasing prices; the refresh table below has thirteen. An index past either
    /// array's length throws, so readers must bound it by Length.
    /// </summary>
    public static ObscuredInt[] BUY_POWER_PRICE = { 50, 50, 100, 100, 200, 200, 400, 400, 500 };
    public static ObscuredInt[] SHOP_REFRESH_PRICE = { 50, 50, 100, 100, 200, 200, 400, 400, 600, 600, 800, 800, 1000 };

    /// <summary>
    /// Fifteen display names, one per rarity step, matching MAX_RARE. EQUIP_ICON_RARESTRING holds
    /// the same fifteen steps cut down to their +n suffix, empty where a step has none, so the two
    /// arrays line up by index and must be edited together.
    /// </summary>
    public static string[] RARESTRING = {"绿","绿 +1","蓝","蓝 +1","蓝 +2","紫","紫 +1","紫 +2","紫 +3","橙","橙 +1","橙 +2","橙 +3","橙 +4","红" };
    public static string[] EQUIP_ICON_RARESTRING = { "", "+1", "", "+1", "+2", "", "+1", "+2", "+3", "", "+1", "+2", "+3", "+4", "" };

    public static ObscuredInt ARENA_TIME = 100;

    public static ObscuredInt FIGHT_MAX_LV = 200;

    public static ObscuredInt FIGHT_POINT_MAX_LV = 30;

    public static ObscuredInt OPEN_AUTO_LV = 15;
    public static ObscuredInt OPEN_TEAM_LV = 35;

	public static ObscuredInt ARENA_RESET_DIAMOND = 40;

    public static ObscuredInt MER_PUZZLE_COUNT = 30;

    /// <summary>
    /// Four string.Format patterns that wrap {0} in a hex colour tag. Together with EXE_RARE_STRING
    /// and EXE_RARE_ADDS they give four entries per index, matching EXERCISE_MAX_RARE.
    /// </summary>
    public static ObscuredString[] EXE_RARESTRING = { "[b9ff00]{0}[-]", "[0dfaff]{0}[-]", "[f22fff]{0}[-]", "[FFF30A]{0}[-]" };
    public static ObscuredString[] EXE_RARE_STRING = { "绿", "蓝", "紫", "橙" };
    public static ObscuredInt EXE_MAX_LV = 20;

    public static ObscuredFloat[] EXE_RARE_ADDS = { 0.8f, 1, 1.2f, 1.4f };

    public static ObscuredInt STRENGTH_ITEMID = 6;
    public static ObscuredInt LUCKY_ITEMID = 7;
    public static ObscuredInt PER_ITEMID = 8;
    public static ObscuredInt GOLD_ITEMID = 3000;
    public static ObscuredInt DAIMOND_ITEMID = 3001;
    public static ObscuredInt FIGHT_ITEMID = 3002;
    public static ObscuredInt FORCE_ITEMID = 3003;
    public static ObscuredInt POWER_ITEM = 3004;
    public static ObscuredInt VSMONEY_ITEM = 3005;
    public static ObscuredInt MOPUP_ITEM = 2;
    public static ObscuredInt STONE_ITEMID = 1;
    public static ObscuredInt MAX_ITEM_LV = 15;
    public static ObscuredInt ALLOW_ADV_LV = 10;
    public static ObscuredInt MAX_MERCENAR = 3;
    public static ObscuredInt LUCK_DRAW_COUNT = 5;
    public static ObscuredInt FREE_GOLD_TIME = 600;
    /// <summary>
    /// The product is evaluated at compile time as 86400.
    /// </summary>
    public static ObscuredInt FREE_DAIMOND_TIME = 24 * 3600;
    public static ObscuredInt GOLD_ONEDRAW_PRICE = 10000;
    public static ObscuredInt GOLD_TENDRAW_PRICE = 90000;
    /// <summary>
    /// Ten draws at 2572 cost less than ten single draws at 286 each, which come to 2860.
    /// </summary>
    public static ObscuredInt DAIMOND_ONEDRAW_PRICE = 286;
    public static ObscuredInt DAIMOND_TENDRAW_PRICE = 2572;
    public static ObscuredInt GOLD_TENDRAW_FIRST_ITEM = 1046;
    public static ObscuredInt DAIMOND_TENDRAW_FIRST_ITEM = 1065;

    public static ObscuredInt MAXEQUIPS = 6;
    public static ObscuredInt MAP_COUNT = 9;

    public static ObscuredInt MAP_LEVEL_COUNT = 10;

    public static ObscuredInt VS_COUNT = 3;
    public static ObscuredInt TEAM_COUNT = 2;

    public static ObscuredFloat VRENA_HP_SCALE = 2;

    public static ObscuredFloat REDUCE_CRIT_DAMAGE_PRE_DEF = 0.0005f;

    /// <summary>
    /// Six distinct long ids, 1001 to 1006; any new one needs a value not already used here.
    /// </summary>
    public static long ROLE_NOTIFICATION_ID = 1001;
    public static long EXE_NOTIFICATION_ID = 1002;
    public static long BOX_NOTIFICATION_ID = 1003;
    public static long BOSS_NOTIFICATION_ID = 1004;
    public static long ARENA_NOTIFICATION_ID = 1005;
    public static long POWER_NOTIFICATION_ID = 1006;


	public static ObscuredString CURRENTLANGUAGE = "chinese";

    /// <summary>
    /// Each entry is a numeric id written straight before a name with no separator, so one entry
    /// equals another string only when the id and the name both match character for character.
    /// </summary>
    public static List<string> EnableList = new List<string>()
    {
        "1Flower stick",
        "2Woman",
        "3Wlof",
        "6Eagle",
        "7Wind sheep",
        "8Tiger army",
        "9Warrior women",
        "11Spider",
        "12Tianlong",
        "13Fire monkey",
        "16Paladin",
        "19Skeleton mage",
        "21Titan",
        "22Elf arrow",
        "23Naga",
        "201Mr Zheng",
        "203Nieyao",
        "205Zombie king",
        "209Orc king",
        "210Dark king"
    };


    /// <summary>
    /// Any rid other than MAN_PLAYER, including WOMAN_PLAYER or an unknown id, gets the second set.
    /// Both tables are sized by MAXEQUIPS but filled for exactly six rows. Lowering MAXEQUIPS below
    /// six throws IndexOutOfRangeException, and raising it leaves the extra rows null.
    /// </summary>
    public static void InitChipsPos(ObscuredInt rid)
    {
        if (rid == GameConfig.MAN_PLAYER)
        {
            defaultChips = new ObscuredInt[GameConfig.MAXEQUIPS][];
            // Row i holds six default ids for equip slot i. Each id in a row is row 0's id in the
            // same column plus i, so column 2 runs from 2042 to 2047.
            defaultChips[0] = new ObscuredInt[] { 2000, 2012, 2042, 2048, 2060, 2066 };
            defaultChips[1] = new ObscuredInt[] { 2001, 2013, 2043, 2049, 2061, 2067 };
            defaultChips[2] = new ObscuredInt[] { 2002, 2014, 2044, 2050, 2062, 2068 };
            defaultChips[3] = new ObscuredInt[] { 2003, 2015, 2045, 2051, 2063, 2069 };
            defaultChips[4] = new ObscuredInt[] { 2004, 2016, 2046, 2052, 2064, 2070 };
            defaultChips[5] = new ObscuredInt[] { 2005, 2017, 2047, 2053, 2065, 2071 };

            fashionChips = new ObscuredInt[GameConfig.MAXEQUIPS][];
            // One fashion id per slot, 2072 to 2077 in slot order.
            fashionChips[0] = new ObscuredInt[] { 2072 };
            fashionChips[1] = new ObscuredInt[] { 2073 };
            fashionChips[2] = new ObscuredInt[] { 2074 };
            fashionChips[3] = new ObscuredInt[] { 2075 };
            fashionChips[4] = new ObscuredInt[] { 2076 };
            fashionChips[5] = new ObscuredInt[] { 2077 };
        }
        else
        {
            defaultChips = new ObscuredInt[GameConfig.MAXEQUIPS][];
            // Same layout as the first set with every id shifted by 78, so slot 0 starts at 2078,
            // column 2 runs from 2120 to 2125, and the fashion ids run from 2150 to 2155.
            defaultChips[0] = new ObscuredInt[] { 2078, 2090, 2120, 2126, 2138, 2144 };
            defaultChips[1] = new ObscuredInt[] { 2079, 2091, 2121, 2127, 2139, 2145 };
            defaultChips[2] = new ObscuredInt[] { 2080, 2092, 2122, 2128, 2140, 2146 };
            defaultChips[3] = new ObscuredInt[] { 2081, 2093, 2123, 2129, 2141, 2147 };
            defaultChips[4] = new ObscuredInt[] { 2082, 2094, 2124, 2130, 2142, 2148 };
            defaultChips[5] = new ObscuredInt[] { 2083, 2095, 2125, 2131, 2143, 2149 };

            fashionChips = new ObscuredInt[GameConfig.MAXEQUIPS][];
            fashionChips[0] = new ObscuredInt[] { 2150 };
            fashionChips[1] = new ObscuredInt[] { 2151 };
            fashionChips[2] = new ObscuredInt[] { 2152 };
            fashionChips[3] = new ObscuredInt[] { 2153 };
            fashionChips[4] = new ObscuredInt[] { 2154 };
            fashionChips[5] = new ObscuredInt[] { 2155 };
        }
    }
    /// <summary>
    /// Jagged arrays indexed [slot][n]. Each call to InitChipsPos replaces them whole, so a
    /// reference kept from an earlier call still points at the old table.
    /// </summary>
    public static ObscuredInt[][] defaultChips;
    public static ObscuredInt[][] fashionChips;

}
