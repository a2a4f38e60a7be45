/*
 * Fruit luck-draw screen state: it builds the panel on its first run, and its close callback only
 * returns to the world map, with no save.
 */
using UnityEngine;

public class FruitLuckDrawState : FSMState
{
    FruitsLuckDraw ui;

    public FruitLuckDrawState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.FruitLuckDraw;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:

                gameObject = PrefabManager.instance.CreateObject("FruitLuckDraw", world.GetUIRoot());
                ui = gameObject.GetComponent<FruitsLuckDraw>();
                ui.Init(ReProc);
                state = RUN;
                break;
        }
    }

    public void ReProc()
    {
        ProcBack();
    }
}
