/*
 * Internal-force screen state: it builds the panel on its first run. On close, it saves player
 * data and sends properties before returning to the world map.
 */
using UnityEngine;

public class InternalForceState : FSMState
{
    UIInternalForce ui;

    public InternalForceState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.InternalForce;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("InternalForce", world.GetUIRoot());
                ui = gameObject.GetComponent<UIInternalForce>();
                // The close callback is ReProc so both network calls precede ProcBack.
                ui.Init(ReProc);
                state = RUN;
                break;
        }
    }

    public void ReProc()
    {
        BatNet.Instance.SavePlayerData();
        BatNet.Instance.SendProperty(null);
        ProcBack();
    }
}
