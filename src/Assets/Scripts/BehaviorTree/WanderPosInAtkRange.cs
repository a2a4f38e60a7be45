/*
 * Condition that maps the controller's isWanderInAtkRange check to Success or Failure; how the
 * wander point is measured against attack range belongs to the controller.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyConditionals")]
[TaskDescription("判断范围内是否有玩家")]
public class WanderPosInAtkRange : Conditional {
    [Tooltip("自己ctrl")]
    public SharedControllerBase SelfCtrl;

    public override TaskStatus OnUpdate() {
        if (SelfCtrl.Value.isWanderInAtkRange()) {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
