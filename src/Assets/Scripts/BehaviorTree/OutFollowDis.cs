/*
 * Condition reporting whether the wander point lies beyond the follow distance; merCtrl must hold
 * a ControllerEnemy, since the as-cast otherwise yields null and the call throws.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


[TaskCategory("MyConditionals")]
[TaskDescription("判漫游点是否超出跟随范围")]
public class OutFollowDis : Conditional {
    [Tooltip("自己ctrl")]
    public SharedControllerBase merCtrl;
    public override TaskStatus OnUpdate() {
        if ((merCtrl.Value as ControllerEnemy).isWanderOutFollowDis()) {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;

    }
}
