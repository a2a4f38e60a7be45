// Stand-in for Behavior Designer's Behavior/BehaviorTree components and ExternalBehavior(Tree) assets: runs a tree once a frame from Update, with events and shared variables.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    /// <summary>A tree asset: holds the definition read from Resources; each Behavior it is assigned to builds its own tasks from it.</summary>
    public abstract class ExternalBehavior : ScriptableObject
    {
        internal BehaviorDesigner.TreeDefinition Definition;
    }

    public class ExternalBehaviorTree : ExternalBehavior { }

    public abstract class Behavior : MonoBehaviour
    {
        ExternalBehavior external;
        // Runtime state; reset in Awake, so a clone of a running object starts afresh.
        BehaviorDesigner.TreeInstance tree;
        Dictionary<string, List<System.Delegate>> events = new Dictionary<string, List<System.Delegate>>();
        bool running, paused, hasRun;
        int tick, runId;

        public bool StartWhenEnabled { get; set; } = true;
        public bool RestartWhenComplete { get; set; }
        public bool ResetValuesOnRestart { get; set; }
        public string BehaviorName { get; set; } = "Behavior";

        public ExternalBehavior ExternalBehavior
        {
            get { return external; }
            set
            {
                bool wasRunning = running;
                if (running) DisableBehavior();
                external = value;
                tree = null;
                hasRun = false;
                events.Clear();
                if (wasRunning) EnableBehavior();
            }
        }

        protected virtual void Awake()
        {
            tree = null;
            events = new Dictionary<string, List<System.Delegate>>();
            running = paused = hasRun = false;
        }

        protected virtual void OnEnable() { if (StartWhenEnabled) EnableBehavior(); }
        protected virtual void OnDisable() { DisableBehavior(); }
        protected virtual void OnDestroy() { DisableBehavior(); }

        protected virtual void Update()
        {
            if (!running || paused) return;
            int run = runId;
            var s = tree.Root.Run(++tick);
            if (s == TaskStatus.Running || run != runId) return; // still running, or stopped/restarted by a task
            running = false;
            foreach (var t in tree.Tasks) t.OnBehaviorComplete();
            if (RestartWhenComplete) Begin();
        }

        public void EnableBehavior()
        {
            if (paused)
            {
                paused = false;
                tree.Root.Pause(false);
                return;
            }
            if (running || external == null || external.Definition == null) return;
            Begin();
        }

        public void DisableBehavior(bool pause = false)
        {
            if (!running) return;
            if (pause)
            {
                if (!paused) { paused = true; tree.Root.Pause(true); }
                return;
            }
            paused = running = false;
            runId++;
            tree.Root.Abort();
        }

        void Begin()
        {
            if (tree == null || (hasRun && ResetValuesOnRestart)) Build();
            running = hasRun = true;
            runId++;
        }

        void Build()
        {
            events.Clear();
            tree = external.Definition.Build(this);
        }

        bool EnsureBuilt()
        {
            if (tree == null && external != null && external.Definition != null) Build();
            return tree != null;
        }

        // ---- events ----
        void AddHandler(string name, System.Delegate handler)
        {
            List<System.Delegate> list;
            if (!events.TryGetValue(name, out list)) events[name] = list = new List<System.Delegate>();
            list.Add(handler);
        }

        void RemoveHandler(string name, System.Delegate handler)
        {
            List<System.Delegate> list;
            if (events.TryGetValue(name, out list)) list.Remove(handler);
        }

        System.Delegate[] Handlers(string name)
        {
            List<System.Delegate> list;
            return events.TryGetValue(name, out list) ? list.ToArray() : new System.Delegate[0];
        }

        public void RegisterEvent(string name, System.Action handler) { AddHandler(name, handler); }
        public void RegisterEvent<T>(string name, System.Action<T> handler) { AddHandler(name, handler); }
        public void UnregisterEvent(string name, System.Action handler) { RemoveHandler(name, handler); }
        public void UnregisterEvent<T>(string name, System.Action<T> handler) { RemoveHandler(name, handler); }

        public void SendEvent(string name)
        {
            foreach (var d in Handlers(name)) { var a = d as System.Action; if (a != null) a(); }
        }

        public void SendEvent<T>(string name, T arg)
        {
            foreach (var d in Handlers(name)) { var a = d as System.Action<T>; if (a != null) a(arg); }
        }

        // ---- variables and tasks ----
        public SharedVariable GetVariable(string name)
        {
            SharedVariable v;
            return EnsureBuilt() && tree.Variables.TryGetValue(name, out v) ? v : null;
        }

        public void SetVariable(string name, SharedVariable item)
        {
            var v = GetVariable(name);
            if (v != null) v.SetValue(item.GetValue());
            else if (EnsureBuilt()) { item.Name = name; tree.Variables[name] = item; }
        }

        public void SetVariableValue(string name, object value)
        {
            var v = GetVariable(name);
            if (v == null) throw new System.ArgumentException("Behavior " + BehaviorName + " has no variable " + name);
            v.SetValue(value);
        }

        public T FindTask<T>() where T : Task
        {
            if (!EnsureBuilt()) return null;
            foreach (var t in tree.Tasks) if (t is T) return (T)t;
            return null;
        }
    }

    public class BehaviorTree : Behavior { }
}
