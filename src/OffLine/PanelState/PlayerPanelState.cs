using UnityEngine;

public class PlayerPanelState : FSMState
{
    UIPlayerPanel ui;

    public PlayerPanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.PlayerPanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("PlayerPanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UIPlayerPanel>();
                ui.Init(PlayerData.Instance.selfData.GetRoleInfo(), ReProc, ChangeExercises);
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

    //更换秘籍：转到修炼界面
    public void ChangeExercises()
    {
        BatNet.Instance.SavePlayerData();
        world.PerformTransition(Transition.ToExercises);
        GameObject.Destroy(gameObject);
        state = INIT;
    }
}
