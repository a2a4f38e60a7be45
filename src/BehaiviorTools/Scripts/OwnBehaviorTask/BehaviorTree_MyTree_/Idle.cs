/*
 * Action that does nothing and succeeds on its first tick, so a branch using it completes at once.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyActions")]
[TaskDescription("A do nothing task. Returns success immediately.")]
public class Idle : Action
{
    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
