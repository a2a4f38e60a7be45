// Stand-in for Unity's Component, Behaviour and MonoBehaviour (coroutines, Invoke), as the game uses them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject mGameObject;
        internal void Attach(GameObject go) { mGameObject = go; }

        public GameObject gameObject { get { return mGameObject; } }
        public virtual Transform transform { get { return mGameObject == null ? null : mGameObject.transform; } }
        public override string name { get { return mGameObject == null ? base.name : mGameObject.name; } set { if (mGameObject != null) mGameObject.name = value; } }
        public bool CompareTag(string t) { return mGameObject.tag == t; }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                Engine.EnabledChanged(this, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();
        internal bool awoken, started, enableCalled;

        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            var co = new Coroutine(this, routine, null);
            coroutines.Add(co);
            co.Resume();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            var co = new Coroutine(this, e, methodName);
            coroutines.Add(co);
            co.Resume();
            return co;
        }
        public void StopCoroutine(string methodName) { foreach (var c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop(); }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) c.Stop(); }

        // ---- Invoke ----
        public void Invoke(string methodName, float time) { invokes.Add(new Engine.Invocation(methodName, Time.time + Math.Max(0f, time), -1f)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Engine.Invocation(methodName, Time.time + Math.Max(0f, time), repeatRate)); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
    }

    /// <summary>Finds and calls the game's message methods (Awake, Update, OnClick...) by reflection.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The most derived method of that name taking argc parameters (-1: the fewest), public or not.</summary>
        public static MethodInfo Find(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (argc < 0 ? n == 0 : n == argc) { found = m; break; }
                    if (argc == 1 && n == 0 && found == null) found = m;
                }
            cache[key] = found;
            return found;
        }

        /// <summary>Calls the message; an IEnumerator result starts a coroutine. Returns whether a receiver was found.</summary>
        public static bool Call(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            var m = Find(mb.GetType(), name, withArg ? 1 : 0);
            if (m == null) return false;
            object result;
            try
            {
                var ps = m.GetParameters();
                result = m.Invoke(mb, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return true;
            }
            var routine = result as IEnumerator;
            if (routine != null) mb.StartCoroutine(routine);
            return true;
        }

        static object Convert(object arg, Type to)
        {
            if (arg == null || to.IsInstanceOfType(arg)) return arg;
            try { return System.Convert.ChangeType(arg, to); } catch { return arg; }
        }
    }
}
