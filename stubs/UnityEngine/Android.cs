// Stand-in for Unity's Android JNI bridge (a device): records each call and answers defaults.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Every call made to the device, "Class.method(args)", for the console and the tests.</summary>
        public static readonly List<string> calls = new List<string>();
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; Record("<init>", args); }
        protected void Record(string method, object[] args)
        {
            var line = className + "." + method + "(" + string.Join(", ", args ?? new object[0]) + ")";
            calls.Add(line);
            Debug.Log("[device] " + line);
        }
        static T Default<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T); }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return Default<T>(); }
        public T GetStatic<T>(string fieldName) { Record(fieldName, null); return Default<T>(); }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
