using UnityEngine;

public class LuckDrawState : FSMState
{
    UILuckDraw ui;

    public LuckDrawState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.LuckDraw;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("LuckDraw", world.GetUIRoot());
                ui = gameObject.GetComponent<UILuckDraw>();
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
