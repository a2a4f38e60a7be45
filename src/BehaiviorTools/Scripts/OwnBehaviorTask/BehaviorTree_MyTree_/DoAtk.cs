/*
 * Action that triggers the bound controller's DoAtk and reports success immediately, whatever the
 * attack does.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyActions")]
[TaskDescription("攻击目标")]
public class DoAtk : Action
{
    [Tooltip("自己ctrl")]
    public SharedControllerBase selfCtrl;

    public override TaskStatus OnUpdate()
    {
        selfCtrl.Value.DoAtk();
        return TaskStatus.Success;
    }
}
