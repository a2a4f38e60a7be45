/*
 * Shows the whole plot text with a typewriter effect paced to finish in about 1.5 seconds. A Mask
 * tap completes the text if it is still typing, and otherwise advances.
 */
using UnityEngine;
using System;

public class UIPlot6 : UIPlotBase
{
    public UILabel label;
    public TypewriterEffect te;

    public override void Init(PlotInfo inf, System.Action<int> back)
    {
        base.Init(inf, back);

        label.text = inf.GetName();

        // The length divided by 1.5 is truncated: 30 characters give 20 per second, and texts
        // shorter than 2 characters give 0.
        te.charsPerSecond = (int)(label.text.Length / 1.5f);

        te.ResetToBeginning();
    }


    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "Mask":
                if (te.isActive)
                {
                    te.Finish();
                }
                else
                {
                    Next();
                }

                break;
        }
    }
}
