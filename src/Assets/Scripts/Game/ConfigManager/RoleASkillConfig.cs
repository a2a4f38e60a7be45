using UnityEngine;

/// <summary>
/// 主角主动技能，ManaCost为1级消耗
/// </summary>
public class RoleASkillConfig : ActiveSkillConfig
{
[Config]
	public float ATKBase;
[Config]
	public float ATKStep;
[Config]
	public int MPStep;
[Config]
	public float Param1Base;
[Config]
	public float Param1Step;
[Config]
	public float Param2Base;
[Config]
	public float Param2Step;

	public float GetAtk(int lv)
	{
		return ATKBase + ATKStep * (lv - 1);
	}

	public int GetMp(int lv)
	{
		return ManaCost + MPStep * (lv - 1);
	}

	public float GetParam1(int lv)
	{
		return Param1Base + Param1Step * (lv - 1);
	}

	public float GetParam2(int lv)
	{
		return Param2Base + Param2Step * (lv - 1);
	}
}
