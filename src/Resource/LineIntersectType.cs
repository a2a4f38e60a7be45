using UnityEngine;

/// <summary>
/// 线段交点类型
/// </summary>
public enum LineIntersectType
{
    /// <summary>
    /// 不相交
    /// </summary>
    None = -1,
    /// <summary>
    /// 线段延长后相交
    /// </summary>
    OnBothExtend = 0,
    /// <summary>
    /// 交点在线段1上
    /// </summary>
    OnFirstLine = 1,
    /// <summary>
    /// 交点在线段2上
    /// </summary>
    OnSecondLine = 2,
    /// <summary>
    /// 线段相交
    /// </summary>
    OnBothLine = 3,
}
