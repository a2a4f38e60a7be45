using UnityEngine;

/// <summary>
/// 技能类型（RoleSkillConfig.Type）
/// </summary>
public class SkillType
{
	public const int ACTIVE_SKILL = SkillInfo.Active;//主动技能
	public const int PASSIVE_SKILL = SkillInfo.Passive;//被动技能
	public const int PASSIVE_SKILL_MERCENA = SkillInfo.Mercenary;//佣兵被动技能
}
