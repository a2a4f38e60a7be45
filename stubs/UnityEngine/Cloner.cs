// Stand-in for Unity's Instantiate: clones a GameObject hierarchy and copies serialized fields,
// remapping references to objects inside the copied hierarchy, as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static Object Clone(Object original, Transform parent, bool worldSpace)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject;
            var comp = original as Component;
            if (go == null && comp == null) return original.ShallowCopy();
            var sourceRoot = go ?? comp.gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = Engine.Building(() =>
            {
                var copy = CopyHierarchy(sourceRoot, map);
                copy.name = sourceRoot.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
                var t = copy.transform;
                t.localPosition = sourceRoot.transform.localPosition;
                t.localRotation = sourceRoot.transform.localRotation;
                t.localScale = sourceRoot.transform.localScale;
                if (parent != null)
                {
                    if (worldSpace) t.SetParent(parent, true);
                    else { t.mParent = parent; parent.children.Add(t); if (parent.gameObject.placeholder) Mark(copy); }
                }
                return copy;
            }, g => g);
            return go != null ? (Object)clone : map[comp];
        }

        static void Mark(GameObject g) { g.placeholder = true; foreach (Transform c in g.transform) Mark(c.gameObject); }

        static GameObject CopyHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, true)
            {
                tag = src.tag, layer = src.layer, activeSelfFlag = src.activeSelfFlag, placeholder = src.placeholder, absent = src.absent, sceneName = Engine.activeScene
            };
            if (src.transform.GetType() != typeof(Transform)) dst.ReplaceTransform(src.transform.GetType());
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.Attach(dst);
                dst.components.Add(nc);
                var b = c as Behaviour;
                if (b != null) SetEnabledQuiet((Behaviour)nc, b.enabled);
                Engine.ComponentAdded(nc, false);
                map[c] = nc;
            }
            foreach (var child in src.transform.children.ToArray())
            {
                var cc = CopyHierarchy(child.gameObject, map);
                cc.transform.localPosition = child.localPosition;
                cc.transform.localRotation = child.localRotation;
                cc.transform.localScale = child.localScale;
                cc.transform.mParent = dst.transform;
                dst.transform.children.Add(cc.transform);
            }
            return dst;
        }

        static readonly FieldInfo enabledField = typeof(Behaviour).GetField("mEnabled", BindingFlags.Instance | BindingFlags.NonPublic);
        static void SetEnabledQuiet(Behaviour b, bool value) { enabledField.SetValue(b, value); }

        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        /// <summary>Copies what Unity would serialize: public and [SerializeField] fields (every field of a stand-in library's type).</summary>
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (var t = src.GetType(); t != null && Array.IndexOf(engineBases, t) < 0; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f)) continue;
                    f.SetValue(dst, CloneValue(f.GetValue(src), f.GetValue(dst), map, depth));
                }
        }

        /// <summary>What Unity's serializer gives a new component: empty arrays, lists and strings, and new
        /// [Serializable] objects, in place of null, for every serialized field of the game's types.</summary>
        internal static void SerializedDefaults(object o, int depth = 0)
        {
            for (var t = o.GetType(); t != null && t.Assembly == Engine.gameAssembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f) || f.GetValue(o) != null) continue;
                    var ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
                    else if (depth < 7 && ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                        && !typeof(IDictionary).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var v = Activator.CreateInstance(ft);
                        SerializedDefaults(v, depth + 1);
                        f.SetValue(o, v);
                    }
                }
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) return true;
            return f.DeclaringType.Assembly != Engine.gameAssembly;
        }

        static object CloneValue(object v, object fresh, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            var uo = v as Object;
            if (uo != null) { Object m; return map.TryGetValue(uo, out m) ? m : uo; }
            var type = v.GetType();
            if (type.IsValueType || v is string) return v;
            if (depth > 7) return fresh;
            var arr = v as Array;
            if (arr != null)
            {
                var na = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CloneValue(arr.GetValue(i), arr.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) nl.Add(CloneValue(e, e, map, depth + 1));
                return nl;
            }
            if (type.IsSerializable && !(v is Delegate) && !(v is IDictionary) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = Activator.CreateInstance(type);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return fresh ?? v;
        }
    }
}
