/*
 * Energy screen state: it builds the energy panel on its first run and, on close, saves player
 * data before returning to the world map.
 */
using UnityEngine;

public class EnergyPanelState : FSMState
{
    UIEnergyPanel ui;

    public EnergyPanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.EnergyPanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
            
                gameObject = PrefabManager.instance.CreateObject("EnergyPanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UIEnergyPanel>();
                // The panel gets ReProc rather than ProcBack so the save comes first.
                ui.Init(ReProc);
                state = RUN;
                break;
        }
    }

    public void ReProc()
    {
        BatNet.Instance.SavePlayerData();
        ProcBack();
    }
}
