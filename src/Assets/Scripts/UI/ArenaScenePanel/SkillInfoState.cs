using UnityEngine;

/// <summary>
/// 技能状态
/// </summary>
public class SkillInfoState
{
	public const int LOCK = BaseInfo.CLOSE;//未解锁
}
