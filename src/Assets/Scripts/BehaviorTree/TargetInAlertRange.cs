/*
 * Condition that fails when the horizontal gap to the target exceeds AtkDis*2 + target VolumeX/2,
 * ignoring height; e.g. AtkDis 2 and VolumeX 4 give 6, and a gap of exactly 6 still succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


[TaskCategory("MyConditionals")]
[TaskDescription("判断目标是否在警觉范围内")]
public class TargetInAlertRange : Conditional {
    [Tooltip("自己ctrl")]
    public SharedControllerBase SelfCtrl;
    
    public override TaskStatus OnUpdate() {
        if (Mathf.Abs((SelfCtrl.Value.GetPosition() - SelfCtrl.Value.TargetCtrl.GetPosition()).x) > SelfCtrl.Value.AtkDis*2 + SelfCtrl.Value.TargetCtrl.VolumeX/2)
        {
            return TaskStatus.Failure;
        }
        else {
            return TaskStatus.Success;
        }
        
    }
}
