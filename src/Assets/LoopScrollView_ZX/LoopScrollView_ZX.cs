using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 循环列表：只创建 ShowCount 个子项，滚动时把子项挪到当前可见的位置并回调刷新内容
/// </summary>
public class LoopScrollView_ZX : MonoBehaviour
{
    //子项模板
    public GameObject ItemPrefab;
    //子项间距（竖向为高，横向为宽）
    public int ItemSize = 100;
    //创建的子项个数（一屏可见数量多一些）
    public int ShowCount = 8;

    bool isVertical;
    UIPanel panel;
    List<GameObject> items = new List<GameObject>();
    int itemCount;
    int startIndex = -1;
    Action<GameObject, int> onUpdateItem;
    Action<GameObject, int> onClickItem;

    void Awake()
    {
        panel = GetComponent<UIPanel>();
    }

    public void Init(bool vertical)
    {
        isVertical = vertical;
        GetComponent<UIScrollView>().movement = vertical ? UIScrollView.Movement.Vertical : UIScrollView.Movement.Horizontal;
        ItemPrefab.SetActive(false);
    }

    /// <summary>
    /// updateItem 刷新子项内容，clickItem 点击子项
    /// </summary>
    public void SetDelegate(Action<GameObject, int> updateItem, Action<GameObject, int> clickItem)
    {
        onUpdateItem = updateItem;
        onClickItem = clickItem;
        startIndex = -1;
        Refresh();
    }

    /// <summary>
    /// 设置列表数据个数
    /// </summary>
    public void UpdateListItem(int count)
    {
        itemCount = count;
        while (items.Count < Mathf.Min(ShowCount, count))
        {
            GameObject go = Instantiate(ItemPrefab, transform);
            UIEventListener.Get(go).onClick = OnClickItem;
            items.Add(go);
        }
        for (int i = 0; i < items.Count; i++)
        {
            items[i].SetActive(i < count);
        }
        startIndex = -1;
        Refresh();
    }

    void LateUpdate()
    {
        Refresh();
    }

    void Refresh()
    {
        float offset = isVertical ? -panel.clipOffset.y : panel.clipOffset.x;
        int start = Mathf.Clamp(Mathf.FloorToInt(offset / ItemSize), 0, Mathf.Max(0, itemCount - items.Count));
        if (start == startIndex)
        {
            return;
        }
        startIndex = start;
        for (int i = 0; i < items.Count && i < itemCount; i++)
        {
            int index = start + i;
            items[i].name = index.ToString();
            items[i].transform.localPosition = isVertical ? new Vector3(0, -index * ItemSize, 0) : new Vector3(index * ItemSize, 0, 0);
            if (onUpdateItem != null)
            {
                onUpdateItem(items[i], index);
            }
        }
    }

    void OnClickItem(GameObject go)
    {
        if (onClickItem != null)
        {
            onClickItem(go, startIndex + items.IndexOf(go));
        }
    }
}
