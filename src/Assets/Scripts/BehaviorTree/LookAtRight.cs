/*
 * Action that turns the controller to face right and reports Success on the same tick, never
 * Running.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyActions")]
[TaskDescription("朝向右边")]
public class LookAtRight : Action {
    [Tooltip("自己ctrl")]
    public SharedControllerBase SelfCtrl;

    public override TaskStatus OnUpdate() {
        SelfCtrl.Value.LookAtRight();
        return TaskStatus.Success;
    }
}
