/*
 * Action that lets the controller pick its attack target through SetTarget and succeeds at once;
 * the selection rules belong to the controller.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

[TaskCategory("MyActions")]
[TaskDescription("选择攻击目标")]
public class SetTargect : Action {
    [Tooltip("自己ctrl")]
    public SharedControllerBase selfCtrl;

    public override TaskStatus OnUpdate() {
        selfCtrl.Value.SetTarget();
        return TaskStatus.Success;
    }
}
