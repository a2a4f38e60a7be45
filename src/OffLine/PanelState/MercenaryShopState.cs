using UnityEngine;

public class MercenaryShopState : FSMState
{
    UIMercenaryShop ui;

    public MercenaryShopState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.MercenaryShop;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("MercenaryShop", world.GetUIRoot());
                ui = gameObject.GetComponent<UIMercenaryShop>();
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
