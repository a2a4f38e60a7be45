/*
 * Condition that maps the controller's isWanderPosEnable check to Success or Failure, so a tree
 * can test the wander point before acting on it.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


[TaskCategory("MyConditionals")]
[TaskDescription("判断漫游点是否有效")]
public class IsWanderPosEnable : Conditional {
    [Tooltip("自己ctrl")]
    public SharedControllerBase selfCtrl;
    public override TaskStatus OnUpdate() {
        if (selfCtrl.Value.isWanderPosEnable()) {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
