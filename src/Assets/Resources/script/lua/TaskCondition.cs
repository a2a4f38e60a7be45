using UnityEngine;

/// <summary>
/// 任务条件类型（TaskConfig.TypeName）
/// </summary>
public enum TaskCondition
{
	NORMAL_DRAW = 12,//宝箱（抽奖）
}
