/*
 * Action that calls EnableWanderPos on the bound controller and always succeeds in the same tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyActions")]
[TaskDescription("设置漫游点")]
public class EnableWanderPos : Action
{
    [Tooltip("自己ctrl")]
    public SharedControllerBase selfCtrl;

    public override TaskStatus OnUpdate()
    {
        selfCtrl.Value.EnableWanderPos();
        return TaskStatus.Success;
    }
}
