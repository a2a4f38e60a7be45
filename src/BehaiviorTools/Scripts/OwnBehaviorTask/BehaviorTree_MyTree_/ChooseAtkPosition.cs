/*
 * Behavior Designer action that calls ChooseAtkPos on the bound controller and always reports
 * success in the same tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyActions")]
[TaskDescription("随机选择一个在攻击范围内的点")]
public class ChooseAtkPosition : Action
{
    [Tooltip("自己ctrl")]
    public SharedControllerBase selfCtrl;

    public override TaskStatus OnUpdate()
    {
        selfCtrl.Value.ChooseAtkPos();
        return TaskStatus.Success;
    }
}
