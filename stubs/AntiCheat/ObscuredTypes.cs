// Stand-in for CodeStage Anti-Cheat Toolkit (Obscured* value types), written from the game's callers.
using System;
using System.Threading;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    // Each instance keeps its value XOR-ed with its own key; the keys come from a counter so runs repeat.
    static class ObscuredKeys
    {
        static int counter;
        public static int Next()
        {
            unchecked
            {
                int k = Interlocked.Increment(ref counter) * (int)0x9E3779B1;
                return k == 0 ? 0x5A5A5A5A : k;
            }
        }
    }

    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        readonly int key;
        readonly int hidden;

        ObscuredInt(int value) { key = ObscuredKeys.Next(); hidden = value ^ key; }

        internal int GetDecrypted() { return hidden ^ key; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.GetDecrypted(); }
        public static ObscuredInt operator ++(ObscuredInt v) { return new ObscuredInt(v.GetDecrypted() + 1); }
        public static ObscuredInt operator --(ObscuredInt v) { return new ObscuredInt(v.GetDecrypted() - 1); }

        public bool Equals(ObscuredInt other) { return GetDecrypted() == other.GetDecrypted(); }
        public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
        public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
        public override string ToString() { return GetDecrypted().ToString(); }
    }

    public struct ObscuredLong : IEquatable<ObscuredLong>
    {
        readonly long key;
        readonly long hidden;

        ObscuredLong(long value) { key = (long)ObscuredKeys.Next() << 17 ^ ObscuredKeys.Next(); hidden = value ^ key; }

        internal long GetDecrypted() { return hidden ^ key; }

        public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
        public static implicit operator long(ObscuredLong value) { return value.GetDecrypted(); }
        public static ObscuredLong operator ++(ObscuredLong v) { return new ObscuredLong(v.GetDecrypted() + 1); }
        public static ObscuredLong operator --(ObscuredLong v) { return new ObscuredLong(v.GetDecrypted() - 1); }

        public bool Equals(ObscuredLong other) { return GetDecrypted() == other.GetDecrypted(); }
        public override bool Equals(object obj) { return obj is ObscuredLong o && Equals(o); }
        public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
        public override string ToString() { return GetDecrypted().ToString(); }
    }

    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        readonly int key;
        readonly int hidden;

        ObscuredFloat(float value) { key = ObscuredKeys.Next(); hidden = BitConverter.SingleToInt32Bits(value) ^ key; }

        internal float GetDecrypted() { return BitConverter.Int32BitsToSingle(hidden ^ key); }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.GetDecrypted(); }
        /// <summary>The game passes ObscuredInt prices where an ObscuredFloat is taken (GameConfig.GetDaimond).</summary>
        public static implicit operator ObscuredFloat(ObscuredInt value) { return new ObscuredFloat((int)value); }
        public static ObscuredFloat operator ++(ObscuredFloat v) { return new ObscuredFloat(v.GetDecrypted() + 1f); }
        public static ObscuredFloat operator --(ObscuredFloat v) { return new ObscuredFloat(v.GetDecrypted() - 1f); }

        public bool Equals(ObscuredFloat other) { return GetDecrypted().Equals(other.GetDecrypted()); }
        public override bool Equals(object obj) { return obj is ObscuredFloat o && Equals(o); }
        public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
        public override string ToString() { return GetDecrypted().ToString(); }
        public string ToString(string format) { return GetDecrypted().ToString(format); }
    }

    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        readonly byte key;
        readonly byte hidden;

        ObscuredBool(bool value) { key = (byte)(ObscuredKeys.Next() | 1); hidden = (byte)((value ? 1 : 0) ^ key); }

        internal bool GetDecrypted() { return (hidden ^ key) != 0; }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.GetDecrypted(); }

        public bool Equals(ObscuredBool other) { return GetDecrypted() == other.GetDecrypted(); }
        public override bool Equals(object obj) { return obj is ObscuredBool o && Equals(o); }
        public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
        public override string ToString() { return GetDecrypted().ToString(); }
    }

    public struct ObscuredVector2 : IEquatable<ObscuredVector2>
    {
        readonly ObscuredFloat hiddenX;
        readonly ObscuredFloat hiddenY;

        public ObscuredVector2(float x, float y) { hiddenX = x; hiddenY = y; }

        public float x { get { return hiddenX; } }

        internal Vector2 GetDecrypted() { return new Vector2(hiddenX, hiddenY); }

        public static implicit operator ObscuredVector2(Vector2 value) { return new ObscuredVector2(value.x, value.y); }
        public static implicit operator Vector2(ObscuredVector2 value) { return value.GetDecrypted(); }

        public bool Equals(ObscuredVector2 other) { return GetDecrypted() == other.GetDecrypted(); }
        public override bool Equals(object obj) { return obj is ObscuredVector2 o && Equals(o); }
        public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
        public override string ToString() { return GetDecrypted().ToString(); }
    }

    public sealed class ObscuredString : IEquatable<ObscuredString>
    {
        readonly char key;
        readonly char[] hidden;

        ObscuredString(string value)
        {
            key = (char)(ObscuredKeys.Next() & 0x7FFF | 1);
            hidden = new char[value.Length];
            for (int i = 0; i < value.Length; i++) hidden[i] = (char)(value[i] ^ key);
        }

        internal string GetDecrypted()
        {
            var plain = new char[hidden.Length];
            for (int i = 0; i < hidden.Length; i++) plain[i] = (char)(hidden[i] ^ key);
            return new string(plain);
        }

        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
        public static implicit operator string(ObscuredString value) { return value == null ? null : value.GetDecrypted(); }

        public static bool operator ==(ObscuredString a, ObscuredString b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.GetDecrypted() == b.GetDecrypted();
        }
        public static bool operator !=(ObscuredString a, ObscuredString b) { return !(a == b); }

        public bool Equals(ObscuredString other) { return this == other; }
        public override bool Equals(object obj) { return obj is ObscuredString o && this == o; }
        public override int GetHashCode() { return GetDecrypted().GetHashCode(); }
        public override string ToString() { return GetDecrypted(); }
    }
}
