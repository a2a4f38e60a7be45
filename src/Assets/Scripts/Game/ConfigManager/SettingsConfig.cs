using UnityEngine;

public class SettingsConfig : ConfigBase
{
[Config]
	public int MerMaxLv;
[Config]
	public int MerMaxStar;
[Config]
	public int MerUnlock1;
[Config]
	public int MerUnlock2;
[Config]
	public int MerUnlock3;
[Config]
	public int SMaxLV;
[Config]
	public int SStoneBase;
[Config]
	public int SStoneStep;
[Config("")]
	public string FightingSpiritExp;
	public ListValue FightingSpiritExpValue;
[Config("")]
	public string FNote;
[Config]
	public int FPracticeEXP;
[Config]
	public float FireToATK;
[Config]
	public float EarthToDEF;
[Config]
	public float ThunderToVertigo;
[Config]
	public float WindToSPD;

	protected override void PostprocessData()
	{
		base.PostprocessData ();
		FightingSpiritExpValue = new ListValue (FightingSpiritExp);
	}

	public int GetMerUnloack(int index)
	{
		switch (index)
		{
		case 0:
			return MerUnlock1;
		case 1:
			return MerUnlock2;
		}
		return MerUnlock3;
	}
}
