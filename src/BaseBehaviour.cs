/*
 * Forwards animator state enter and exit events to whatever IStateChange is assigned to BaseMb,
 * and does nothing while that field is null.
 */
using UnityEngine;

public class BaseBehaviour : StateMachineBehaviour
{
    public IStateChange BaseMb;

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
