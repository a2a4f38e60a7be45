/*
 * Holds a force level and experience. Each AddExp call adds a fixed amount from the settings, and
 * on reaching the current level's config EXP, experience returns to 0, any excess is dropped, and
 * the level rises through AddLv. The result is saved through BatNet.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ForceInfo : BaseInfo
{
	private int exp;
	private int levupCount;
	public ForceInfo(int lv,int lvc)
	{
		this.lv = lv;
		levupCount = lvc;


	}
		
	public ForceInfo(nForceData lvd)
	{
		lv = lvd.lv;
		levupCount = lvd.levupCount;
		exp = lvd.exp;

	}

	public override int GetMaxLv ()
	{
		return 8;
	}

	public void ResetCount(int c)
	{
		levupCount = 0;
	}

	protected override void SavePro()
	{
		Singleton<BatNet>.Instance.SavePlayerData ();
	}

	public string GetDes()
	{
		return GameDB.GetSettings().FNote;
	}
		
	public float GetLockTime()
	{
		return  GetConfig ().LockTime;
	}

	public ForceConfig GetConfig()
	{
		return GameDB.GetForceConfig(lv);
	}

	public void AddExp()
	{
		levupCount ++;
		exp+=GameDB.GetSettings().FPracticeEXP;

		// GetMaxExp reads the config for the level before AddLv runs.
		if(exp >= GetMaxExp())
		{
			exp = 0;
			AddLv ();
		}
		SavePro ();
	}



	public int GetExp()
	{
		return exp;
	}

	public int GetMaxExp()
	{
		return GetConfig ().EXP;
	}
		

	public int GetLevupCount()
	{
		return levupCount;
	}
}
