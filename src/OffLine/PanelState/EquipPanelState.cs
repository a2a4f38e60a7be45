/*
 * Equipment screen state: it builds the panel on its first run. On close, it saves equipment and
 * sends properties with no callback, then returns to the world map.
 */
using UnityEngine;

public class EquipPanelState : FSMState
{
    UIEquipPanel ui;

    public EquipPanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.EquipPanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("EquipPanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UIEquipPanel>();
                // ReProc wraps ProcBack so both network calls are made before the panel is
                // destroyed.
                ui.Init(ReProc);
                state = RUN;
                break;
        }
    }

    public void ReProc()
    {
        BatNet.Instance.SaveEquip();
        BatNet.Instance.SendProperty(null);
        ProcBack();
    }
}
