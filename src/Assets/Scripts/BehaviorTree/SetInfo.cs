/*
 * Action that stores the ControllerBase on this task's own game object in SelfCtrl so tasks
 * sharing that variable can use it; always succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

[TaskCategory("MyActions")]
[TaskDescription("设置怪物的基本属性")]
public class SetInfo : Action {
    [Tooltip("自己ctrl")]
    public SharedControllerBase SelfCtrl;

    public override TaskStatus OnUpdate()
    {
        SelfCtrl.Value= transform.gameObject.GetComponent<ControllerBase>();
        return TaskStatus.Success;
    }
}
