/*
 * Action that calls DisableWanderPos on the bound controller and always succeeds in the same tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyActions")]
[TaskDescription("使漫游点无效")]
public class DisableWanderPos : Action
{
    [Tooltip("自己ctrl")]
    public SharedControllerBase selfCtrl;

    public override TaskStatus OnUpdate()
    {
        selfCtrl.Value.DisableWanderPos();
        return TaskStatus.Success;
    }
}
