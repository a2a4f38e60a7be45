// Stand-in for Unity's uGUI (UnityEngine.UI) and EventSystems as the game uses them: Image, Text, Button, Canvas.
// uGUI objects carry a RectTransform; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
    }
    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }
    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }
    public class Selectable : UIBehaviour { public bool interactable { get; set; } = true; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        void OnClick() { if (interactable) onClick.Invoke(); }
    }
    public class Mask : UIBehaviour { }
}
