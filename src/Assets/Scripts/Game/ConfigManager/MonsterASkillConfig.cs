using UnityEngine;

/// <summary>
/// 怪物/佣兵主动技能，字段全部来自ActiveSkillConfig
/// </summary>
public class MonsterASkillConfig : ActiveSkillConfig
{
}
