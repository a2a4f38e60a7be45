using UnityEngine;

public class MercenaryPanelState : FSMState
{
    UIMercenaryPanel ui;

    public MercenaryPanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.MercenaryPanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("MercenaryPanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UIMercenaryPanel>();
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
