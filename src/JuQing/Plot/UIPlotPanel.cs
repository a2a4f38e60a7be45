/*
 * Hosts the plot panels. It activates the child whose position matches the plot type (type 1 is
 * UIPlots[0]), initialises it, and follows each next id the panel reports. A next id of 0 ends the
 * sequence and calls the caller's back. The skip button, shown unless isSkip is false, calls back
 * at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIPlotPanel : ButtonInterface
{
    public GameObject[] UIPlots;

    public Transform UIRoot;

    public GameObject BG;

    public GameObject SkipBtn;

    PlotInfo inf;

    Action back;


    List<int> SkipIdList;

    void Awake()
    {

    }
    public void Init(int id, Action back, bool isSkip = true)
    {
        SkipBtn.SetActive(isSkip);
        this.back = back;
        ShowPlot(id);
        SetBG(false);
    }

    public void SetBG(bool isBG = false)
    {
        BG.SetActive(isBG);
    }

    void ShowPlot(int id)
    {
        inf = new PlotInfo(id);

        int index = inf.GetType() - 1;
        for (int i = 0; i < UIPlots.Length; i++)
        {
            UIPlots[i].SetActive(i == index);
        }
        // PlotBack is passed every time, so chained plots keep returning through this panel.
        UIPlots[index].GetComponent<UIPlotBase>().Init(inf, PlotBack);
    }


    void PlotBack(int id)
    {
        // A nonzero id shows that plot; 0 plays the button sound and hands control back.
        if (id != 0)
        {
            ShowPlot(id);
            inf = new PlotInfo(id);
        }
        else
        {
            if (back != null)
            {
                AudioTools.instance.GetAudioManager().PlaySE("BtnPress");
                back();
            }
        }
    }


    public override void procTouchUp(GameObject n)
    {
        if(n.name == "SkipBtn")
        {
            if (back != null)
                back();
        }
    }

    /// <summary>
    /// Takes ids from the front of SkipIdList, shows each in UIPlots[6] with this method as the
    /// callback, and calls back once the list is empty.
    /// </summary>
    void ShowItem(int id = 0)
    {
        if (SkipIdList.Count <= 0)
        {
            back();
            return;
        }
        inf = new PlotInfo(SkipIdList[0]);
        print(SkipIdList[0]);
        SkipIdList.RemoveAt(0);
        UIPlots[6].GetComponent<UIPlotBase>().Init(inf, ShowItem);
    }
}
