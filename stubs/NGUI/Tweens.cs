// Stand-in for NGUI (UITweener, TweenPosition, TweenScale, TweenAlpha, TweenWidth, TweenTransform, TypewriterEffect), written from the game's callers.
using System;
using System.Collections.Generic;
using UnityEngine;

// Runs a factor from 0 to 1 (or back) over duration after delay; a Once tween then applies its end value,
// disables itself and fires onFinished.
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mDelayLeft;
    float mFactor;
    float mAmountPerDelta = 1000f;
    float mDuration;

    public float amountPerDelta
    {
        get
        {
            if (duration <= 0f) return mAmountPerDelta < 0f ? -1000f : 1000f;
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(1f / duration) * (mAmountPerDelta < 0f ? -1f : 1f);
            }
            return mAmountPerDelta;
        }
    }

    protected virtual void Start() { DoUpdate(); }
    protected virtual void Update() { DoUpdate(); }
    protected virtual void OnDisable() { mStarted = false; }

    void DoUpdate()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted) { delta = 0f; mStarted = true; mDelayLeft = delay; }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
        }

        float apd = amountPerDelta;
        if (duration <= 0f) mFactor = apd < 0f ? -1f : 2f;
        else mFactor += apd * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
            else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
        }

        if (style == Style.Once && (duration <= 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        const float halfPi = Mathf.PI * 0.5f, twoPi = Mathf.PI * 2f;
        switch (method)
        {
            case Method.EaseIn: val = 1f - Mathf.Sin(halfPi * (1f - val)); break;
            case Method.EaseOut: val = Mathf.Sin(halfPi * val); break;
            case Method.EaseInOut: val = val - Mathf.Sin(val * twoPi) / twoPi; break;
            case Method.BounceIn: val = 1f - Bounce(1f - val); break;
            case Method.BounceOut: val = Bounce(val); break;
        }
        OnUpdate(val, isFinished);
    }

    static float Bounce(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        if (!enabled) { enabled = true; mStarted = false; }
        DoUpdate();
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
    protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
    protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }
}

// Fades the UIRect (widget or panel) on its object, else the first one below it, else a SpriteRenderer.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect rect
    {
        get
        {
            foreach (Component c in GetComponents<Component>()) if (c is UIRect) return (UIRect)c;
            return GetComponentInChildren<UIRect>();
        }
    }

    public float value
    {
        get
        {
            UIRect r = rect;
            if (r != null) return r.alpha;
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            return sr != null ? sr.color.a : 1f;
        }
        set
        {
            UIRect r = rect;
            if (r != null) { r.alpha = value; return; }
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if (sr != null) { Color c = sr.color; c.a = value; sr.color = c; }
        }
    }

    protected override void OnUpdate(float f, bool isFinished) { value = Mathf.Lerp(from, to, f); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    UIWidget widget { get { return GetComponent<UIWidget>(); } }

    public int value
    {
        get { UIWidget w = widget; return w != null ? w.width : 0; }
        set { UIWidget w = widget; if (w != null) w.width = value; }
    }

    protected override void OnUpdate(float f, bool isFinished) { value = Mathf.RoundToInt(from * (1f - f) + to * f); }
}

// Moves, turns and scales its object from one transform's placement to another's.
public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    bool mCaptured;
    Vector3 mPos, mScale;
    Quaternion mRot;

    protected override void OnUpdate(float f, bool isFinished)
    {
        if (to == null) return;
        if (!mCaptured) { mCaptured = true; mPos = transform.position; mRot = transform.rotation; mScale = transform.localScale; }
        Vector3 p0 = from != null ? from.position : mPos;
        Quaternion r0 = from != null ? from.rotation : mRot;
        Vector3 s0 = from != null ? from.localScale : mScale;
        transform.position = p0 * (1f - f) + to.position * f;
        transform.localScale = s0 * (1f - f) + to.localScale * f;
        transform.rotation = Quaternion.Slerp(r0, to.rotation, f);
    }
}

// Reveals its UILabel's text a character at a time (BBCode tags at once), then fires onFinished.
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    UILabel mLabel;
    string mFullText = "";
    int mOffset;
    float mElapsed, mNextChar;
    bool mReset = true;
    bool mActive;

    public bool isActive { get { return mActive; } }

    void OnEnable() { mReset = true; mActive = true; }
    void OnDisable() { Finish(); }

    void Update()
    {
        if (mActive && !mReset) mElapsed += Time.unscaledDeltaTime;
        Step();
    }

    public void ResetToBeginning()
    {
        Finish();
        mReset = true;
        mActive = true;
        Step();
    }

    public void Finish()
    {
        if (!mActive) return;
        mActive = false;
        if (!mReset)
        {
            mOffset = mFullText.Length;
            if (mLabel != null) mLabel.text = mFullText;
        }
        EventDelegate.Execute(onFinished);
    }

    void Step()
    {
        if (!mActive) return;
        if (mReset)
        {
            mReset = false;
            mOffset = 0;
            mElapsed = 0f;
            mNextChar = 0f;
            mLabel = GetComponent<UILabel>();
            mFullText = mLabel != null ? mLabel.text : "";
        }

        while (mOffset < mFullText.Length && mNextChar <= mElapsed)
        {
            int sym = NGUIText.SymbolLength(mFullText, mOffset);
            if (sym > 0) { mOffset += sym; continue; }
            mOffset++;
            mNextChar += 1f / Mathf.Max(1, charsPerSecond);
        }
        while (mOffset < mFullText.Length && NGUIText.SymbolLength(mFullText, mOffset) > 0)
            mOffset += NGUIText.SymbolLength(mFullText, mOffset);

        if (mOffset >= mFullText.Length)
        {
            if (mLabel != null) mLabel.text = mFullText;
            mActive = false;
            EventDelegate.Execute(onFinished);
        }
        else if (mLabel != null) mLabel.text = mFullText.Substring(0, mOffset);
    }
}
