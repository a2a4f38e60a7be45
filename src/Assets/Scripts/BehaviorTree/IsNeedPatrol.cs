/*
 * Behavior tree condition that succeeds when the shared controller reports it needs to patrol and
 * fails otherwise; selfCtrl must be set beforehand.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyConditionals")]
[TaskDescription("是否需要游走")]
public class IsNeedPatrol : Conditional {
    [Tooltip("自己ctrl")]
    public SharedControllerBase selfCtrl;

    public override TaskStatus OnUpdate() {
        if (selfCtrl.Value.isNeedPatrol()) {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
