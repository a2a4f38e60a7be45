/*
 * Action that returns Running while the controller's isAtking flag is set and succeeds on the
 * first tick it is clear, holding the tree at this node meanwhile.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


[TaskCategory("MyActions")]
[TaskDescription("保持运行状态直到攻击状态结束")]
public class WaitUntilAtkEnd : Action {
    [Tooltip("自己ctrl")]
    public SharedControllerBase selfCtrl;

    public override TaskStatus OnUpdate()
    {
        if (selfCtrl.Value.isAtking)
        {
            return TaskStatus.Running;
        }
        return TaskStatus.Success;
    }
}
