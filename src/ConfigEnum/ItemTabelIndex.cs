using UnityEngine;

/// <summary>
/// 背包标签索引
/// </summary>
public enum ItemTabelIndex
{
    /// <summary>
    /// 全部
    /// </summary>
    ALL,
    /// <summary>
    /// 装备
    /// </summary>
    EQUIP,
    /// <summary>
    /// 物品
    /// </summary>
    ITEMS,
    /// <summary>
    /// 碎片
    /// </summary>
    CHIPS
}
