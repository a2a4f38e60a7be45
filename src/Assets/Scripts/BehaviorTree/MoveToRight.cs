/*
 * Action that issues one rightward MoveLine step per tick and succeeds immediately, so continuous
 * movement needs the tree to tick this node repeatedly.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

[TaskCategory("MyActions")]
[TaskDescription("向右移动")]
public class MoveToRight : Action {
    [Tooltip("自己ctrl")]
    public SharedControllerBase SelfCtrl;
    
    public override TaskStatus OnUpdate() {
        SelfCtrl.Value.MoveLine(ControllerBase.MoveLineType.Right);
        return TaskStatus.Success;
    }
}
