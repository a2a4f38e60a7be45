// Stand-in for Behavior Designer's serialized trees: reads plain definitions Resources/AI/<Name>.bt into ExternalBehaviorTree assets and builds a Behavior's own tasks from them.
//
// A .bt file is JSON (// comments and trailing commas allowed):
// {
//   "variables": [                                     // the tree's shared variables (optional)
//     { "name": "SelfCtrl", "type": "SharedControllerBase" },
//     { "name": "isIdel",   "type": "SharedBool", "value": false }
//   ],
//   "root": {                                          // one task; parents nest theirs in "children"
//     "task": "Repeater", "repeatForever": true,
//     "children": [
//       { "task": "Sequence", "children": [
//         { "task": "SetInfo", "SelfCtrl": "{SelfCtrl}" },
//         { "task": "Wait", "waitTime": 0.5 }
//       ] }
//     ]
//   }
// }
// "task" and "type" name a class (short or full name): a Task or SharedVariable subclass of this
// stand-in (BehaviorDesigner.Runtime) or of the game (Assembly-CSharp). Every other key of a task
// names one of its fields. A Shared* field takes "{VarName}", bound to that tree variable (all tasks
// naming it share one object), or a literal, giving the task a variable of its own; Shared* fields
// left out get a fresh variable. Other fields take literals: numbers, true/false, strings, enum
// names (or numbers), arrays, and [x, y] / [x, y, z] for vectors. Literal values of variables are
// written the same way; variables without "value" start at their type's default.
// Each Behavior given the asset builds fresh task and variable objects (calling OnAwake on each
// task) when it first starts, and again on a restart when ResetValuesOnRestart is set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner
{
    public static class TreeLoader
    {
        [RuntimeInitializeOnLoadMethod]
        static void Register() { Resources.RegisterImporter(".bt", Import); }

        /// <summary>Reads one definition into an ExternalBehaviorTree named after the path's last part.</summary>
        public static UnityEngine.Object Import(string path, string text)
        {
            TreeDefinition def;
            try { def = TreeDefinition.Parse(text); }
            catch (Exception e) { throw new FormatException("Behavior tree " + path + ": " + e.Message, e); }
            var asset = ScriptableObject.CreateInstance<ExternalBehaviorTree>();
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            asset.Definition = def;
            return asset;
        }
    }

    internal sealed class TreeInstance
    {
        internal Task Root;
        internal readonly List<Task> Tasks = new List<Task>();
        internal readonly Dictionary<string, SharedVariable> Variables = new Dictionary<string, SharedVariable>();
    }

    internal sealed class TreeDefinition
    {
        sealed class VarDef { public string Name; public Type Type; public JsonElement? Value; }
        sealed class NodeDef
        {
            public Type Type;
            public readonly List<KeyValuePair<FieldInfo, JsonElement>> Fields = new List<KeyValuePair<FieldInfo, JsonElement>>();
            public readonly List<NodeDef> Children = new List<NodeDef>();
        }

        readonly List<VarDef> vars = new List<VarDef>();
        NodeDef root;

        internal static TreeDefinition Parse(string text)
        {
            var opts = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            var doc = JsonDocument.Parse(text, opts).RootElement.Clone();
            var def = new TreeDefinition();
            JsonElement e;
            if (doc.TryGetProperty("variables", out e))
                foreach (var v in e.EnumerateArray())
                {
                    var vd = new VarDef { Name = v.GetProperty("name").GetString(), Type = Resolve(v.GetProperty("type").GetString(), typeof(SharedVariable)) };
                    JsonElement val;
                    if (v.TryGetProperty("value", out val))
                    {
                        vd.Value = val;
                        Literal(val, ((SharedVariable)Activator.CreateInstance(vd.Type, true)).ValueType);
                    }
                    if (def.vars.Any(x => x.Name == vd.Name)) throw new FormatException("variable " + vd.Name + " is declared twice");
                    def.vars.Add(vd);
                }
            if (!doc.TryGetProperty("root", out e)) throw new FormatException("no \"root\" task");
            def.root = def.ParseNode(e);
            return def;
        }

        NodeDef ParseNode(JsonElement e)
        {
            JsonElement name;
            if (!e.TryGetProperty("task", out name)) throw new FormatException("a task without \"task\": " + e.GetRawText());
            var node = new NodeDef { Type = Resolve(name.GetString(), typeof(Task)) };
            foreach (var p in e.EnumerateObject())
            {
                if (p.Name == "task") continue;
                if (p.Name == "children")
                {
                    if (!typeof(ParentTask).IsAssignableFrom(node.Type)) throw new FormatException(node.Type.Name + " takes no children");
                    foreach (var c in p.Value.EnumerateArray()) node.Children.Add(ParseNode(c));
                    int max = ((ParentTask)Activator.CreateInstance(node.Type, true)).MaxChildren();
                    if (node.Children.Count > max) throw new FormatException(node.Type.Name + " takes at most " + max + " children");
                    continue;
                }
                var f = FindField(node.Type, p.Name);
                if (f == null) throw new FormatException(node.Type.Name + " has no field " + p.Name);
                string bound = Binding(p.Value);
                if (typeof(SharedVariable).IsAssignableFrom(f.FieldType) && bound != null)
                {
                    var v = vars.FirstOrDefault(x => x.Name == bound);
                    if (v == null) throw new FormatException(node.Type.Name + "." + f.Name + " names unknown variable " + bound);
                    if (!f.FieldType.IsAssignableFrom(v.Type)) throw new FormatException(node.Type.Name + "." + f.Name + " is a " + f.FieldType.Name + ", variable " + bound + " a " + v.Type.Name);
                }
                else Value(p.Value, f.FieldType, null); // checks the literal
                node.Fields.Add(new KeyValuePair<FieldInfo, JsonElement>(f, p.Value));
            }
            return node;
        }

        /// <summary>Fresh variables and tasks for one Behavior; calls each task's OnAwake.</summary>
        internal TreeInstance Build(Behavior owner)
        {
            var inst = new TreeInstance();
            foreach (var v in vars)
            {
                var sv = (SharedVariable)Activator.CreateInstance(v.Type, true);
                sv.Name = v.Name;
                if (v.Value.HasValue) sv.SetValue(Literal(v.Value.Value, sv.ValueType));
                inst.Variables[v.Name] = sv;
            }
            inst.Root = Create(root, owner, inst);
            foreach (var t in inst.Tasks) t.OnAwake();
            return inst;
        }

        Task Create(NodeDef d, Behavior owner, TreeInstance inst)
        {
            var task = (Task)Activator.CreateInstance(d.Type, true);
            task.Bind(owner);
            inst.Tasks.Add(task);
            foreach (var f in d.Fields) f.Key.SetValue(task, Value(f.Value, f.Key.FieldType, inst.Variables));
            for (var t = d.Type; t != typeof(Task); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (typeof(SharedVariable).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.GetValue(task) == null)
                        f.SetValue(task, Activator.CreateInstance(f.FieldType, true));
            var parent = task as ParentTask;
            if (parent != null) foreach (var c in d.Children) parent.Children.Add(Create(c, owner, inst));
            return task;
        }

        static string Binding(JsonElement e)
        {
            if (e.ValueKind != JsonValueKind.String) return null;
            var s = e.GetString();
            return s.Length > 2 && s[0] == '{' && s[s.Length - 1] == '}' ? s.Substring(1, s.Length - 2) : null;
        }

        static object Value(JsonElement e, Type type, Dictionary<string, SharedVariable> variables)
        {
            if (!typeof(SharedVariable).IsAssignableFrom(type)) return Literal(e, type);
            string bound = Binding(e);
            if (bound != null && variables != null) return variables[bound];
            var sv = (SharedVariable)Activator.CreateInstance(type, true);
            sv.SetValue(Literal(e, sv.ValueType));
            return sv;
        }

        static object Literal(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(e.GetDecimal(), t, CultureInfo.InvariantCulture);
            if (e.ValueKind == JsonValueKind.Array)
            {
                var items = e.EnumerateArray().ToArray();
                if (t.IsArray)
                {
                    var a = Array.CreateInstance(t.GetElementType(), items.Length);
                    for (int i = 0; i < items.Length; i++) a.SetValue(Literal(items[i], t.GetElementType()), i);
                    return a;
                }
                var ctor = t.IsValueType ? t.GetConstructor(Enumerable.Repeat(typeof(float), items.Length).ToArray()) : null;
                if (ctor != null) return ctor.Invoke(items.Select(x => (object)x.GetSingle()).ToArray());
            }
            if (t == typeof(object))
                switch (e.ValueKind)
                {
                    case JsonValueKind.String: return e.GetString();
                    case JsonValueKind.True: return true;
                    case JsonValueKind.False: return false;
                    case JsonValueKind.Number: int n; return e.TryGetInt32(out n) ? (object)n : e.GetSingle();
                }
            throw new FormatException("cannot read " + e.GetRawText() + " as " + t.Name);
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        static Type Resolve(string name, Type baseType)
        {
            Type found;
            string key = baseType.Name + ":" + name;
            if (typeCache.TryGetValue(key, out found)) return found;
            var asms = AppDomain.CurrentDomain.GetAssemblies().Where(a => a == baseType.Assembly || a.GetName().Name == "Assembly-CSharp");
            var hits = asms.SelectMany(Types).Where(t => !t.IsAbstract && baseType.IsAssignableFrom(t) && (t.FullName == name || t.Name == name)).ToList();
            var exact = hits.Where(t => t.FullName == name).ToList();
            if (exact.Count == 1) hits = exact;
            if (hits.Count != 1)
                throw new FormatException((hits.Count == 0 ? "no " : "ambiguous ") + baseType.Name + " class " + name);
            return typeCache[key] = hits[0];
        }

        static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }
}
