/*
 * Callbacks run on entering and leaving an Animator state.
 */
using UnityEngine;


public interface IStateChange
{
    void StateEnter(AnimatorStateInfo stateInfo);

    void StateExit(AnimatorStateInfo stateInfo);
}
