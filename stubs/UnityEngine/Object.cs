// Stand-in for Unity's Object: names, ids, Instantiate, Destroy, DontDestroyOnLoad and Find*, as the game uses them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        internal int id = nextId++;
        internal bool destroyed;
        string mName;

        public virtual string name { get { return mName; } set { mName = value; } }
        public HideFlags hideFlags { get; set; }
        /// <summary>Instantiate of a non-GameObject (an asset): a shallow copy with its own identity.</summary>
        internal Object ShallowCopy() { var o = (Object)MemberwiseClone(); o.id = nextId++; o.destroyed = false; return o; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override int GetHashCode() { return id; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(b, null)) return !Alive(a);
            if (ReferenceEquals(a, null)) return !Alive(b);
            return false;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }

        // ---- creation ----
        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false); }
        public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Clone(original, parent, instantiateInWorldSpace); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        static Transform TransformOf(Object o)
        {
            var go = o as GameObject;
            if (go != null) return go.transform;
            var c = o as Component;
            return c != null ? c.transform : null;
        }

        // ---- destruction: at the end of the frame, as in Unity ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            if (t <= 0f) Engine.QueueDestroy(obj);
            else Engine.After(t, () => Engine.QueueDestroy(obj));
        }
        public static void DestroyImmediate(Object obj) { if (!ReferenceEquals(obj, null)) Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            var t = TransformOf(target);
            if (t != null) t.root.gameObject.dontDestroy = true;
        }

        // ---- finding ----
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) found.Add(c);
            }
            return found.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
    }

    [Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
}
