/*
 * Condition that turns the controller's isTargetEnable result into Success or Failure; tasks here
 * that read TargetCtrl, such as MoveToTarget, dereference it without a null check.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


[TaskCategory("MyConditionals")]
[TaskDescription("判断目标是否有效")]
public class IsTargetEnable : Conditional {
    [Tooltip("自己ctrl")]
    public SharedControllerBase selfCtrl;
    public override TaskStatus OnUpdate() {
        if (selfCtrl.Value.isTargetEnable()) {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
