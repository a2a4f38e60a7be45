/*
 * Achievement screen state: it builds the panel on its first run. On close, it saves achievements
 * and then player data before returning to the world map.
 */
using UnityEngine;

public class GameAchievementState : FSMState
{
    UIGameAchievement ui;

    public GameAchievementState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.GameAchievement;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("GameAchievement", world.GetUIRoot());
                ui = gameObject.GetComponent<UIGameAchievement>();
                // ReProc is passed instead of ProcBack so both saves happen before the panel is
                // destroyed.
                ui.Init(ReProc);
                state = RUN;
                break;
        }
    }

    public void ReProc()
    {
        BatNet.Instance.SaveAchievements();
        BatNet.Instance.SavePlayerData();
        ProcBack();
    }
}
