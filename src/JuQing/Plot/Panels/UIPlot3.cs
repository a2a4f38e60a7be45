/*
 * Dialogue panel with two layouts, one per portrait slot: if portrait 1 is nonzero its layout is
 * used, otherwise portrait 2's. The plot text holds a speaker name and a line, split at the first
 * '|'. For example, "A|Hello" puts A in the name label and Hello in the line label. Tapping Mask
 * advances.
 */
using UnityEngine;
using System;

public class UIPlot3 : UIPlotBase
{
    public UILabel NameLabel;
    public UILabel Label;
    public UITexture Portrait1;

    public UILabel NameLabel2;
    public UILabel Label2;
    public UITexture Portrait2;

    public GameObject PortraitObject1;
    public GameObject PortraitObject2;

    public override void Init(PlotInfo inf, System.Action<int> back)
    {
        base.Init(inf, back);

        PortraitObject1.SetActive(inf.GetPortrait1() != 0);
        // This follows portrait 1 being zero, so exactly one layout is active; portrait 2's own
        // value is never checked.
        PortraitObject2.SetActive(inf.GetPortrait1() == 0);

        string pname = inf.GetName();
        int index = pname.IndexOf("|");

        if (inf.GetPortrait1() != 0)
        {
            Portrait1.mainTexture = ResourceLoader.LoadPlotIcon(inf.GetPortrait1());
            NameLabel.text = pname.Substring(0, index);
            Label.text = pname.Substring(index+1);
        }
        else
        {
            Portrait2.mainTexture = ResourceLoader.LoadPlotIcon(inf.GetPortrait2());
            NameLabel2.text = pname.Substring(0, index);
            Label2.text = pname.Substring(index + 1);
        }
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
