/*
 * Plot panel that puts the plot text into one of three labels, chosen by which of the two portrait
 * ids are nonzero, and moves on when Mask is tapped.
 */
using UnityEngine;
using System;

public class UIPlot1 : UIPlotBase
{
    public UITexture Portrait1;
    public UITexture Portrait2;

    public UILabel Label1;
    public UILabel Label2;
    public UILabel Label3;

    public override void Init(PlotInfo inf, System.Action<int> back)
    {
        base.Init(inf, back);

        Label1.text = inf.GetName();
        Label2.text = inf.GetName();

        Portrait1.mainTexture = ResourceLoader.LoadPlotIcon(inf.GetPortrait1());
        Portrait2.mainTexture = ResourceLoader.LoadPlotIcon(inf.GetPortrait2());

        // Only portrait 1 set shows Label1, only portrait 2 set shows Label2, and neither set
        // shows Label3. With both set, all three labels are hidden.
        Label1.gameObject.SetActive(inf.GetPortrait1()!=0 && inf.GetPortrait2()==0);
        Label2.gameObject.SetActive(inf.GetPortrait2() != 0 && inf.GetPortrait1() == 0);
        Label3.gameObject.SetActive(inf.GetPortrait1() == 0 && inf.GetPortrait2() == 0);
        Label3.text = inf.GetName();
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
