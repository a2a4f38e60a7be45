// Stand-in for Behavior Designer's shared variables (SharedVariable, SharedVariable<T>, SharedBool/Int/Float/GameObject), written from the game's callers.
using System;
using System.Globalization;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        public string Name { get; set; }
        public abstract void SetValue(object value);
        internal abstract Type ValueType { get; }
    }

    public abstract class SharedVariable<T> : SharedVariable
    {
        protected T mValue;
        public T Value { get { return mValue; } set { mValue = value; } }
        public override void SetValue(object value)
        {
            if (value == null) mValue = default(T);
            else if (value is T) mValue = (T)value;
            else mValue = (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
        internal override Type ValueType { get { return typeof(T); } }
        public override string ToString() { return (Name ?? "") + "=" + (mValue == null ? "null" : mValue.ToString()); }
    }

    [Serializable] public class SharedBool : SharedVariable<bool> { public static implicit operator SharedBool(bool value) { return new SharedBool { mValue = value }; } }
    [Serializable] public class SharedInt : SharedVariable<int> { public static implicit operator SharedInt(int value) { return new SharedInt { mValue = value }; } }
    [Serializable] public class SharedFloat : SharedVariable<float> { public static implicit operator SharedFloat(float value) { return new SharedFloat { mValue = value }; } }
    [Serializable] public class SharedGameObject : SharedVariable<GameObject> { public static implicit operator SharedGameObject(GameObject value) { return new SharedGameObject { mValue = value }; } }
    [Serializable] public class SharedString : SharedVariable<string> { public static implicit operator SharedString(string value) { return new SharedString { mValue = value }; } }
}
