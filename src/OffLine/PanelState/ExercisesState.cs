/*
 * Exercises screen state: it builds the panel on its first run and, on close, sends properties
 * with no callback before returning to the world map.
 */
using UnityEngine;

public class ExercisesState : FSMState
{
    UIExercises ui;
    public ExercisesState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.Exercises;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                gameObject = PrefabManager.instance.CreateObject("Exercises", world.GetUIRoot());
                ui = gameObject.GetComponent<UIExercises>();
                // The close callback is ReProc, so the send precedes ProcBack.
                ui.Init(ReProc);
                state = RUN;
                break;
        }
    }

    public void ReProc()
    {
        BatNet.Instance.SendProperty(null);
        ProcBack();
    }
}
