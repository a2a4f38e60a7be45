/*
 * Instance-zone screen state: INIT moves to LOADING, the next run creates the panel with ProcBack
 * as its close callback, and closing returns without saving.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstanceZonesState : FSMState
{
    UIInstanceZones ui;

    List<int> Openlev;

    public InstanceZonesState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.InstanceZones;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                state = LOADING;
                break;

            case LOADING:
                gameObject = PrefabManager.instance.CreateObject("InstanceZones", world.GetUIRoot());
                ui = gameObject.GetComponent<UIInstanceZones>();
                ui.Init(ProcBack);
                state = RUN;
                break;
        }
    }
    /// <summary>
    /// Reads a List&lt;int&gt; from the response into Openlev and sets LOADING, which makes the
    /// next RunState create the panel.
    /// </summary>
    void GetTeamMode(ResponsePackage rp)
    {
        Openlev = rp.GetResData<List<int>>();
        state = LOADING;
    }
}
