/*
 * Base for plot panels: Init stores the plot data and the callback and, when the plot's switch
 * value is 1, schedules Next after 2 seconds. Next cancels that timer and reports the plot's first
 * next id to the callback.
 */
using UnityEngine;
using System;

public class UIPlotBase : ButtonInterface
{
    protected PlotInfo inf;
    protected System.Action<int> back;

    public virtual void Init(PlotInfo inf, System.Action<int> back)
    {
        this.inf = inf;
        this.back = back;

        if (inf.GetSwitch() == 1)
        {
            Invoke("Next", 2);
        }
    }

    protected virtual void Next()
    {
        CancelInvoke("Next");
        if (back != null)
            back(inf.GetNext1());
    }
}
