/*
 * Fighting-spirit screen state: it builds the panel on its first run and passes in the player's
 * fight value read at that moment. On close, it saves player data and sends properties before
 * returning to the world map.
 */
using UnityEngine;

public class FightingSpiritState : FSMState
{
    UIFightingSpirit ui;

    public FightingSpiritState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.FightingSpirit;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("FightingSpirit", world.GetUIRoot());
                ui = gameObject.GetComponent<UIFightingSpirit>();
                ui.Init(ReProc, PlayerData.Instance.selfData.GetFight());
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
}
