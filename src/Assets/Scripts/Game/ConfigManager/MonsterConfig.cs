using UnityEngine;

public class MonsterConfig : ConfigBase
{
[Config("")]
	public string MonsterName;
[Config("")]
	public string Note;
[Config("")]
	public string Portrait;
[Config("")]
	public string AI;
[Config]
	public int Rare;
[Config("")]
	public string SkillID;
	public ListValue SkillIDValue;

[Config]
	public float HPBase;
[Config]
	public float HPStep;
[Config]
	public float MPBase;
[Config]
	public float MPStep;
[Config]
	public float ATKBase;
[Config]
	public float ATKStep;
[Config]
	public float DEFBase;
[Config]
	public float DEFStep;
[Config]
	public float CritBase;
[Config]
	public float CritStep;
[Config]
	public float CritPBase;
[Config]
	public float CritPStep;
[Config]
	public float SPBase;
[Config]
	public float SPStep;
[Config]
	public float ACCBase;
[Config]
	public float ACCStep;
[Config]
	public float DodgeBase;
[Config]
	public float DodgeStep;
[Config]
	public float BlockChance;

[Config]
	public int Blockable;
[Config]
	public int VertigoAble;
[Config]
	public int FlyAble;
[Config]
	public int DownAble;
[Config]
	public int BackAble;
[Config]
	public float BackResistance;
[Config(2.5f)]
	public float MinRange;
[Config(3.2f)]
	public float MaxRange;
[Config(1f)]
	public float Weight;
[Config(1f)]
	public float Zoom;
[Config(1f)]
	public float Interval;

[Config]
	public int ForceLv;		// 封印技BOSS等级
[Config(1f)]
	public float SLength;	// 封印进度条按钮1长度
[Config(1f)]
	public float PLength;	// 封印进度条按钮2长度

	protected override void PostprocessData()
	{
		base.PostprocessData ();
		SkillIDValue = new ListValue (SkillID);
	}

	public int GetHp(int lv)
	{
		return (int)(HPBase + HPStep * (lv - 1));
	}

	public int GetMp(int lv)
	{
		return (int)(MPBase + MPStep * (lv - 1));
	}

	public int GetAtk(int lv)
	{
		return (int)(ATKBase + ATKStep * (lv - 1));
	}

	public int GetDef(int lv)
	{
		return (int)(DEFBase + DEFStep * (lv - 1));
	}

	public float GetCritOdds(int lv)
	{
		return CritBase + CritStep * (lv - 1);
	}

	public float GetCrit(int lv)
	{
		return CritPBase + CritPStep * (lv - 1);
	}

	public float GetSpeed(int lv)
	{
		return SPBase + SPStep * (lv - 1);
	}

	public float GetAccuracy(int lv)
	{
		return ACCBase + ACCStep * (lv - 1);
	}

	public float GetDodge(int lv)
	{
		return DodgeBase + DodgeStep * (lv - 1);
	}
}
