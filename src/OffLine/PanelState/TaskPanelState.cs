using UnityEngine;

public class TaskPanelState : FSMState
{
    UITaskPanel ui;

    public TaskPanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.TaskPanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("TaskPanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UITaskPanel>();
                ui.Init(ReProc);
                state = RUN;
                break;
        }
    }

    public void ReProc()
    {
        BatNet.Instance.SaveTasks();
        BatNet.Instance.SavePlayerData();
        ProcBack();
    }
}
