// Stand-in for TinyJSON (Variant.Make<T>: builds objects by reflection), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace TinyJSON
{
    static class Decoder
    {
        public static object Make(Type t, Variant v)
        {
            if (typeof(Variant).IsAssignableFrom(t)) return v;
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            Type underlying = Nullable.GetUnderlyingType(t);
            if (underlying != null) t = underlying;

            if (t == typeof(object)) return ToPlain(v);
            if (t == typeof(string)) return v.AsString();
            if (t == typeof(bool)) return v.AsBool();
            if (t.IsEnum)
                return v is ProxyNumber ? Enum.ToObject(t, v.AsLong()) : Enum.Parse(t, v.AsString(), true);
            if (t.IsPrimitive || t == typeof(decimal))
            {
                if (t == typeof(float) || t == typeof(double) || t == typeof(decimal))
                    return Convert.ChangeType(v.AsDouble(), t, CultureInfo.InvariantCulture);
                if (t == typeof(char)) return v.AsString()[0];
                return Convert.ChangeType(v.AsLong(), t, CultureInfo.InvariantCulture);
            }

            if (t.IsArray)
            {
                ProxyArray arr = AsArray(v, t);
                Type elem = t.GetElementType();
                Array result = Array.CreateInstance(elem, arr.Count);
                for (int i = 0; i < arr.Count; i++) result.SetValue(Make(elem, arr[i]), i);
                return result;
            }

            if (t.IsGenericType)
            {
                Type def = t.GetGenericTypeDefinition();
                Type[] args = t.GetGenericArguments();
                if (def == typeof(List<>) || def == typeof(IList<>) || def == typeof(IEnumerable<>) || def == typeof(ICollection<>))
                {
                    ProxyArray arr = AsArray(v, t);
                    IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(args[0]));
                    foreach (Variant item in arr) list.Add(Make(args[0], item));
                    return list;
                }
                if (def == typeof(Dictionary<,>) || def == typeof(IDictionary<,>))
                {
                    ProxyObject obj = AsObject(v, t);
                    IDictionary dict = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(args));
                    foreach (KeyValuePair<string, Variant> kv in obj)
                        dict[Make(args[0], new ProxyString(kv.Key))] = Make(args[1], kv.Value);
                    return dict;
                }
            }

            ProxyObject source = AsObject(v, t);
            object instance = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Variant member;
                if (source.TryGetValue(f.Name, out member)) f.SetValue(instance, Make(f.FieldType, member));
            }
            foreach (PropertyInfo p in JSON.EncodedProperties(t))
            {
                Variant member;
                if (source.TryGetValue(p.Name, out member)) p.SetValue(instance, Make(p.PropertyType, member));
            }
            return instance;
        }

        static ProxyArray AsArray(Variant v, Type t)
        {
            ProxyArray arr = v as ProxyArray;
            if (arr == null) throw new InvalidCastException("Cannot make " + t.Name + " from " + v.GetType().Name);
            return arr;
        }

        static ProxyObject AsObject(Variant v, Type t)
        {
            ProxyObject obj = v as ProxyObject;
            if (obj == null) throw new InvalidCastException("Cannot make " + t.Name + " from " + v.GetType().Name);
            return obj;
        }

        static object ToPlain(Variant v)
        {
            switch (v)
            {
                case null: return null;
                case ProxyObject o:
                    var dict = new Dictionary<string, object>();
                    foreach (KeyValuePair<string, Variant> kv in o) dict[kv.Key] = ToPlain(kv.Value);
                    return dict;
                case ProxyArray a:
                    var list = new List<object>();
                    foreach (Variant item in a) list.Add(ToPlain(item));
                    return list;
                case ProxyBoolean b: return b.AsBool();
                case ProxyNumber n:
                    long l;
                    if (long.TryParse(n.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
                    return n.AsDouble();
                default: return v.AsString();
            }
        }
    }
}
