// Stand-in for Unity's Animator: a plain state machine described in the layout (states, how long each lasts,
// where it goes after, what a trigger or parameter enters), calling StateMachineBehaviours on state changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal class State { public string name; public float length = 1f; public bool loop; public string next; }
        internal readonly List<State> states = new List<State>();
        internal class Rule { public string param, value, from, to; }
        internal readonly List<Rule> rules = new List<Rule>();
        internal readonly List<string> behaviours = new List<string>();

        internal void ParseLine(string text)
        {
            var w = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w[0] == "behaviour") behaviours.Add(w[1]);
            else if (w[0] == "on")
            {
                int eq = w[1].IndexOf('=');
                rules.Add(new Rule
                {
                    param = eq < 0 ? w[1] : w[1].Substring(0, eq), value = eq < 0 ? null : w[1].Substring(eq + 1),
                    from = w[2] == "in" ? w[3] : null, to = w[w.Length - 1]
                });
            }
            else if (w[0] == "state")
            {
                var s = new State { name = w[1] };
                for (int i = 2; i < w.Length; i++)
                {
                    if (w[i] == "loop") s.loop = true;
                    else if (w[i] == "->") s.next = w[++i];
                    else s.length = float.Parse(w[i], CultureInfo.InvariantCulture);
                }
                states.Add(s);
            }
        }
        internal State Get(string name) { return states.FirstOrDefault(s => s.name == name); }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool loop { get; internal set; }
        public bool IsName(string name) { return stateName == name || (stateName != null && name.EndsWith("." + stateName)); }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        static readonly List<Animator> all = new List<Animator>();
        RuntimeAnimatorController mController;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] StateMachineBehaviour[] mSmbs;   // each Animator (and each clone) has its own, as in Unity
        StateMachineBehaviour[] smbs
        {
            get
            {
                return mSmbs ?? (mSmbs = mController == null ? new StateMachineBehaviour[0]
                    : mController.behaviours.Select(n => (StateMachineBehaviour)ScriptableObject.CreateInstance(Engine.FindType(n))).ToArray());
            }
        }
        RuntimeAnimatorController.State current;
        float stateTime;

        public Animator() { all.Add(this); }
        public float speed { get; set; } = 1f;
        /// <summary>The layout assigns the controller here (anim:NAME).</summary>
        public RuntimeAnimatorController controller
        {
            get { return mController; }
            set
            {
                mController = value; current = null; mSmbs = null;
            }
        }


        public T GetBehaviour<T>() where T : StateMachineBehaviour { return smbs.OfType<T>().FirstOrDefault(); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            EnsureState();
            return Info();
        }

        AnimatorStateInfo Info()
        {
            if (current == null) return new AnimatorStateInfo();
            return new AnimatorStateInfo { stateName = current.name, length = current.length, loop = current.loop, normalizedTime = current.length > 0 ? stateTime / current.length : 0f };
        }

        void EnsureState()
        {
            if (current == null && mController != null && mController.states.Count > 0) Enter(mController.states[0]);
        }

        void Enter(RuntimeAnimatorController.State s)
        {
            if (current != null) { var old = Info(); foreach (var b in smbs) b.OnStateExit(this, old, 0); }
            current = s; stateTime = 0f;
            var info = Info();
            foreach (var b in smbs) b.OnStateEnter(this, info, 0);
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (mController == null) return;
            var s = mController.Get(stateName.Contains(".") ? stateName.Substring(stateName.LastIndexOf('.') + 1) : stateName);
            if (s == null) { Debug.LogWarning("Animator.Play: no state " + stateName); return; }
            Enter(s);
            stateTime = normalizedTime * s.length;
        }

        public void SetTrigger(string name) { parameters[name] = true; Check(name, null); }
        public void SetBool(string name, bool value) { parameters[name] = value; Check(name, value ? "true" : "false"); }
        public void SetInteger(string name, int value) { parameters[name] = value; Check(name, value.ToString()); }

        void Check(string name, string value)
        {
            if (mController == null) return;
            EnsureState();
            foreach (var r in mController.rules)
            {
                if (r.param != name || r.value != value || (r.from != null && r.from != current.name)) continue;
                // a trigger is used up; a parameter's transition does not enter the state it is already in
                if (value == null) parameters.Remove(name);
                else if (current.name == r.to) return;
                var s = mController.Get(r.to);
                if (s != null) Enter(s);
                return;
            }
        }

        internal static void TickAll()
        {
            all.RemoveAll(a => a.destroyed);
            foreach (var a in all.ToArray())
                if (a.enabled && a.gameObject != null && a.gameObject.activeInHierarchy && a.mController != null) a.Tick(Time.deltaTime * a.speed);
        }

        void Tick(float dt)
        {
            EnsureState();
            if (current == null) return;
            stateTime += dt;
            var info = Info();
            foreach (var b in smbs) b.OnStateUpdate(this, info, 0);
            if (!current.loop && current.next != null && stateTime >= current.length)
            {
                var next = mController.Get(current.next);
                if (next != null) Enter(next);
            }
        }
    }
}
