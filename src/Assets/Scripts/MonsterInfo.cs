/*
 * Provides a monster's combat data, built from a monster config id (stored in `gp`) and a level.
 * The constructor turns the config's skill ids into skill objects, computes level-based properties
 * and collects the state configs tied to this monster. Most overrides read a field from
 * `GetConfig()`, which looks the config up again on each call. Skill queries match by skill
 * number, and the last active-skill lookup is cached by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterInfo : BaseInfo {
	private List<MercenarSkillInfo> skills;
	private List<StateConfig> states;
	private ActiveSkillConfig aSkillConfigBack;
	private string skillNameBack="";

	public MonsterInfo(int _id,int _lv){
		gp=_id;
		lv=_lv;
		skills=new List<MercenarSkillInfo> ();
		// `SkillIDValue` is read with indices from 1 through `ListCount()`, so the skills keep the
		// config's order.
		for (int i = 1; i <= GetConfig ().SkillIDValue.ListCount (); i++) {
			skills.Add (new MercenarSkillInfo((int)GetConfig().SkillIDValue.GetValue(i)));
		}
		// Properties must exist before `ResetCurrentPro` copies them into `currentPro`, which
		// `UpdateProperty` does itself.
		UpdateProperty ();
		InitStates ();
	}


	public override void ResetCurrentPro ()
	{
		currentPro = new BaseProperty (property, true);
	}

	public List<MercenarSkillInfo> GetSkills(){
		return skills;
	}

	public MercenarSkillInfo GetSkill(string skillName){
		foreach (MercenarSkillInfo msi in skills) {
			if (msi.GetNumb ().CompareTo (skillName) == 0) {
				return msi;
			}
		}
		// On no match this logs and returns null; `GetSkillAdd` turns that null into a neutral 1f
		// multiplier.
		Debug.LogError ("skill name is error!!   " + skillName);
		return null;
	}

	public MonsterConfig GetConfig(){
		return GameDB.GetMonsterConfig((int)gp);
	}

	public override int GetMaxLv ()
	{
		return GameDB.GetSettings().MerMaxLv;
	}

	public override void UpdateProperty ()
	{
		property=new BaseProperty(GetConfig(),lv);
		ResetCurrentPro ();
	}

	public override StateConfig GetStateConfig (string skillName, ControllerBase.AttackStage stage)
	{
		// Returns the first state whose name and attack stage both match, or null when none do.
		foreach (StateConfig sc in states) {
			if (sc.GetStateName ().CompareTo (skillName) == 0 && sc.GetStage () == stage) {
				return sc;
			}
		}
		return null;
	}

	public void InitStates(){
		// Built once; later calls keep the existing list even if the config table changes.
		if (states == null) {
			states = new List<StateConfig> ();
			Dictionary<int,ConfigBase> stateConfigs=  GameDB.GetStateConfigs ();
			foreach (StateConfig sc in stateConfigs.Values) {
				// Keeps only the states whose `LivingID` equals this monster's id.
				if (sc.LivingID == GetId ()) {
					states.Add (sc);
				}
			}
		}
	}

	public override float GetSkillAdd (string skillName)
	{
			MercenarSkillInfo msi = GetSkill (skillName);
			if (msi != null) {
				return msi.GetAtkAdd ();
			} else {
				return 1f;
			}
	}

	public override ActiveSkillConfig GetASkillConfig (string skillName)
	{
		// The config is looked up only when the requested name differs from the previous one;
		// repeated requests for the same skill reuse `aSkillConfigBack`.
		if (skillNameBack.CompareTo (skillName) != 0) {
			skillNameBack = skillName;
			aSkillConfigBack = GetSkill(skillName).GetConfig();
		}
		return aSkillConfigBack;
	}

	public override bool isCanBlock ()
	{
		// Each capability flag counts as enabled only when the config value is exactly 1.
		return GetConfig ().Blockable == 1;
	}

	public override bool isCanVertigo ()
	{
		return GetConfig ().VertigoAble == 1;
	}

	public override bool isCanFly ()
	{
		return GetConfig ().FlyAble == 1;
	}

	public override bool isCanDown ()
	{
		return GetConfig ().DownAble == 1;
	}

	public override bool isCanBack ()
	{
		return GetConfig ().BackAble == 1;
	}

	public override float GetMinRange ()
	{
		return GetConfig ().MinRange;
	}

	public override float GetMaxRange ()
	{
		return GetConfig ().MaxRange;
	}

	public override float GetWeight ()
	{
		return GetConfig ().Weight;
	}

	public override float GetZoom ()
	{
		return GetConfig ().Zoom;
	}

	public override float GetInterval ()
	{
		return GetConfig ().Interval;
	}

	public override string GetAI ()
	{
		return GetConfig ().AI;
	}

	public override string GetPortrait ()
	{
		return GetConfig ().Portrait;
	}

	public override float GetBackResistance ()
	{
		return GetConfig ().BackResistance;
	}

}
