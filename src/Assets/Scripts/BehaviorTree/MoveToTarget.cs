/*
 * Chase action: while horizontally far from the target it walks straight at it, and once
 * horizontally close it only moves vertically to line up.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


[TaskCategory("MyActions")]
[TaskDescription("移动至玩家")]
public class MoveToTarget : Action {
    [Tooltip("自己ctrl")]
    public SharedControllerBase SelfCtrl;

    public override void OnAwake() {
    }
    public override TaskStatus OnUpdate() {
        Vector2 delta = SelfCtrl.Value.GetPosition() - SelfCtrl.Value.TargetCtrl.GetPosition();

        // Close when |dx| < AtkDis + target VolumeX/4; e.g. AtkDis 2 and VolumeX 4 give 3, so a
        // gap of 2.5 switches to vertical moves.
        if (Mathf.Abs(delta.x) < SelfCtrl.Value.AtkDis + SelfCtrl.Value.TargetCtrl.VolumeX / 4f) {
            // A negative delta.y means the target sits higher, so move Up.
            if (delta.y < 0)
            {
                SelfCtrl.Value.MoveLine(ControllerBase.MoveLineType.Up);
            }
            else
            {
                SelfCtrl.Value.MoveLine(ControllerBase.MoveLineType.Down);
            }
        }
        else {
            SelfCtrl.Value.MoveTo(SelfCtrl.Value.TargetCtrl.GetPosition());
        }
        return TaskStatus.Success;
    }

}
