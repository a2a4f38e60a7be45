using UnityEngine;

public class PechargeStorePanelState : FSMState
{
    UIRechargeStorePanel ui;

    public PechargeStorePanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.PechargeStorePanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = ResourceLoader.CreateCommonObj("RechargeStorePanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UIRechargeStorePanel>();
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
