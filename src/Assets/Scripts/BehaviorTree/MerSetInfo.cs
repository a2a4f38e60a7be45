/*
 * Action that fills merCtrl with the ControllerBase on this task's own game object, so later tasks
 * sharing that variable act on this agent; always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

[TaskCategory("MyActions")]
[TaskDescription("设置佣兵的基本属性")]
public class MerSetInfo : Action {
    [Tooltip("自己ctrl")]
    public SharedControllerBase merCtrl;
    
    public override TaskStatus OnUpdate() {
        merCtrl.Value = transform.gameObject.GetComponent<ControllerBase>();
        return TaskStatus.Success;
    }
}
