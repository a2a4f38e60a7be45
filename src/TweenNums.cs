using UnityEngine;

/// <summary>
/// 数字跳动：把同一物体上 BattlePowerNum 显示的数字从 from 变化到 to
/// </summary>
public class TweenNums : UITweener
{
    public int from;
    public int to;

    public int value
    {
        get { return GetBattlePowerNum().GetCrtNum(); }
        set { GetBattlePowerNum().SetNum(value); }
    }

    public BattlePowerNum GetBattlePowerNum()
    {
        return GetComponent<BattlePowerNum>();
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.RoundToInt(from + (to - from) * factor);
    }
}
