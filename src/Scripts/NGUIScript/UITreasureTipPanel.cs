using UnityEngine;
using System;

/// <summary>
/// 宝箱解锁中的提示：花费钻石立即打开，或取消
/// </summary>
public class UITreasureTipPanel : ButtonInterface {

    public UISprite TreasureIcon;

    public UILabel NameLabel;

    public UILabel TimeLabel;

    public UILabel DiamondLabel;

    private TreasureInfo info;

    private Action openNowAction;

    private Action cancelAction;

    private string[] treasureName = { "", "SilverBox", "GoldBox", "PurpleBox" };

    private string[] boxNames = { "", "白银宝箱", "黄金宝箱", "神奇宝箱" };

    public void Init(TreasureInfo inf, Action openNow, Action cancel) {

        info = inf;
        openNowAction = openNow;
        cancelAction = cancel;
        TreasureIcon.spriteName = treasureName[info.GetType()];
        NameLabel.SetText(boxNames[info.GetType()]);
        Refresh();

    }

    private void FixedUpdate() {

        Refresh();

    }

    private void Refresh() {

        TimeLabel.text = Utils.GetTimeString(info.GetRemainigTimes());
        DiamondLabel.text = info.TimeToDiamond() + "";

    }

    public override void procTouchUp(GameObject n) {

        switch (n.name) {

            case "OpenNowBtn":
                openNowAction();
                break;
            case "CancelBtn":
                cancelAction();
                break;

        }

    }

}
