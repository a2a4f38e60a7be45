// Stand-in for NGUI (UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel, UIAtlas, NGUIText, NGUITools), written from the game's callers.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    // The nearest UIRect among the ancestors.
    public UIRect parent { get { return NGUITools.FindInParents<UIRect>(transform.parent); } }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = Mathf.Clamp01(value); } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public virtual int minWidth { get { return 2; } }
    public virtual int minHeight { get { return 2; } }

    public int width
    {
        get { return mWidth; }
        set { int v = Math.Max(value, minWidth); if (v != mWidth) { mWidth = v; OnResize(); } }
    }

    public int height
    {
        get { return mHeight; }
        set { int v = Math.Max(value, minHeight); if (v != mHeight) { mHeight = v; OnResize(); } }
    }

    // Fraction of the size that lies left of / below the widget's origin.
    public Vector2 pivotOffset
    {
        get
        {
            int i = (int)mPivot;
            return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
        }
    }

    protected virtual void OnResize() { }

    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
    public Color effectColor = Color.black;

    public string text
    {
        get { return mText; }
        set { if (value == null) value = ""; if (mText == value) return; mText = value; ProcessText(); }
    }

    public int fontSize { get { return mFontSize; } set { mFontSize = Math.Max(value, 1); ProcessText(); } }
    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; ProcessText(); } }
    public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }

    protected override void OnResize() { ProcessText(); }

    // Labels that resize to their content take the size of the printed text.
    void ProcessText()
    {
        if (mOverflow == Overflow.ResizeFreely)
        {
            Vector2 s = NGUIText.PrintedSize(mText, mFontSize, 0);
            mWidth = Math.Max(Mathf.CeilToInt(s.x), minWidth);
            mHeight = Math.Max(Mathf.CeilToInt(s.y), minHeight);
        }
        else if (mOverflow == Overflow.ResizeHeight)
        {
            Vector2 s = NGUIText.PrintedSize(mText, mFontSize, mWidth);
            mHeight = Math.Max(Mathf.CeilToInt(s.y), minHeight);
        }
    }
}

public class UISprite : UIWidget
{
    UIAtlas mAtlas;
    [SerializeField] string mSpriteName;
    [SerializeField] float mFillAmount = 1f;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
    Texture mTexture;
    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIAtlas : MonoBehaviour { }

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    public int depth;
    public int sortingOrder;
    public Vector4 baseClipRegion;   // x, y = centre; z, w = size (0 = the screen)
    public Vector2 clipOffset;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    static readonly Regex Symbol = new Regex(@"\G\[(?:[0-9A-Fa-f]{8}|[0-9A-Fa-f]{6}|[0-9A-Fa-f]{2}|-|/?[bisuc]|/?sub|/?sup|url=[^\]]*|/url)\]");

    // Length of the BBCode tag starting at index, 0 when there is none.
    internal static int SymbolLength(string text, int index)
    {
        if (index >= text.Length || text[index] != '[') return 0;
        Match m = Symbol.Match(text, index);
        return m.Success ? m.Length : 0;
    }

    internal static string StripSymbols(string text)
    {
        var sb = new System.Text.StringBuilder(text.Length);
        for (int i = 0; i < text.Length; i++)
        {
            int n = SymbolLength(text, i);
            if (n > 0) { i += n - 1; continue; }
            sb.Append(text[i]);
        }
        return sb.ToString();
    }

    // Size of the text printed at fontSize: wide (CJK) characters are a full em, others half; wraps at maxWidth when > 0.
    internal static Vector2 PrintedSize(string text, int fontSize, int maxWidth)
    {
        string s = StripSymbols(text ?? "");
        int lines = 0;
        float widest = 0f;
        foreach (string line in s.Split('\n'))
        {
            lines++;
            float w = 0f;
            foreach (char c in line)
            {
                float cw = c >= 0x2E80 ? fontSize : fontSize * 0.5f;
                if (maxWidth > 0 && w > 0f && w + cw > maxWidth) { widest = Mathf.Max(widest, w); w = 0f; lines++; }
                w += cw;
            }
            widest = Mathf.Max(widest, w);
        }
        return new Vector2(widest, lines * fontSize);
    }
}

public static class NGUITools
{
    public static Vector2 screenSize { get { return new Vector2(Screen.width, Screen.height); } }

    // Looks at what each ancestor holds (GetComponents, so that nothing is added on the way).
    internal static T FindInParents<T>(Transform t) where T : Component
    {
        for (; t != null; t = t.parent)
            foreach (Component c in t.GetComponents<Component>())
                if (c is T && c != null) return (T)c;
        return null;
    }

    // Whether UICamera would hit the object: its collider, if it has one, must be enabled.
    internal static bool IsColliderEnabled(GameObject go)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Collider) return ((Collider)c).enabled;
            if (c is Collider2D) return ((Collider2D)c).enabled;
        }
        return true;
    }

    // Bounds of the widgets under content, in relativeTo's local space.
    internal static bool RelativeBounds(Transform relativeTo, Transform content, bool considerInactive, out Vector3 min, out Vector3 max)
    {
        min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        bool any = false;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!considerInactive && !w.enabled) continue;
            Vector2 po = w.pivotOffset;
            float x0 = -po.x * w.width, x1 = x0 + w.width, y0 = -po.y * w.height, y1 = y0 + w.height;
            foreach (Vector3 corner in new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y0), new Vector3(x1, y1) })
            {
                Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            any = true;
        }
        if (!any) { min = Vector3.zero; max = Vector3.zero; }
        return any;
    }
}
