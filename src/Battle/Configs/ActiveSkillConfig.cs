/*
 * Describes one skill row: its mana cost, range, cooldown, push-back, launch, stun and SPDown
 * parameters sit in [Config]-tagged fields. The helper methods turn the raw int and string columns
 * into the values battle code reads. The string constants list the SkillNumb values in use, and
 * isATK and isSkill sort a row into attack or skill by looking for part of that text.
 */
using UnityEngine;

public class ActiveSkillConfig : ConfigBase
{
	public static string ATK1 = "Attack1";
	public static string ATK2 = "Attack2";
	public static string ATK3 = "Attack3";
	public static string ATK4 = "Attack4";
	public static string ATK5 = "Attack5";
	public static string Skill1 = "Skill1";
	public static string Skill2 = "Skill2";
	public static string Skill3 = "Skill3";
	public static string Skill4 = "Skill4";
	public static string Skill5 = "Skill5";
	public static string Skill6 = "Skill6";
	public static string Skill7 = "Skill7";
	public static string Skill8 = "Skill8";
	public static string Skill9 = "Skill9";
	public static string Skill10 = "Skill10";
	public static string Skill11 = "Skill11";
	public static string Skill12 = "Skill12";
	public static string Skill13 = "Skill13";
	public static string Skill14 = "Skill14";  //战前业障被动技能
	
    [Config]
    public int   LivingID;           // 英雄id “Mr.Bao” 4, “Cat girl” 5
    [Config("")]
    public string   LivingName;      // 英雄名字
    [Config("")]
    public string   SkillNumb;       // 技能编号  “Attack1”1-5是连击  “Skill1”1-2刀刀技  “Skill2” 1-2核心技 “Skill3”5是终结技
    [Config("")]
    public string   StateName;  // 播放动作的名字，测试使用
    [Config("")]
    public string   Note;       // 技能说明
    [Config]
    public int   ManaCost;      // 技能消耗的法力值
    
    [Config]
    public float   ATKAdd;     // 攻击范围有关的加成
    [Config(0f)]
    public float   Range;       // 技能范围，距离英雄的距离范围
    [Config]
    public float   CD;          //  释放技能后的冷却时间
    
    [Config]
    public float   BackDist;    //测试用使得派生类能够后退 技能打击产生后退效果后退距离
    [Config]
    public float   FlyPower;    //浮空初速度
    [Config("")]
    public string   TriggerState;//触发状态
    
    // 定时技能参数
    [Config]
    public float   FixedTime;   // 从技能开始到技能生效时间
    
    // 眩晕技能参数
    [Config]
    public int   VertigoAble;       // 是否能眩晕
    [Config]
    public int    VertigoChance;     // 眩晕机率
    [Config]
    public float    VertigoTime;     // 眩晕时间


    [Config]
    public int   CanBlock;      // 能否被格挡
    
    //技能安减少<u衡值技能参数产
	[Config]
	public int   SPDown;	// 技能安减少<u衡值
	[Config]
	public float   SPDownVal; // 安减少<u衡值
	[Config]
	public float   SPDownTime; // 安减少<u衡值持续时间
	
	[Config(1)]
	public int Combo;
	
	/// <summary>
	/// Only the value 1 allows blocking; 0 or any other number returns false.
	/// </summary>
	public bool BlockAble(){
		return CanBlock == 1 ? true : false;	
	}
	
	/// <summary>
	/// This is a substring test, so "Attack1" through "Attack5" all match.
	/// </summary>
	public bool isATK()
	{
		return SkillNumb.Contains("Attack");
	}
	
	/// <summary>
	/// Also a substring test: "Skill1" through "Skill14" all match, and text containing both words
	/// would satisfy isATK and isSkill at once.
	/// </summary>
	public bool isSkill()
	{
		return SkillNumb.Contains("Skill");
	}
	
	/// <summary>
	/// Matches the TriggerState text exactly and case-sensitively; any other text falls through to
	/// Back, the same as "Back" itself, and so do an empty string and null, because a switch on a
	/// null string matches no case.
	/// </summary>
	public ControllerBase.TriggerState GetTriggerState()
	{
		switch (TriggerState)
		{
		case "Back":
			return ControllerBase.TriggerState.Back;
		case "Down":
			return ControllerBase.TriggerState.Down;
		case "Fly":
			return ControllerBase.TriggerState.Fly;
		case "Vertigo":
			return ControllerBase.TriggerState.Vertigo;
		}
		return ControllerBase.TriggerState.Back;
	}
	
	public float GetFlyPower()
	{
		// A FlyPower of exactly 0 is replaced by 30, so a row never launches with zero initial
		// speed; any nonzero value, negative too, is returned as it is.
		if (FlyPower==0) return 30;
		return FlyPower;
	}
}
