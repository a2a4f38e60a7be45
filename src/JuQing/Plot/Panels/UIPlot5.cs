/*
 * Choice panel: the plot text "first|second" is split at '|' into two option labels beside two
 * portraits. Tapping LabelBG or LabelBG2 picks the first or second next plot id.
 */
using UnityEngine;
using System;

public class UIPlot5 : UIPlotBase
{
    public UILabel Label;
    public UILabel Label2;
    public UITexture Portrait1;
    public UITexture Portrait2;

    int index = 0;
    public override void Init(PlotInfo inf, System.Action<int> back)
    {
        base.Init(inf, back);

        string s = inf.GetName();
        Label.text = s.Substring(0, s.IndexOf("|"));
        Label2.text = s.Substring(s.IndexOf("|")+1);

        Portrait1.mainTexture = ResourceLoader.LoadPlotIcon(inf.GetPortrait1());
        Portrait2.mainTexture = ResourceLoader.LoadPlotIcon(inf.GetPortrait2());
    }


    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "LabelBG":
                index = 1;
                Next();
                break;
            case "LabelBG2":
                index = 2;
                Next();
                break;
        }
    }

    /// <summary>
    /// Overrides the base so that the tapped option picks the id. An index of 1 sends the first
    /// next id, and any other value sends the second, including 0 when Next runs before any tap.
    /// </summary>
    protected override void Next()
    {
        CancelInvoke("Next");
        //返回之
        if (index == 1)
        {
            back(inf.GetNext1());
        }
        else
        {
            back(inf.GetNext2());
        }

    }

}
