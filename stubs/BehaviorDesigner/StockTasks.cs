// Stand-in for Behavior Designer's stock tasks trees use: Sequence, Selector, Parallel, Repeater, Inverter, ReturnSuccess, ReturnFailure, Wait, and the Animator's SetTrigger and SetBool.
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Runs its children in order until one fails.")]
    public class Sequence : Composite
    {
        int index;
        TaskStatus status;
        public override void OnStart() { index = 0; status = TaskStatus.Inactive; }
        public override int CurrentChildIndex() { return index; }
        public override bool CanExecute() { return index < Children.Count && status != TaskStatus.Failure; }
        public override void OnChildExecuted(TaskStatus childStatus) { index++; status = childStatus; }
    }

    [TaskDescription("Runs its children in order until one succeeds.")]
    public class Selector : Composite
    {
        int index;
        TaskStatus status;
        public override void OnStart() { index = 0; status = TaskStatus.Inactive; }
        public override int CurrentChildIndex() { return index; }
        public override bool CanExecute() { return index < Children.Count && status != TaskStatus.Success; }
        public override void OnChildExecuted(TaskStatus childStatus) { index++; status = childStatus; }
    }

    [TaskDescription("Runs all children each frame; fails as soon as one fails, succeeds when all have succeeded.")]
    public class Parallel : Composite
    {
        TaskStatus[] states;

        internal override void Begin() { base.Begin(); states = new TaskStatus[Children.Count]; }

        internal override TaskStatus Step(int tick)
        {
            bool allDone = true;
            for (int i = 0; i < Children.Count; i++)
            {
                if (states[i] == TaskStatus.Inactive || states[i] == TaskStatus.Running) states[i] = Children[i].Run(tick);
                if (!active) return states[i];
                if (states[i] == TaskStatus.Failure)
                {
                    foreach (var c in Children) c.Abort();
                    return TaskStatus.Failure;
                }
                if (states[i] != TaskStatus.Success) allDone = false;
            }
            return allDone ? TaskStatus.Success : TaskStatus.Running;
        }
    }

    [TaskDescription("Runs its child count times, or forever; a new run starts the next frame.")]
    public class Repeater : Decorator
    {
        public SharedInt count = 1;
        public SharedBool repeatForever = false;
        public SharedBool endOnFailure = false;
        int runs;
        TaskStatus status;
        public override void OnStart() { runs = 0; status = TaskStatus.Inactive; }
        public override bool CanExecute()
        {
            return (repeatForever.Value || runs < count.Value) && (!endOnFailure.Value || status != TaskStatus.Failure);
        }
        public override void OnChildExecuted(TaskStatus childStatus) { runs++; status = childStatus; }
    }

    [TaskDescription("Turns its child's success into failure and failure into success.")]
    public class Inverter : Decorator
    {
        public override TaskStatus OverrideStatus(TaskStatus status)
        {
            return status == TaskStatus.Success ? TaskStatus.Failure : status == TaskStatus.Failure ? TaskStatus.Success : status;
        }
    }

    [TaskDescription("Succeeds whatever its child returns.")]
    public class ReturnSuccess : Decorator
    {
        public override TaskStatus OverrideStatus(TaskStatus status) { return TaskStatus.Success; }
    }

    [TaskDescription("Fails whatever its child returns.")]
    public class ReturnFailure : Decorator
    {
        public override TaskStatus OverrideStatus(TaskStatus status) { return TaskStatus.Failure; }
    }

    [TaskDescription("Keeps running for waitTime seconds (or a random time between randomWaitMin and randomWaitMax), then succeeds.")]
    public class Wait : Action
    {
        public SharedFloat waitTime = 1f;
        public SharedBool randomWait = false;
        public SharedFloat randomWaitMin = 1f;
        public SharedFloat randomWaitMax = 1f;
        float startTime, duration, pauseTime;

        public override void OnStart()
        {
            startTime = Time.time;
            duration = randomWait.Value ? Random.Range(randomWaitMin.Value, randomWaitMax.Value) : waitTime.Value;
        }

        public override TaskStatus OnUpdate()
        {
            return Time.time - startTime >= duration ? TaskStatus.Success : TaskStatus.Running;
        }

        public override void OnPause(bool paused)
        {
            if (paused) pauseTime = Time.time;
            else startTime += Time.time - pauseTime;
        }
    }
}

namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityAnimator
{
    [TaskDescription("Sets a trigger parameter of the Animator (of targetGameObject, else the tree's own object). Returns success.")]
    public class SetTrigger : Action
    {
        public SharedGameObject targetGameObject;
        public SharedString paramaterName;

        public override TaskStatus OnUpdate()
        {
            var go = targetGameObject == null || targetGameObject.Value == null ? gameObject : targetGameObject.Value;
            go.GetComponent<Animator>().SetTrigger(paramaterName.Value);
            return TaskStatus.Success;
        }
    }

    [TaskDescription("Sets a bool parameter of the Animator (of targetGameObject, else the tree's own object). Returns success.")]
    public class SetBool : Action
    {
        public SharedGameObject targetGameObject;
        public SharedString paramaterName;
        public SharedBool boolValue;

        public override TaskStatus OnUpdate()
        {
            var go = targetGameObject == null || targetGameObject.Value == null ? gameObject : targetGameObject.Value;
            go.GetComponent<Animator>().SetBool(paramaterName.Value, boolValue.Value);
            return TaskStatus.Success;
        }
    }
}
