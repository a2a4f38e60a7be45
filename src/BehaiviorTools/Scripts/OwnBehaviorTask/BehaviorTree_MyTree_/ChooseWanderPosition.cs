/*
 * Action for enemy controllers only: the as cast yields null for any other controller type, and
 * the patrol-point call then throws.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyActions")]
[TaskDescription("计算佣兵巡逻时的漫游点")]
public class ChooseWanderPosition : Action
{
    [Tooltip("自己ctrl")]
    public SharedControllerBase merCtrl;

    public override TaskStatus OnUpdate()
    {
        (merCtrl.Value as ControllerEnemy).ChoosePatrolWanderPos();
        return TaskStatus.Success;
    }
}
