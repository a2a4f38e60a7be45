// Stand-in for TinyJSON (JSON.Load/Dump/ToMap, EncodeOptions), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace TinyJSON
{
    [Flags]
    public enum EncodeOptions
    {
        None = 0,
        NoTypeHints = 1
    }

    public static class JSON
    {
        const string TypeHintName = "@type";
        static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        // JSON null comes back as a null Variant; invalid text throws.
        public static Variant Load(string json)
        {
            if (json == null) throw new ArgumentNullException("json");
            using (JsonDocument doc = JsonDocument.Parse(json, Options))
                return ToVariant(doc.RootElement);
        }

        static Variant ToVariant(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new ProxyObject();
                    foreach (JsonProperty p in e.EnumerateObject()) obj.Set(p.Name, ToVariant(p.Value));
                    return obj;
                case JsonValueKind.Array:
                    var arr = new ProxyArray();
                    foreach (JsonElement item in e.EnumerateArray()) arr.Add(ToVariant(item));
                    return arr;
                case JsonValueKind.String: return new ProxyString(e.GetString());
                case JsonValueKind.Number: return new ProxyNumber(e.GetRawText());
                case JsonValueKind.True: return new ProxyBoolean(true);
                case JsonValueKind.False: return new ProxyBoolean(false);
                default: return null;
            }
        }

        // The public fields and read/write properties of an object as a name -> value map (entries copied for a dictionary).
        public static Dictionary<string, object> ToMap(object obj)
        {
            if (obj == null) return null;
            var map = new Dictionary<string, object>();
            if (obj is IDictionary dict)
            {
                foreach (DictionaryEntry entry in dict) map[entry.Key.ToString()] = entry.Value;
                return map;
            }
            foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                map[f.Name] = f.GetValue(obj);
            foreach (PropertyInfo p in EncodedProperties(obj.GetType()))
                map[p.Name] = p.GetValue(obj);
            return map;
        }

        internal static IEnumerable<PropertyInfo> EncodedProperties(Type t)
        {
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null && p.GetSetMethod() != null)
                    yield return p;
        }

        // Writes one line of JSON. Unless NoTypeHints is set, each plain object begins with "@type": its type name.
        public static string Dump(object data, EncodeOptions options)
        {
            var sb = new StringBuilder();
            Write(sb, data, (options & EncodeOptions.NoTypeHints) == 0);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, object value, bool typeHints)
        {
            switch (value)
            {
                case null: sb.Append("null"); return;
                case ProxyNumber n: sb.Append(n.Text); return;
                case ProxyString s: WriteString(sb, s.AsString()); return;
                case ProxyBoolean b: sb.Append(b.AsString()); return;
                case ProxyObject o:
                    {
                        sb.Append('{');
                        bool first = true;
                        foreach (KeyValuePair<string, Variant> kv in o) first = WriteMember(sb, first, kv.Key, kv.Value, typeHints);
                        sb.Append('}');
                        return;
                    }
                case string str: WriteString(sb, str); return;
                case char c: WriteString(sb, c.ToString()); return;
                case bool bo: sb.Append(bo ? "true" : "false"); return;
                case Enum en: WriteString(sb, en.ToString()); return;
                case float f: sb.Append(f.ToString("R", CultureInfo.InvariantCulture)); return;
                case double d: sb.Append(d.ToString("R", CultureInfo.InvariantCulture)); return;
                case IDictionary dict:
                    {
                        sb.Append('{');
                        bool first = true;
                        foreach (DictionaryEntry entry in dict) first = WriteMember(sb, first, entry.Key.ToString(), entry.Value, typeHints);
                        sb.Append('}');
                        return;
                    }
                case IEnumerable list:
                    {
                        sb.Append('[');
                        bool first = true;
                        foreach (object item in list)
                        {
                            if (!first) sb.Append(',');
                            first = false;
                            Write(sb, item, typeHints);
                        }
                        sb.Append(']');
                        return;
                    }
            }
            Type t = value.GetType();
            if (t.IsPrimitive || value is decimal)
            {
                sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                return;
            }
            sb.Append('{');
            bool firstMember = true;
            if (typeHints) firstMember = WriteMember(sb, true, TypeHintName, t.FullName, typeHints);
            foreach (FieldInfo fi in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                firstMember = WriteMember(sb, firstMember, fi.Name, fi.GetValue(value), typeHints);
            foreach (PropertyInfo pi in EncodedProperties(t))
                firstMember = WriteMember(sb, firstMember, pi.Name, pi.GetValue(value), typeHints);
            sb.Append('}');
        }

        static bool WriteMember(StringBuilder sb, bool first, string name, object value, bool typeHints)
        {
            if (!first) sb.Append(',');
            WriteString(sb, name);
            sb.Append(':');
            Write(sb, value, typeHints);
            return false;
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"').Append(JsonEncodedText.Encode(s, JavaScriptEncoder.UnsafeRelaxedJsonEscaping).Value).Append('"');
        }
    }
}
