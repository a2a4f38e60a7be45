using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public int order;

    public bool isUI = true;

    void Start()
    {
        if (isUI)
        {
            Canvas _Canvas = GetComponent<Canvas>();
            if (_Canvas == null)
            {
                _Canvas = gameObject.AddComponent<Canvas>();
            }
            _Canvas.overrideSorting = true;
            _Canvas.sortingOrder = order;
        }
        else
        {
            Renderer[] renders = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renders)
            {
                r.sortingOrder = order;
            }
        }
    }
}
