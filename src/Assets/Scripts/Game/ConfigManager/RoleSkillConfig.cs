using UnityEngine;

public class RoleSkillConfig : ConfigBase
{
[Config]
	public int RoleID;
[Config("")]
	public string Name;
[Config("")]
	public string Note;
[Config]
	public int Type;		// SkillType
[Config]
	public int AttrID;		// 主动技能：RoleASkillConfig id；被动技能：AttributeConfig id
[Config]
	public int IconID;
[Config]
	public int UnlockLv;	// 秘籍等级
[Config]
	public float LevupBase;
[Config]
	public float LevupStep;

	public float GetLevupValue(int lv)
	{
		return LevupBase + LevupStep * (lv - 1);
	}

	public string GetLeveupValueToString(int lv)
	{
		return GameDB.GetAttributeConfig(AttrID).GetValueString(GetLevupValue(lv));
	}
}
