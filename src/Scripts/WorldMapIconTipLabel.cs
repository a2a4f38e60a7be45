using UnityEngine;

/// <summary>
/// 世界地图功能按钮上的提示（未开启等级、世界BOSS倒计时）
/// </summary>
public class WorldMapIconTipLabel : MonoBehaviour
{
    public UILabel TipLabel;

    // 功能开启等级
    public int OpenLv;

    public void SetTipLabel(string s)
    {
        TipLabel.SetText(s);
    }
}
