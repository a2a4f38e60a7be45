// Stand-in for Unity's uGUI (UnityEngine.UI) and EventSystems as the game uses them: Image, Text, Button, Canvas.
// uGUI objects carry a RectTransform; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public RectTransform rectTransform { get { return (RectTransform)gameObject.ReplaceTransform(typeof(RectTransform)); } }
    }
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get { return Object.FindObjectOfType<EventSystem>(); } }
        public bool IsPointerOverGameObject() { return false; }
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public bool raycastTarget { get; set; } = true;
        public void SetAllDirty() { }
        public void SetNativeSize() { }
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { var c = color; c.a = alpha; color = c; }
    }
    public class MaskableGraphic : Graphic { public bool maskable { get; set; } = true; }
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; }
        public float fillAmount { get; set; } = 1f;
        public bool preserveAspect { get; set; }
    }
    public class RawImage : MaskableGraphic { public Texture texture { get; set; } }
    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public Font font { get; set; }
        public TextAnchor alignment { get; set; }
        public FontStyle fontStyle { get; set; }
        public bool supportRichText { get; set; } = true;
    }
    public class Selectable : UIBehaviour { public bool interactable { get; set; } = true; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        void OnClick() { if (interactable) onClick.Invoke(); }
    }
    public class Mask : UIBehaviour { public bool showMaskGraphic { get; set; } = true; }
    public class Outline : UIBehaviour { public Color effectColor { get; set; } }
}
