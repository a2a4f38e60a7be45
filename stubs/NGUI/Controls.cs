// Stand-in for NGUI (UIInput, UIToggle, UIProgressBar, UIScrollBar, UIScrollView, UIDragScrollView, UIDragDropItem), written from the game's callers.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum InputType { Standard, AutoCorrect, Password }

    public UILabel label;
    public InputType inputType = InputType.Standard;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mValue = "";
    string mDefaultText;
    bool mInit;

    // Setting the value shows it on the label and fires onChange when it changed.
    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null) value = "";
            Init();
            if (mValue == value) return;
            mValue = value;
            UpdateLabel();
            EventDelegate.Execute(onChange);
        }
    }

    void Init()
    {
        if (mInit || label == null) return;
        mInit = true;
        mDefaultText = label.text;
    }

    void Start() { Init(); UpdateLabel(); }

    public void UpdateLabel()
    {
        if (label == null) return;
        Init();
        if (string.IsNullOrEmpty(mValue)) label.text = mDefaultText;
        else label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
    }
}

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> active = new List<UIToggle>();

    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    void OnEnable() { active.Add(this); }
    void OnDisable() { active.Remove(this); }

    void Start()
    {
        mStarted = true;
        mIsActive = false;
        if (startsActive) Set(true);
    }

    void OnClick()
    {
        if (enabled && NGUITools.IsColliderEnabled(gameObject)) value = !value;
    }

    void Set(bool state)
    {
        if (mIsActive == state) return;
        if (state && group != 0)
            foreach (UIToggle t in active.ToArray())
                if (t != this && t.group == group && t.mStarted) t.Set(false);
        mIsActive = state;
        EventDelegate.Execute(onChange);
    }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] protected float mValue = 1f;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UIScrollBar : UIProgressBar { }

// Scrolls its panel's content: the panel's transform moves and its clip offset moves back.
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }

    public Movement movement = Movement.Horizontal;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;

    bool mIgnoreBars;

    UIPanel panel { get { return GetComponent<UIPanel>(); } }
    bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
    bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    void Start()
    {
        if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
        if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
    }

    void OnScrollBar()
    {
        if (mIgnoreBars) return;
        SetDragAmount(horizontalScrollBar != null ? horizontalScrollBar.value : 0f,
                      verticalScrollBar != null ? verticalScrollBar.value : 0f, false);
    }

    // 0 shows the content's top-left edge, 1 its bottom-right edge.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null) return;
        Vector3 min, max;
        if (!NGUITools.RelativeBounds(transform, transform, false, out min, out max)) return;

        Vector4 cr = p.baseClipRegion;
        Vector2 size = cr.z > 0f && cr.w > 0f ? new Vector2(cr.z, cr.w) : NGUITools.screenSize;
        float left = min.x + size.x * 0.5f, right = Mathf.Max(left, max.x - size.x * 0.5f);
        float top = max.y - size.y * 0.5f, bottom = Mathf.Min(top, min.y + size.y * 0.5f);
        float ox = Mathf.Lerp(left, right, x), oy = Mathf.Lerp(top, bottom, y);

        Vector2 offset = p.clipOffset;
        Vector3 pos = transform.localPosition;
        if (canMoveHorizontally) { pos.x += cr.x + offset.x - ox; offset.x = ox - cr.x; }
        if (canMoveVertically) { pos.y += cr.y + offset.y - oy; offset.y = oy - cr.y; }
        transform.localPosition = pos;
        p.clipOffset = offset;

        if (updateScrollbars)
        {
            mIgnoreBars = true;
            if (horizontalScrollBar != null) horizontalScrollBar.value = x;
            if (verticalScrollBar != null) verticalScrollBar.value = y;
            mIgnoreBars = false;
        }
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null) p.clipOffset -= new Vector2(relative.x, relative.y);
    }

    public void Drag(Vector2 delta)
    {
        MoveRelative(new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f));
    }
}

// Hands the drags it receives to the scroll view above it.
public class UIDragScrollView : MonoBehaviour
{
    UIScrollView mScroll;

    void OnDrag(Vector2 delta)
    {
        if (mScroll == null) mScroll = NGUITools.FindInParents<UIScrollView>(transform);
        if (enabled && mScroll != null) mScroll.Drag(delta);
    }
}

// Press, drag to move, release over UICamera.hoveredObject to drop.
public class UIDragDropItem : MonoBehaviour
{
    protected bool mPressed;
    protected bool mDragging;
    protected UIGrid mGrid;
    protected UITable mTable;

    protected virtual void OnPress(bool isPressed)
    {
        if (isPressed) { mPressed = true; return; }
        if (mDragging) OnDragEnd();
        mPressed = false;
    }

    protected virtual void OnDragStart()
    {
        if (!enabled || !mPressed || mDragging) return;
        mDragging = true;
        OnDragDropStart();
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (!enabled) return;
        if (!mDragging) OnDragStart();
        if (mDragging) OnDragDropMove(delta);
    }

    protected virtual void OnDragEnd()
    {
        if (!enabled || !mDragging) return;
        mDragging = false;
        OnDragDropRelease(UICamera.hoveredObject);
    }

    protected virtual void OnDragDropStart()
    {
        mGrid = NGUITools.FindInParents<UIGrid>(transform.parent);
        mTable = NGUITools.FindInParents<UITable>(transform.parent);
    }

    protected virtual void OnDragDropMove(Vector2 delta)
    {
        transform.localPosition += new Vector3(delta.x, delta.y, 0f);
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        if (mGrid != null) mGrid.repositionNow = true;
        if (mTable != null) mTable.repositionNow = true;
    }
}
