using UnityEngine;

/// <summary>
/// 技能状态
/// </summary>
public enum SkillState
{
	LOCK = BaseInfo.CLOSE,//未解锁
}
