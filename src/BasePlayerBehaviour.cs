/*
 * Relays animator state enter and exit callbacks to the assigned ControllerPlayer and ignores them
 * until BaseMb is set, in the same way BaseBehaviour does for IStateChange.
 */
using UnityEngine;

public class BasePlayerBehaviour : StateMachineBehaviour
{
    public ControllerPlayer BaseMb;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (BaseMb != null)
        {
            BaseMb.StateEnter(stateInfo);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (BaseMb != null)
        {
            BaseMb.StateExit(stateInfo);
        }
    }
}
