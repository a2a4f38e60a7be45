/*
 * Conditional that succeeds when the shared bool isIdel is true and fails when it is false.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyConditionals")]
[TaskDescription("是否触发待机行为")]
public class IsIdleOrRun : Conditional
{
    public SharedBool isIdel;

    public override TaskStatus OnUpdate()
    {
        return (isIdel.Value ? TaskStatus.Success : TaskStatus.Failure);
    }
}
