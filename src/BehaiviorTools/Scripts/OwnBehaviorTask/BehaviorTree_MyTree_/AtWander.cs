/*
 * Behavior Designer conditional that succeeds when the bound controller's AtWander check is true
 * and fails otherwise, re-evaluated each tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyConditionals")]
[TaskDescription("判断是否到达漫游点")]
public class AtWander : Conditional
{
    [Tooltip("自己ctrl")]
    public SharedControllerBase merCtrl;

    public override TaskStatus OnUpdate()
    {
        if (merCtrl.Value.AtWander())
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
