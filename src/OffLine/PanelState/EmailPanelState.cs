/*
 * Email screen state: it creates the email panel on its first run and, when the panel closes,
 * saves player data before returning to the world map.
 */
using UnityEngine;

public class EmailPanelState : FSMState
{
    UIEmailPanel ui;

    public EmailPanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.EmailPanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("EmailPanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UIEmailPanel>();
                // ReProc is given in place of ProcBack so the save runs before the panel is
                // destroyed.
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
