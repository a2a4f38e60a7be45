/*
 * Plainest plot panel: it shows the plot text in one label and moves to the next step when the
 * object named Mask is tapped.
 */
using UnityEngine;
using System;

public class UIPlot2 : UIPlotBase
{
    public UILabel label;

    public override void Init(PlotInfo inf, System.Action<int> back)
    {
        base.Init(inf, back);

        label.text = inf.GetName();
    }


    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "Mask":
                Next();
                break;
        }
    }
}
