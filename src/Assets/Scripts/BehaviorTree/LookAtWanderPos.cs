/*
 * Action that asks the controller to face its wander point and returns Success at once; choosing
 * and validating that point is left to the controller.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

[TaskCategory("MyActions")]
[TaskDescription("朝向目标")]
public class LookAtWanderPos : Action {
    [Tooltip("自己ctrl")]
    public SharedControllerBase merCtrl;
    
    public override TaskStatus OnUpdate() {
        merCtrl.Value.LookAtWanderPos();
        return TaskStatus.Success;
    }
}
