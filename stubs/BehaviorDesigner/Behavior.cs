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


        // ---- events ----
        void AddHandler(string name, System.Delegate handler)
        {
            List<System.Delegate> list;
            if (!events.TryGetValue(name, out list)) events[name] = list = new List<System.Delegate>();
            list.Add(handler);
        }

        System.Delegate[] Handlers(string name)
        {
            List<System.Delegate> list;
            return events.TryGetValue(name, out list) ? list.ToArray() : new System.Delegate[0];
        }

        public void RegisterEvent(string name, System.Action handler) { AddHandler(name, handler); }
        public void RegisterEvent<T>(string name, System.Action<T> handler) { AddHandler(name, handler); }

        public void SendEvent(string name)
        {
            foreach (var d in Handlers(name)) { var a = d as System.Action; if (a != null) a(); }
        }

        public void SendEvent<T>(string name, T arg)
        {
            foreach (var d in Handlers(name)) { var a = d as System.Action<T>; if (a != null) a(arg); }
        }
    }

    public class BehaviorTree : Behavior { }
}
