using UnityEngine;

/// <summary>
/// 任务条件类型（TaskConfig.TypeName）
/// </summary>
public enum Task_ConditionType
{
	MOP_UP_LEVEL_COUNT = 16,//每日普通副本
	MOP_UP_CHALLENGE_LEVEL = 17,//每日精英副本
}
