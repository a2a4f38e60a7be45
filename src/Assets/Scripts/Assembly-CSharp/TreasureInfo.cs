/*
 * Holds one treasure chest whose type picks its opening duration in hours from needTime (0, 3, 8
 * or 12). StartOpen records the start, clears elapsed time, sets state 3 and saves through BatNet.
 * While the chest is in state 3, TimeReset adds skipped time, and loading from saved data
 * recomputes elapsed time from the saved start. TimeToDiamond prices finishing early from the
 * remaining time.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TreasureInfo : BaseInfo
{
    private int type;
    //need open time
    private int[] needTime = new int[] { 0, 3, 8, 12 };

    public TreasureInfo(int type)
    {
        this.type = type;
        startLevTime = GameTimer.getTime();
        useTime = 0f;
        eState = 5;
    }

    public TreasureInfo(nTreasureData da)
    {
        this.eState = da.eState;
        this.type = da.type;
        useTime = 0f;
        if (eState == 3)
        {
            useTime = GameTimer.ComputeUseTime(da.startTime);
        }
    }

    public void TimeReset(int timeDiff)
    {
        if (eState == 3)
            useTime += timeDiff;
    }

    public void StartOpen()
    {
        startLevTime = GameTimer.getTime();
        useTime = 0f;
        eState = 3;
        SavePro();
    }

    public void Open()
    {
        useTime = 0f;
    }

    //get second
    public int GetUseTime()
    {
        return (int)useTime;
    }

    public int GetType()
    {
        return type;
    }

    /// <summary>
    /// type indexes needTime directly, so it must be 0..3.
    /// </summary>
    public int GetOpenNeedHours()
    {
        return needTime[type];
    }

    /// <summary>
    /// Divides the remaining time by 180 and scales it by DAIMOND_SCALE, rounding up. E.g. 600
    /// remaining with a scale of 1 gives ceil(3.33) = 4.
    /// </summary>
    public int TimeToDiamond()
    {
        if (GetRemainigTimes() <= 0)
        {
            return 0;
        }

        return Mathf.CeilToInt(GetRemainigTimes() / (300f - 120) * GameConfig.DAIMOND_SCALE);
    }

    /// <summary>
    /// Divides the opening time by the player's experience multiplier with integer division. E.g. a
    /// 3-hour chest (10800) at multiplier 2 needs 5400.
    /// </summary>
    protected override int GetLevupNeedTime()
    {
        return GetOpenNeedTime() / Singleton<PlayerData>.Instance.GetMultExp();
    }

    protected override void ProcLevup()
    {
    }

    public int GetOpenNeedTime()
    {
        return GetOpenNeedHours() * 60 * 60;
    }

    protected override void SavePro()
    {
        Singleton<BatNet>.Instance.SaveTreasure();
    }
}
