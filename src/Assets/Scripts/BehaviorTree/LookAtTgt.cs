/*
 * Action that faces the controller toward its current target's position and succeeds immediately;
 * TargetCtrl must be non-null, since its position is read without a check.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

[TaskCategory("MyActions")]
[TaskDescription("朝向目标")]
public class LookAtTgt : Action {
    [Tooltip("自己ctrl")]
    public SharedControllerBase SelfCtrl;
    
    public override TaskStatus OnUpdate() {
        SelfCtrl.Value.LookAtPos(SelfCtrl.Value.TargetCtrl.GetPosition());
        return TaskStatus.Success;
    }
}
