/*
 * Composite that runs child 0 by default and switches when the owner raises OnHurt: with no
 * argument it picks child 1, with an argument that child index.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskCategory("MyComposites")]
[TaskDescription("A composite task that will choose its child based on the latest collision/trigger event.")]
public class TaskTriggerSelector : Composite {
    private int nextTaskIndex = 0;

    public override void OnAwake() {
        Owner.RegisterEvent("OnHurt", ReceivedEvent);
        Owner.RegisterEvent<object>("OnHurt", ReceivedEvent);
    }

    private void ReceivedEvent() {
        nextTaskIndex = 1;
    }

    private void ReceivedEvent(object info) {
        // The unboxing cast needs a boxed int; any other argument type throws.
        nextTaskIndex =(int)info;
    }

    public override int CurrentChildIndex() {
        return nextTaskIndex;
    }

    public override void OnChildExecuted(TaskStatus childStatus) {
        // Resetting after each child sends the next run back to child 0.
        nextTaskIndex = 0;
    }

}
