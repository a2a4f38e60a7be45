// Stand-in for EasyTouch Controls (ETCBase, ETCInput, ETCButton, ETCJoystick, rectTransform()), written from the game's callers.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A touch control. While not activated (or not active in the scene) it takes no touch.</summary>
public abstract class ETCBase : MonoBehaviour
{
    public bool activated = true;

    internal abstract IEnumerable<string> AxisNames { get; }
    internal bool TakesTouch { get { return activated && enabled && gameObject.activeInHierarchy; } }

    protected virtual void Awake() { ETCInput.Register(this); }
    protected virtual void OnDestroy() { ETCInput.Unregister(this); }

    /// <summary>
    /// What the controls read. A player's touch comes from the console through SetButton/SetAxis; it is refused
    /// when a control of that name is in the scene but does not take touch. A press or release shows in
    /// GetButtonDown/GetButtonUp during the first frame that reads it (one change per frame).
    /// </summary>
    public static class ETCInput
    {
        class Button { public bool down; public int changedFrame = -1, readFrame = -1; public readonly Queue<bool> pending = new Queue<bool>(); }

        static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<ETCBase> controls = new List<ETCBase>();

        internal static void Register(ETCBase control) { if (!controls.Contains(control)) controls.Add(control); }
        internal static void Unregister(ETCBase control) { controls.Remove(control); }

        static bool Refused(string name)
        {
            bool named = false;
            controls.RemoveAll(c => c == null);
            foreach (var c in controls)
                foreach (var n in c.AxisNames)
                    if (n == name) { if (c.TakesTouch) return false; named = true; }
            return named;
        }

        /// <summary>Console: press (down) or release a button. Returns false when its control takes no touch.</summary>
        public static bool SetButton(string name, bool down)
        {
            if (down && Refused(name)) return false;
            Button b;
            if (!buttons.TryGetValue(name, out b)) buttons[name] = b = new Button();
            b.pending.Enqueue(down);
            return true;
        }

        /// <summary>Console: move a joystick axis (-1..1). Returns false when its control takes no touch.</summary>
        public static bool SetAxis(string name, float value)
        {
            if (value != 0f && Refused(name)) return false;
            axes[name] = Mathf.Clamp(value, -1f, 1f);
            return true;
        }

        static Button Read(string name)
        {
            Button b;
            if (!buttons.TryGetValue(name, out b)) return null;
            int frame = Time.frameCount;
            if (b.readFrame != frame)
            {
                b.readFrame = frame;
                while (b.pending.Count > 0)
                {
                    bool next = b.pending.Dequeue();
                    if (next == b.down) continue;
                    b.down = next;
                    b.changedFrame = frame;
                    break;
                }
            }
            return b;
        }

        internal static bool IsHeld(string name)
        {
            Button b;
            return buttons.TryGetValue(name, out b) && b.down;
        }

        public static bool GetButton(string name)
        {
            var b = Read(name);
            return b != null && b.down;
        }

        public static bool GetButtonUp(string name)
        {
            var b = Read(name);
            return b != null && !b.down && b.changedFrame == Time.frameCount;
        }

        public static float GetAxis(string name)
        {
            float v;
            if (!axes.TryGetValue(name, out v) || v == 0f) return 0f;
            if (Refused(name)) { axes[name] = 0f; return 0f; }
            return v;
        }
    }
}

/// <summary>A touch button; its axisName (default: the object's name) is what ETCInput.GetButton reads.
/// onDown fires when a press shows on it, onUp when it is released.</summary>
public class ETCButton : ETCBase
{
    public string axisName = "";
    public UnityEngine.Events.UnityEvent onDown = new UnityEngine.Events.UnityEvent();
    public UnityEngine.Events.UnityEvent onUp = new UnityEngine.Events.UnityEvent();
    public Sprite normalSprite;
    public Sprite pressedSprite;

    [NonSerialized] bool shownPressed;

    internal override IEnumerable<string> AxisNames
    {
        get { yield return string.IsNullOrEmpty(axisName) ? gameObject.name : axisName; }
    }

    void LateUpdate()
    {
        string name = string.IsNullOrEmpty(axisName) ? gameObject.name : axisName;
        bool pressed = ETCInput.IsHeld(name);
        if (pressed == shownPressed) return;
        shownPressed = pressed;
        if (pressed) onDown.Invoke(); else onUp.Invoke();
        var image = GetComponent<Image>();
        var sprite = pressed ? pressedSprite : normalSprite;
        if (image != null && sprite != null) image.sprite = sprite;
    }
}

/// <summary>A touch joystick feeding two axes.</summary>
public class ETCJoystick : ETCBase
{
    public string axisXName = "Horizontal";
    public string axisYName = "Vertical";

    internal override IEnumerable<string> AxisNames
    {
        get { yield return axisXName; yield return axisYName; }
    }
}

public static class ComponentExtensions
{
    public static RectTransform rectTransform(this Component cp)
    {
        return cp.transform as RectTransform ?? cp.GetComponent<RectTransform>();
    }
}
