using UnityEngine;

public class SignRewardPanelState : FSMState
{
    UISignRewardPanel ui;

    public SignRewardPanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.SignRewardPanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("SignRewardPanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UISignRewardPanel>();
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
