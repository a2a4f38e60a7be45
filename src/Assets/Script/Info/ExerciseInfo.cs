/*
 * Wraps one exercise's saved data and config row, turning its level and quality into buff
 * properties and handling the chip costs of compounding and advancing. The constructor rebuilds
 * upgrade progress from the saved record, and the config is looked up again on each call through
 * GetConfig. Skill unlocking, bag use and saving go through the PlayerData and BatNet singletons.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class ExerciseInfo : BaseInfo
{
	private ObscuredInt compoundChipId;
	private ObscuredInt quality  = 0;

	/// <summary>
	/// Chip cost to advance, indexed by quality minus one: quality 1 costs 20, quality 2 costs 50
	/// and quality 3 costs 100.
	/// </summary>
	private ObscuredInt[] AdvancedNeedChip = {20,50,100};

	private nExerciseData eData = null;
	public ExerciseInfo(nExerciseData nd)
	{
		eData = nd;

		gp = nd.id;
		lv = nd.lv;
		compoundChipId = nd.compoundChipId;
		eState = nd.eState;
		startLevTime = nd.startTime;
		quality = nd.quality;
		useTime = 0;
		// While upgrading, the time elapsed since the saved start is added to useTime and the
		// start is moved to now, so that time is not counted twice. In the Open state useTime
		// stays 0.
		switch(eState)
		{
		case ExerciseState.Stop:
			useTime = nd.usetime;
			break;
		case ExerciseState.Upgrading:
			useTime = nd.usetime + GameTimer.ComputeUseTime(nd.startTime);
			startLevTime = GameTimer.getTime();
			break;
		}
		UpdateProperty ();
	}

	/// <summary>
	/// Sets only the id and leaves every other field at its default, including quality 0.
	/// </summary>
	public ExerciseInfo(int id)
	{
		gp = id;
	}
		

	public int GetUseTime()
	{
		return (int)useTime;
	}

	public int GetCompoundChipId()
	{
		return compoundChipId;
	}

	public int GetItemId()
	{
		return new ItemInfo(compoundChipId).GetCompId();
	}

	protected override void SavePro()
	{
		Singleton<BatNet>.Instance.SaveExecises ();
	}

	protected override void ProcLevup()
	{
		// Skill ids in SkillIDValue are read from index 1 through ListCount inclusive. Each skill
		// re-checks at the new level whether it unlocks.
		for (int i = 1; i <= GetConfig ().SkillIDValue.ListCount (); i++) {

			Debug.Log ("thsi. skilll id   = "+ i+ " id =" + GetConfig ().SkillIDValue.GetValue(i));
			Singleton<PlayerData>.Instance.selfData.GetSkill ((int)GetConfig ().SkillIDValue.GetValue (i)).CheckOpen (lv);
		}

		Singleton<PlayerData> .Instance.AddTaskCondition(Task.ConditionType.Exercess,1);

	}
		
	public override void UpdateProperty()
	{
		// A level of 0 or below, or a config with no buffs, yields an empty property. Otherwise
		// buff 1 is always used as the base, and buff 2 is added when present.
		if (lv <= 0 || (GetConfig ().GetBuuf1 () == null && GetConfig ().GetBuuf2 () == null)) {
			property = new BaseProperty();
			return;
		}
		property = GetBuf1Pro ();
		if (GetConfig ().GetBuuf2 () != null) {
			property.AddPros (GetBuf2Pro ());
		}
	}
		
	public override int GetMaxLv ()
	{	
		return GameConfig.EXE_MAX_LV;
	}

	public int GetLvMin()
	{
		return GetConfig ().LvMin;
	}
	public int GetLvMax()
	{
		return GetConfig ().LvMax;
	}
		
	public string GetNote()
	{
		return Singleton<TextTool> .Instance.LanguageForNGUI(GetConfig ().Note);
	}

	protected override int GetLevupNeedTime()
	{
		// Integer division, so fractions are dropped: a config time of 601 with a multiplier of 2
		// gives 300.
		return GetConfig ().GetNeedTime(lv) / Singleton<PlayerData>.Instance.GetMultExp ();
	}
		


	public int GetNeedChipCount()
	{
		return GetConfig ().Chip;
	}

	protected override bool CheckAllowUpgrad(int roleLv)
	{
		if (roleLv < GetConfig ().LvMin) {
			return false;
		}
		return true;
	}

	public List<SkillInfo> GetSkills()
	{
		List<SkillInfo> sk = new List<SkillInfo> ();
		for (int i = 1; i <= GetConfig ().SkillIDValue.ListCount (); i++) {
			sk.Add(Singleton<PlayerData>.Instance.selfData.GetSkill((int)GetConfig ().SkillIDValue.GetValue(i)));
		}
		return sk;
	}
		
	private ExercisesConfig GetConfig()
	{
		return GameDB.GetExercisesConfig (gp);
	}

	private BaseProperty GetBuf1Pro()
	{
		// Quality must be at least 1 here, because it indexes EXE_RARE_ADDS at quality minus one.
		return new BaseProperty (GetConfig().Buff1ID, GetConfig ().Buf1Val(lv) * GameConfig.EXE_RARE_ADDS[quality-1]);
	}

	private BaseProperty GetBuf2Pro()
	{
		return new BaseProperty (GetConfig().Buff2ID, GetConfig ().Buf2Val(lv) * GameConfig.EXE_RARE_ADDS[quality-1]);
	}

	public void TimeReset(int timeDiff)
	{
		// Only takes effect for an instance built from saved data whose upgrade is running.
		if (eData != null) {
			if(eState == ExerciseState.Upgrading)
			{
				useTime = (float)useTime + timeDiff;
			}
		}
	}


	//设置终止
	public void SetStop()
	{
		startLevTime = GameTimer.getTime();
		eState = ExerciseState.Stop;
	}

	//设置开启
	public void SetOpen()
	{
		eState = ExerciseState.Open;
		for (int i = 1; i <= GetConfig ().SkillIDValue.ListCount (); i++) {
			Singleton<PlayerData>.Instance.selfData.GetSkill((int)GetConfig ().SkillIDValue.GetValue(i)).CheckOpen (lv);
		}
	}

	public void SetQuality()
	{
		quality++;
	}
	/// <summary>
	/// 获取当前阶
	/// </summary>
	/// <returns>The quality.</returns>
	public int GetQuality()
	{
		return quality;
	}
		
	/// <summary>
	/// Gets the name.
	/// </summary>
	/// <returns>The name.</returns>
	public string GetName()
	{
		return Singleton<TextTool> .Instance.LanguageForNGUI(GetConfig ().Name);
	}


	public bool AllowAdvanced()
	{
		if (eState == ExerciseState.Middle) {
			return false;
		}
		// Quality 4 or higher cannot advance, which keeps GetAdvancedNeedChip within the three
		// entries of AdvancedNeedChip.
		if(GetQuality ()>=4)
		{
			return false;
		}
		int needCount = GetAdvancedNeedChip ();
		if (Singleton<PlayerData>.Instance.GetBag ().GetExerciseChipCount (GetCompoundChipId ()) >= needCount) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Does not check AllowAdvanced again, so callers check it first.
	/// </summary>
	public void Advanced()
	{
		Singleton<PlayerData>.Instance.GetBag ().UseExrChip (GetCompoundChipId (), GetAdvancedNeedChip ());
		SetQuality ();
		SavePro ();
	}

	public int GetAdvancedNeedChip()
	{
		return AdvancedNeedChip[GetQuality() - 1];
	}

	public bool AllowCompound()
	{
		if (Singleton<PlayerData>.Instance.GetBag ().GetExerciseChipCount (GetCompoundChipId ()) >= GetNeedChipCount ()) {
			return true;
		} 
		return false;
	}
		
	public void Compound()
	{
		Singleton<PlayerData>.Instance.GetBag ().UseExrChip (GetCompoundChipId (),GetNeedChipCount ());
		// Chips are spent before Open, which is inherited from the base class, and the result is
		// saved afterwards.
		Open ();
		SavePro ();
	}

	public string GetBufNot()
	{
		return GetConfig ().GetBuffNote (lv, quality);
	}


	public float GetRoleLevupSpeed()
	{
		return GetConfig ().ExeSpeed;
	}

	public int TimeToDiamond()
	{
		// Each started block of 180 remaining time units costs DAIMOND_SCALE. With a scale of 1,
		// 200 remaining gives 200/180 = 1.11, which rounds up to 2.
		return Mathf.CeilToInt (GetRemainigTimes() / 180.0f * GameConfig.DAIMOND_SCALE);
	}

}
