// Stand-in for TinyJSON (Variant and its proxies), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace TinyJSON
{
    public abstract class Variant
    {
        public virtual Variant this[string key]
        {
            get { throw new InvalidCastException("Cannot index " + GetType().Name + " by key"); }
        }

        public virtual Variant this[int index]
        {
            get { throw new InvalidCastException("Cannot index " + GetType().Name + " by index"); }
        }

        public virtual string AsString() { throw new InvalidCastException("Cannot convert " + GetType().Name + " to string"); }
        public virtual double AsDouble() { throw new InvalidCastException("Cannot convert " + GetType().Name + " to a number"); }
        public virtual long AsLong() { return (long)AsDouble(); }
        public virtual bool AsBool() { throw new InvalidCastException("Cannot convert " + GetType().Name + " to bool"); }

        public T Make<T>() { return (T)Decoder.Make(typeof(T), this); }

        public override string ToString() { return JSON.Dump(this, EncodeOptions.NoTypeHints); }

        public static explicit operator string(Variant v) { return v == null ? null : v.AsString(); }
    }

    public sealed class ProxyObject : Variant, IEnumerable<KeyValuePair<string, Variant>>
    {
        readonly Dictionary<string, Variant> dict = new Dictionary<string, Variant>();

        public override Variant this[string key] { get { return dict[key]; } }
        internal void Set(string key, Variant value) { dict[key] = value; }
        public bool TryGetValue(string key, out Variant value) { return dict.TryGetValue(key, out value); }
        public IEnumerator<KeyValuePair<string, Variant>> GetEnumerator() { return dict.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return dict.GetEnumerator(); }
    }

    public sealed class ProxyArray : Variant, IEnumerable<Variant>
    {
        readonly List<Variant> list = new List<Variant>();

        public override Variant this[int index] { get { return list[index]; } }
        internal void Add(Variant item) { list.Add(item); }
        public int Count { get { return list.Count; } }
        public IEnumerator<Variant> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    public sealed class ProxyString : Variant
    {
        readonly string value;
        public ProxyString(string value) { this.value = value; }
        public override string ToString() { return value; }
        public override string AsString() { return value; }
        public override double AsDouble() { return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture); }
        public override long AsLong()
        {
            long l;
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? l : (long)AsDouble();
        }
        public override bool AsBool() { return value.Equals("true", StringComparison.OrdinalIgnoreCase); }
    }

    public sealed class ProxyNumber : Variant
    {
        readonly string text;
        public ProxyNumber(string text) { this.text = text; }
        public string Text { get { return text; } }
        public override string ToString() { return text; }
        public override string AsString() { return text; }
        public override double AsDouble() { return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture); }
        public override long AsLong()
        {
            long l;
            return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? l : (long)AsDouble();
        }
        public override bool AsBool() { return AsDouble() != 0; }
    }

    public sealed class ProxyBoolean : Variant
    {
        readonly bool value;
        public ProxyBoolean(bool value) { this.value = value; }
        public override string ToString() { return AsString(); }
        public override string AsString() { return value ? "true" : "false"; }
        public override double AsDouble() { return value ? 1 : 0; }
        public override bool AsBool() { return value; }
    }
}
