/*
 * Forge screen state: it requests a server time stamp first and builds the panel only after the
 * reply arrives. On close, it saves tasks and returns to the world map.
 */
using UnityEngine;

public class ForgeState : FSMState
{
    UIForgePanel ui;

    public ForgeState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.ForgePanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                Singleton<BatNet>.Instance.GetTimeStamp(GetTime);
                // 9 is WAITCON, which RunState does not handle, so each run does nothing until
                // GetTime sets LOADING.
                state = 9;
                break;
            case LOADING:
                gameObject = PrefabManager.instance.CreateObject("ForgePanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UIForgePanel>();
                ui.Init(ReProc);
                state = RUN;
                break;
        }
    }

    public void ReProc()
    {
        Singleton<BatNet>.Instance.SaveTasks();
        ProcBack();
    }

    void GetTime()
    {
        // Reply handler for the time-stamp request; the next RunState then creates the panel.
        state = LOADING;
    }
}
