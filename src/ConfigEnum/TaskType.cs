using UnityEngine;

/// <summary>
/// 任务类型枚举
/// </summary>
public enum TaskType
{
    /// <summary>
    /// 主线
    /// </summary>
	MASTER = 1,
    /// <summary>
    /// 支线
    /// </summary>
	SUB = 2,
    /// <summary>
    /// 日常
    /// </summary>
	DAY
}
