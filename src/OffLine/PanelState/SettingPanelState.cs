using UnityEngine;

public class SettingPanelState : FSMState
{
    UISettingPanel ui;

    public SettingPanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.SettingPanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("SettingPanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UISettingPanel>();
                ui.Init(ProcBack);
                state = RUN;
                break;
        }
    }
}
