using UnityEngine;

public class SkillsPanelState : FSMState
{
    UISkillsPanel ui;

    GameObject store;

    public SkillsPanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.SkillsPanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("SkillsPanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UISkillsPanel>();
                ui.Init(PlayerData.Instance.selfData.GetSkillByType(), PlayerData.Instance.GetSkillStone(), ReProc, OpenStore, OpenExe);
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

    //在技能界面上打开商店补充技能石，技能界面在商店打开期间刷新技能石数量
    void OpenStore()
    {
        store = PrefabManager.instance.CreateObject("ShopPanel", world.GetUIRoot());
        store.GetComponent<UIShopPanel>().Init(CloseStore);
        FSM.GetCrtID = FSMStateID.ShopPanel;
    }

    void CloseStore()
    {
        BatNet.Instance.SavePlayerData();
        GameObject.Destroy(store);
        FSM.GetCrtID = FSMStateID.SkillsPanel;
    }

    //转到修炼界面解锁技能
    void OpenExe()
    {
        BatNet.Instance.SavePlayerData();
        world.PerformTransition(Transition.ToExercises);
        GameObject.Destroy(gameObject);
        state = INIT;
    }
}
