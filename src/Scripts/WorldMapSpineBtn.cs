using UnityEngine;

/// <summary>
/// 带spine动画的按钮：引导高亮时把动画的渲染层级提到遮罩之上，结束后还原
/// </summary>
public class WorldMapSpineBtn : MonoBehaviour
{
    Renderer[] renders = new Renderer[0];
    int[] oldOrders = new int[0];

    public void Init(int order)
    {
        renders = GetComponentsInChildren<Renderer>(true);
        oldOrders = new int[renders.Length];
        for (int i = 0; i < renders.Length; i++)
        {
            oldOrders[i] = renders[i].sortingOrder;
            renders[i].sortingOrder = order;
        }
    }

    public void Reset()
    {
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].sortingOrder = oldOrders[i];
        }
    }
}
