/*
 * Battle screen state. On its first run it creates the battle panel and checks whether the world
 * map queued ToBattlePanel as the next panel. If so, it clears that request so it is used only
 * once and calls Init2. Otherwise it sets the level id to 0 and calls Init.
 */
using UnityEngine;

public class BattlePanelState : FSMState
{
    UIBattlePanel ui;

    public BattlePanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.BattlePanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("BattlePanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UIBattlePanel>();
                if (WorldMapView.GetNextPanel() == Transition.ToBattlePanel)
                {
                    WorldMapView.SetNextPanel(Transition.None);
                    ui.Init2(ProcBack);
                }
                else
                {
                    GameManager.Instance.LvlID = 0;
                    ui.Init(ProcBack);
                }
                state = RUN;
                break;
        }
    }
}
