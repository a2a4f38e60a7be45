using UnityEngine;

public class ShopPanelState : FSMState
{
    UIShopPanel ui;

    public ShopPanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.ShopPanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("ShopPanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UIShopPanel>();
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
