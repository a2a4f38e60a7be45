// Stand-in for Behavior Designer's task model (Task, Action, Conditional, ParentTask, Composite, Decorator, TaskStatus, task attributes), written from the game's callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category) { Category = category; }
        public string Category { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskDescriptionAttribute : Attribute
    {
        public TaskDescriptionAttribute(string description) { Description = description; }
        public string Description { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { Tooltip = tooltip; }
        public string Tooltip { get; private set; }
    }

    public abstract class Task
    {
        protected GameObject gameObject;
        protected Transform transform;
        public Behavior Owner { get; private set; }

        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
        public virtual void OnEnd() { }
        public virtual void OnPause(bool paused) { }
        public virtual void OnBehaviorComplete() { }
        public virtual void OnReset() { }

        // Runtime state, driven by the owning Behavior's tick.
        internal bool active;
        internal int lastTick = -1;

        internal void Bind(Behavior owner)
        {
            Owner = owner;
            gameObject = owner.gameObject;
            transform = owner.transform;
        }

        internal TaskStatus Run(int tick)
        {
            if (!active) { active = true; Begin(); OnStart(); }
            lastTick = tick;
            var s = Step(tick);
            if (!active) return s; // aborted by the tree being stopped meanwhile
            if (s == TaskStatus.Inactive) s = TaskStatus.Failure;
            if (s != TaskStatus.Running) { active = false; OnEnd(); }
            return s;
        }

        internal virtual void Begin() { }
        internal virtual TaskStatus Step(int tick) { return OnUpdate(); }
        internal virtual void Abort() { if (active) { active = false; OnEnd(); } }
        internal virtual void Pause(bool paused) { if (active) OnPause(paused); }
    }

    public abstract class Action : Task { }

    public abstract class Conditional : Task { }

    public abstract class ParentTask : Task
    {
        public List<Task> Children { get; } = new List<Task>();
        Task runningChild;
        int executed;

        public virtual int MaxChildren() { return int.MaxValue; }
        // By default a parent runs one child (chosen by CurrentChildIndex) and ends with its status.
        public virtual bool CanExecute() { return executed == 0; }
        public virtual int CurrentChildIndex() { return 0; }
        public virtual void OnChildStarted() { }
        public virtual void OnChildExecuted(TaskStatus childStatus) { }
        public virtual TaskStatus OverrideStatus(TaskStatus status) { return status; }

        internal override void Begin() { runningChild = null; executed = 0; }

        internal override TaskStatus Step(int tick)
        {
            var last = TaskStatus.Inactive;
            while (true)
            {
                var child = runningChild;
                if (child == null)
                {
                    if (!CanExecute()) break;
                    int i = CurrentChildIndex();
                    if (i < 0 || i >= Children.Count) break;
                    child = Children[i];
                    if (child.lastTick == tick) return TaskStatus.Running; // a task runs at most once a frame
                    OnChildStarted();
                }
                last = child.Run(tick);
                if (!active) return last;
                if (last == TaskStatus.Running) { runningChild = child; return TaskStatus.Running; }
                runningChild = null;
                executed++;
                OnChildExecuted(last);
            }
            return OverrideStatus(last);
        }

        internal override void Abort()
        {
            runningChild = null;
            foreach (var c in Children) c.Abort();
            base.Abort();
        }

        internal override void Pause(bool paused)
        {
            foreach (var c in Children) c.Pause(paused);
            base.Pause(paused);
        }
    }

    public abstract class Composite : ParentTask { }

    public abstract class Decorator : ParentTask
    {
        public override int MaxChildren() { return 1; }
    }
}
