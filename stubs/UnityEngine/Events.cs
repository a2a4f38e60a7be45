// Stand-in for Unity's UnityEvent and UnityAction: runtime listeners plus the persistent calls the layout wires in.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        readonly List<KeyValuePair<Object, string>> persistent = new List<KeyValuePair<Object, string>>();
        /// <summary>A call set in the inspector (here: the layout): a method of a component, by name.</summary>
        internal void AddPersistent(Object target, string method) { persistent.Add(new KeyValuePair<Object, string>(target, method)); }
        protected void InvokePersistent(object[] args)
        {
            foreach (var p in persistent.ToArray())
            {
                if (p.Key == null) continue;
                var m = p.Key.GetType().GetMethod(p.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null) { Debug.LogError("UnityEvent: no method " + p.Value + " on " + p.Key.GetType().Name); continue; }
                m.Invoke(p.Key, m.GetParameters().Length == 0 ? null : args);
            }
        }
    }

    [System.Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (var c in calls.ToArray()) c();
        }
    }

    [System.Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
    }
}
