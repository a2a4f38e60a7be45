// Stand-in for Unity's GameObject: components, activation, tags, Find and messages.
// A placeholder object stands for missing scene or prefab content: GetComponent of a concrete type adds it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform mTransform;
        internal bool activeSelfFlag = true;
        internal bool dontDestroy;
        /// <summary>Stands for missing scene or prefab content (lenient, see DESIGN.md).</summary>
        internal bool placeholder;
        /// <summary>Types the layout says this placeholder lacks ("-Type"): GetComponent answers null for them.</summary>
        internal HashSet<Type> absent;
        /// <summary>A loaded prefab: not in any scene, gets no messages.</summary>
        internal bool isAsset;
        /// <summary>The layout's scene this object was made for (roots only matter).</summary>
        internal string sceneName;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool register, Transform transformInstance = null)
        {
            this.name = name;
            mTransform = transformInstance ?? new Transform();
            mTransform.Attach(this);
            components.Add(mTransform);
            sceneName = Engine.activeScene;
            if (register) Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return mTransform; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (var t = mTransform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.HierarchyActivation(this, now);
        }
        public void SetActiveRecursively(bool state) { SetActive(state); foreach (Transform c in transform) c.gameObject.SetActiveRecursively(state); }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return AddComponent(type, null); }
        /// <summary>Adds a component whose serialized fields are set (as its prefab would) before Awake.</summary>
        internal Component AddComponent(Type type, Action<Component> serialized)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform)) return ReplaceTransform(type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Engine.ComponentAdded(c, true, serialized);
            return c;
        }

        /// <summary>uGUI objects carry a RectTransform in place of the Transform.</summary>
        internal Transform ReplaceTransform(Type type)
        {
            if (type.IsInstanceOfType(mTransform)) return mTransform;
            var old = mTransform;
            var nt = (Transform)Activator.CreateInstance(type, true);
            nt.Attach(this);
            nt.CopyFrom(old);
            components[components.IndexOf(old)] = nt;
            mTransform = nt;
            return nt;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            if (placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                && (absent == null || !absent.Contains(type)))
                return AddComponent(type);
            return null;
        }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return Descendants(this, includeInactive).SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Descendants(this, includeInactive).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            for (var t = mTransform; t != null; t = t.parent)
                foreach (var c in t.gameObject.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        internal static IEnumerable<GameObject> Descendants(GameObject root, bool includeInactive)
        {
            if (!includeInactive && !root.activeInHierarchy && !root.isAsset) yield break;
            if (!includeInactive && !root.activeSelfFlag) yield break;
            yield return root;
            foreach (var child in root.mTransform.children.ToArray())
                foreach (var g in Descendants(child.gameObject, includeInactive)) yield return g;
        }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.StartsWith("/")) name = name.Substring(1);
            int slash = name.IndexOf('/');
            if (slash >= 0)
            {
                var rootName = name.Substring(0, slash);
                foreach (var root in Engine.SceneRoots())
                    if (root.name == rootName && root.activeInHierarchy)
                    {
                        var t = root.transform.Find(name.Substring(slash + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }

        // ---- messages ----
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                received |= Messages.Call(mb, methodName, value, true);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
