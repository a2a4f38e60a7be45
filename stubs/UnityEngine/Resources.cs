// Stand-in for Unity's Resources and asset types (TextAsset, Texture, Sprite, Material, Shader, AudioClip, Font, ScriptableObject).
// A text file under src/Assets/Resources is a TextAsset; a file an importer claims becomes that importer's asset;
// a prefab the layout describes is built from it; any other asset is missing art: a blank placeholder named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv", ".lua" };
        static readonly Dictionary<string, Func<string, string, Object>> importers = new Dictionary<string, Func<string, string, Object>>();
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>Stand-in hook (not Unity API): files with this extension are turned into assets by the importer (path, text).</summary>
        public static void RegisterImporter(string extension, Func<string, string, Object> importer) { importers[extension] = importer; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var key = path + "|" + systemTypeInstance.FullName;
            Object found;
            if (cache.TryGetValue(key, out found) && found != null) return found;
            found = Find(path, systemTypeInstance);
            if (found != null) cache[key] = found;
            return found;
        }

        static Object Find(string path, Type type)
        {
            string root = Path.Combine(Engine.AssetsPath, "Resources");
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            string file = Path.GetFileName(path);
            if (Directory.Exists(dir))
            {
                foreach (var importer in importers)
                {
                    var f = Path.Combine(dir, file + importer.Key);
                    if (File.Exists(f) && !typeof(TextAsset).IsAssignableFrom(type))
                    {
                        var asset = importer.Value(path, File.ReadAllText(f));
                        if (asset != null) { asset.name = file; return asset; }
                    }
                }
                foreach (var ext in textExtensions)
                {
                    var f = Path.Combine(dir, file + ext);
                    if (File.Exists(f) && (type == typeof(Object) || type == typeof(TextAsset)))
                        return new TextAsset(File.ReadAllBytes(f)) { name = file };
                }
            }
            if (type == typeof(TextAsset)) return null;
            var prefab = Layout.BuildPrefab(path);
            if (prefab != null) return Pick(prefab, type);
            return Placeholder(file, type);
        }

        static Object Pick(GameObject go, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject)) return go;
            if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return Placeholder(go.name, type);
        }

        /// <summary>Missing art: a blank object of the asked type, named after the path's last part.</summary>
        static Object Placeholder(string name, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, true) { placeholder = true, isAsset = true };
                return Pick(go, type);
            }
            if (type.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type type)
        {
            var dir = Path.Combine(Engine.AssetsPath, "Resources", path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).Select(f => Path.GetFileNameWithoutExtension(f)).Distinct()
                .Select(n => Load(path + "/" + n, type)).Where(o => o != null).ToArray();
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }
        internal TextAsset(byte[] data) { this.data = data; }
        public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 64;
        public virtual int height { get; set; } = 64;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; } = new Texture2D();
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(texture.width / pixelsPerUnit, texture.height / pixelsPerUnit, 0f)); } }
        public float pixelsPerUnit { get { return 100f; } }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name)
        {
            int id;
            if (!ids.TryGetValue(name, out id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
        internal Material() { }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    public sealed class MaterialPropertyBlock
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        public void SetFloat(string name, float value) { values[Shader.PropertyToID(name)] = value; }
        public void SetFloat(int id, float value) { values[id] = value; }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        public float GetFloat(int id) { object v; return values.TryGetValue(id, out v) && v is float ? (float)v : 0f; }
        public void SetColor(int id, Color value) { values[id] = value; }
    }

    public class Font : Object { }
}
