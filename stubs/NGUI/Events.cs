// Stand-in for NGUI (EventDelegate, UIEventListener, UICamera), written from the game's callers.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCallback;
    public bool oneShot;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public MonoBehaviour target { get { return mTarget; } set { mTarget = value; mCallback = null; } }
    public string methodName { get { return mMethodName; } set { mMethodName = value; mCallback = null; } }

    public bool isValid
    {
        get
        {
            if (mCallback != null)
            {
                UnityEngine.Object owner = mCallback.Target as UnityEngine.Object;
                return ReferenceEquals(owner, null) || owner != null;   // a destroyed owner no longer answers
            }
            return mTarget != null && !string.IsNullOrEmpty(mMethodName);
        }
    }

    public bool Execute()
    {
        if (!isValid) return false;
        if (mCallback == null)
        {
            MethodInfo m = null;
            for (Type t = mTarget.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m == null) { Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType()); return false; }
            mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, m);
        }
        mCallback();
        return true;
    }

    bool Matches(Callback call)
    {
        if (mCallback != null) return mCallback.Equals(call);
        return call != null && ReferenceEquals(call.Target, mTarget) && call.Method.Name == mMethodName;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null) continue;
            del.Execute();
            if (del.oneShot) list.Remove(del);
        }
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        var del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list) if (d != null && d.Matches(callback)) return d;
        var del = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(del);
        return del;
    }
}

// Receives what UICamera sends to the object under the touch (GameObject.SendMessage) and hands it on.
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;
    public VoidDelegate onDragOut;

    bool isColliderEnabled { get { return NGUITools.IsColliderEnabled(gameObject); } }

    void OnClick() { if (isColliderEnabled && onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (isColliderEnabled && onPress != null) onPress(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDragOut(GameObject go) { if (isColliderEnabled && onDragOut != null) onDragOut(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class UICamera : MonoBehaviour
{
    // The object under the touch; where a drag is dropped.
    public static GameObject hoveredObject;
}
