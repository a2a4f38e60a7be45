using UnityEngine;
/// <summary>
/// 任务触发类型
/// </summary>
public enum TaskTriggerType
{
    /// <summary>
    /// 待机类型
    /// </summary>
    Idle = 0,
    /// <summary>
    /// 击飞_击退类型
    /// </summary>
    Back,
    /// <summary>
    /// 死亡类型
    /// </summary>
    Die,
    /// <summary>
    /// 击倒类型
    /// </summary>
    Down,
    /// <summary>
    /// 击飞类型
    /// </summary>
    Fly,
    /// <summary>
    /// 眩晕类型
    /// </summary>
    Vertigo,
    /// <summary>
    /// 格挡类型
    /// </summary>
    Block,
}
