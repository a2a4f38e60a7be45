/*
 * Conditional that mirrors the controller's isAtking flag, succeeding while it is true and failing
 * otherwise, re-evaluated each tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyConditionals")]
[TaskDescription("判断是否在攻击状态")]
public class IsAtking : Conditional
{
    [Tooltip("自己ctrl")]
    public SharedControllerBase selfCtrl;

    public override TaskStatus OnUpdate()
    {
        if (selfCtrl.Value.isAtking)
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
