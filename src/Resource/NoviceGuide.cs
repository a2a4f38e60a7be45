/*
 * Static front end for one shared new-player guide panel. Init builds the NewGamePanel prefab,
 * caches its UINewGamePanel component and hides the object. Every other method forwards to that
 * cached component, so Init must run first. The highlight methods make the object visible before
 * forwarding. The clear and hand-move methods leave its active state as it is.
 */
using UnityEngine;


public class NoviceGuide
{
    /// <summary>
    /// Public root of the guide panel; it is created without a parent.
    /// </summary>
    public static GameObject NoviceGuideGameObject;
    private static UINewGamePanel newGamePanel;

    public static void Init()
    {
        // CreateCommonObj loads from Prefab/UI/Common/ and, with a null parent, leaves the clone
        // at the scene root.
        NoviceGuideGameObject = ResourceLoader.CreateCommonObj("NewGamePanel", null);
        newGamePanel = NoviceGuideGameObject.GetComponent<UINewGamePanel>();
        // Starts hidden; only the SetHightLight overloads activate it.
        NoviceGuideGameObject.SetActive(false);
    }

    /// <summary>
    /// 设置根节点大小
    /// </summary>
    public static void SetRootScale()
    {
        if (newGamePanel == null)
        {
            Debug.LogError("NoviceGuidei没有初始化请调用init()");
        }

        newGamePanel.SetRootScale();
    }


    /// <summary>
    /// hand defaults to -1 and showMask to true; both are passed to the panel unchanged.
    /// </summary>
    public static void SetHightLight(Transform hightLight, string tip, int hand = -1, bool showMask = true)
    {
        NoviceGuideGameObject.SetActive(true);
        if (newGamePanel == null)
        {
            Debug.LogError("NoviceGuidei没有初始化请调用init()");
        }

        newGamePanel.SetHightLight(hightLight, tip, hand, showMask);
    }

    /// <summary>
    /// 用于战场不需要添加监听和改变层级的情况
    /// </summary>
    /// <param name="hightLight"></param>
    public static void SetHightLight(Transform hightLight)
    {
        NoviceGuideGameObject.SetActive(true);
        if (newGamePanel == null)
        {
            Debug.LogError("NoviceGuidei没有初始化请调用init()");
        }

        newGamePanel.SetHightLight(hightLight);
    }

    /// <summary>
    /// 用于创建共用引导的情况
    /// </summary>
    /// <param name="hightLight"></param>
    public static void SetHightLight(GameObject hightLight, string tip, int hand = -1)
    {
        NoviceGuideGameObject.SetActive(true);
        if (newGamePanel == null)
        {
            Debug.LogError("NoviceGuidei没有初始化请调用init()");
        }

        // Forwards the GameObject itself rather than a Transform, and passes no showMask argument.
        newGamePanel.SetHightLight(hightLight, tip, hand);
    }

    /// <summary>
    /// Clears one given target; NoviceGuideGameObject is not deactivated here.
    /// </summary>
    public static void ClearHightLight(Transform hightLight)
    {
        if (newGamePanel == null)
        {
            Debug.LogError("NoviceGuidei没有初始化请调用init()");
        }

        newGamePanel.ClearHightLight(hightLight);
    }

    /// <summary>
    /// Clears with no target given; the object likewise stays active here.
    /// </summary>
    public static void ClearHightLight()
    {
        if (newGamePanel == null)
        {
            Debug.LogError("NoviceGuidei没有初始化请调用init()");
        }

        newGamePanel.ClearHightLight();
    }

    /// <summary>
    /// Passes the two positions straight to the panel, in the order given.
    /// </summary>
    public static void SetHandMove(Vector3 vec1, Vector3 vec2)
    {
        if (newGamePanel == null)
        {
            Debug.LogError("NoviceGuidei没有初始化请调用init()");
        }

        newGamePanel.SetHandMove(vec1, vec2);
    }
}
