using UnityEngine;

public class StateConfig : ConfigBase
{
[Config]
	public int LivingID;
[Config("")]
	public string StateName;	// 技能编号 “Attack1” “Skill1”
[Config]
	public int Stage;			// ControllerBase.AttackStage
[Config]
	public int isEndure;		// 霸体
[Config]
	public int isInvincible;	// 无敌

	public string GetStateName()
	{
		return StateName;
	}

	public ControllerBase.AttackStage GetStage()
	{
		return (ControllerBase.AttackStage)Stage;
	}
}
