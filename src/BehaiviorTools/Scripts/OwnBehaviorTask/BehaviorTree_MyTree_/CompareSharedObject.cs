/*
 * Behavior Designer conditional that compares two shared controller variables. Two null values
 * count as equal, and a null first value against a set second value fails. Otherwise the first
 * value's Equals decides. OnReset clears both references, so the task starts unbound.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Basic.SharedVariables
{
    [TaskCategory("Basic/SharedVariable")]
    [TaskDescription("Returns success if the variable value is equal to the compareTo value.")]
    public class CompareSharedController : Conditional
    {
        [Tooltip("The first variable to compare")]
        public SharedControllerBase variable;
        [Tooltip("The variable to compare to")]
        public SharedControllerBase compareTo;

        public override TaskStatus OnUpdate()
        {
            if (variable.Value == null && compareTo.Value != null){
                return TaskStatus.Failure;
            }else if (variable.Value == null && compareTo.Value == null){
                return TaskStatus.Success;
            }
            return (variable.Value.Equals(compareTo.Value)? TaskStatus.Success : TaskStatus.Failure);
        }

        public override void OnReset()
        {
            variable = null;
            compareTo = null;
        }
    }
}
