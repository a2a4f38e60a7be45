/*
 * Action that hands movement toward the wander point to the controller's MoveToWanderPos and
 * reports Success every tick, whether or not the point is reached.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


[TaskCategory("MyActions")]
[TaskDescription("移动至漫游点")]
public class MoveToWander : Action {
    [Tooltip("自己ctrl")]
    public SharedControllerBase merCtrl;

    public override TaskStatus OnUpdate() {
        merCtrl.Value.MoveToWanderPos();
        return TaskStatus.Success;
    }

}
