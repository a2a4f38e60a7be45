/*
 * Models the player character's level progression through timed practice on top of `BaseInfo`.
 * Level data comes from role configs keyed by level, offset by 100 for the female role. Practice
 * time accumulates in `useTime` while the state is REST, until the current exercise's required
 * time is reached, and `SetAddLv` then asks the server to raise the level. Combat queries resolve
 * basic attacks from the role's attack configs and named skills from the skills in `RoleData`. The
 * required time depends on `currentExer`, so an exercise must be set through
 * `InitCurrentExrecises` or `UpdateExerciseInfo` before time-based methods run.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleInfo : BaseInfo {
	
	/// <summary>
	/// Null after construction; `GetCurrentLevupNeedTime` divides by its speed, so it must be set
	/// first.
	/// </summary>
	private ExerciseInfo currentExer;
	private int roleId;
	private RoleData rd;
	private System.Action lvBack;
	/// <summary>
	/// Attack configs whose `LivingID` equals this role's id; it is filled once by
	/// `InitAtkConfigList`.
	/// </summary>
	private List<RoleASkillConfig> atkConfigList;
	private List<StateConfig> states;
	private ActiveSkillConfig aSkillConfigBack;
	private string skillNameBack="";

	public RoleInfo(int rid, int _lv, int _rtime,int state){
		rd = Singleton<PlayerData>.Instance.selfData;
		roleId = rid;
		lv=_lv;
		currentExer=null;
		useTime=_rtime;
		eState=state;
		// `setRoleData` runs `UpdateProperty`, so `rd` and `lv` must already be assigned at this
		// point.
		setRoleData (Singleton<PlayerData>.Instance.selfData);
	}

	public RoleInfo(nRoleDate nd){
		rd = Singleton<PlayerData>.Instance.selfData;

		roleId = nd.id;
		lv = nd.lv;
		startLevTime = nd.startLevTime;
		eState=nd.eState;
		// Elapsed practice time is rebuilt from the saved start time only when resting; other
		// states keep `useTime` as it was.
		if ((int)eState == (int)BaseInfo.State.REST) {
			useTime = GameTimer.ComputeUseTime (nd.startLevTime);
		}
		setRoleData(Singleton<PlayerData> .Instance.selfData);
	}

	public void SetOneKeyPractice(){
		useTime = 0;
		eState = (int)BaseInfo.State.LEVUP;
	}

	public void SetAddLv(System.Action addLvBack){
		lvBack = addLvBack;
		Singleton<BatNet>.Instance.UpLv (UpLvBack);
	}

	void UpLvBack(ResponsePackage rp){
		// Any reply event other than `onUpLv` sends the level-up request again with this same
		// handler, so `lvBack` runs only after a successful reply.
		if (rp.eventname == "onUpLv") {
			eState=(int)State.LEVUP;
			UpLvData data=rp.GetResData<UpLvData>();
			SetLv(data.lv);

			if(AudioTools.instance.GetNativeProxy() is AGameProxy) {
				AGameProxy proxy = AudioTools.instance.GetNativeProxy() as AGameProxy;
				proxy.OutInGame("2");
			}

			lvBack();
		}else{
			Singleton<BatNet>.Instance.UpLv (UpLvBack);
		}
	}

	public void ResetTime(int timeDiff){
		if ((int)eState == (int)BaseInfo.State.REST) {
			// Offline time counts only while resting and while the player level is within the
			// current exercise's maximum.
			if (Singleton<PlayerData>.Instance.selfData.GetLv () <= Singleton<PlayerData>.Instance.selfData.GetCurrentExeciseInfo ().GetLvMax ()) {
				useTime += timeDiff;
			}
		}
	}

	public override void UpdateRemainigTime ()
	{
		if (eState == (int)State.REST) {
			// Practice stops advancing once the player level exceeds the exercise's maximum level.
			if (Singleton<PlayerData>.Instance.selfData.GetLv () > Singleton<PlayerData>.Instance.selfData.GetCurrentExeciseInfo ().GetLvMax ()) {
				return;
			}
			useTime=useTime+1;
			// On reaching the required time, progress resets to 0 and the state becomes FULL.
			if (useTime >= GetLevupNeedTime ()) {
				useTime=0;
				eState=(int)State.FULL;
			}
		}
	}

	public override void UpdateProperty ()
	{
		int _roleid = lv;
		// Config ids are the level itself, plus 100 for the female role; e.g. a female role at
		// level 12 reads config 112.
		if (roleId == (int)GameConfig.WOMAN_PLAYER) {
			_roleid += 100;
		}
		property=new BaseProperty(GameDB.GetRoleCofig(_roleid));
		// `currentPro` is rebuilt from role data unless `PlayerData` has paused role property
		// updates.
		if (!Singleton<PlayerData>.Instance.stopUpdateRolePro) {
			currentPro = new BaseProperty (rd);
		}
	}

	protected override void ProcLevup ()
	{
		// Every tenth level sends a broadcast announcing the player's new title, and then player
		// data is saved.
		if (lv % 10 == 0) {
			Singleton<BatNet>.Instance.SendBorderCast (string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("恭喜玩家{0}进阶为{1}"),Singleton<PlayerData>.Instance.GetNickName(),Singleton<PlayerData>.Instance.selfData.LevelToTitle(lv)));
		}
		Singleton<BatNet>.Instance.SavePlayerData();
	}

	public override void ResetCurrentPro ()
	{
		currentPro = new BaseProperty (rd);
	}

	public override int GetMaxLv ()
	{
		return (int)GameConfig.ROLE_MAX_LV;
	}

	protected override void SavePro ()
	{
	}

	protected override int GetLevupNeedTime(){
		return GetCurrentLevupNeedTime ();
	}

	protected override bool CheckAllowUpgrad (int roleLv)
	{
		if (roleLv >= GameConfig.ROLE_MAX_LV) {
			return false;
		} else {
			return true;
		}
	}

	public BaseProperty GetNextProperty(){
		int _roleid=GetLv(false)+1;
		if (roleId == (int)GameConfig.WOMAN_PLAYER) {
			_roleid += 100;
		}
		BaseProperty pro = new BaseProperty (GameDB.GetRoleCofig( _roleid));
		return pro;
	}

	public BaseProperty GetPreProperty(){
		int _roleid=GetLv(false)-1;
		if (roleId == (int)GameConfig.WOMAN_PLAYER) {
			_roleid += 100;
		}
		BaseProperty pro = new BaseProperty (GameDB.GetRoleCofig (_roleid));
		return pro;
	}

	private RoleLevelConfig GetConfig(){
		int _roleid = lv;
		if (roleId == (int)GameConfig.WOMAN_PLAYER) {
			_roleid += 100;
		}
		RoleLevelConfig rlc = GameDB.GetRoleCofig (_roleid);
		return rlc;
	}

	public int GetRoleId(){
		return roleId;
	}

	public int GetCurrentLevupNeedTime(){
		int needTime = GetConfig ().LvUpTime;
		// Both divisions shorten the time; e.g. `LvUpTime` 600 at speed 1.5 gives 400, and an exp
		// multiplier of 2 then gives 200, with integer truncation.
		needTime = (int)(needTime / currentExer.GetRoleLevupSpeed ());
		needTime=needTime/Singleton<PlayerData>.Instance.GetMultExp();
		return needTime;
	}

	public float GetTimeScale(int chp,int mhp){
		// Reduces to chp divided by mhp, so it is the fraction of the required time already
		// completed.
		float scale = ((float)chp/((float)mhp/100)/100);
		return scale;
	}

	public void UpdateExerciseInfo(ExerciseInfo inf){
		// Switching exercises keeps progress proportional; e.g. 100 of 400 is 0.25, so a new
		// required time of 200 sets `useTime` to 50.
		float scale = GetTimeScale ((int)useTime, GetCurrentLevupNeedTime ());
		currentExer = inf;
		useTime = (int)(GetCurrentLevupNeedTime () * scale);
		SavePro ();
	}

	public int TimeToDiamond(){
		// The remaining time is split into 180-unit blocks, scaled and rounded up; e.g. 360
		// remaining with `DAIMOND_SCALE` 2 costs 4.
		int d=Mathf.CeilToInt (((float)GetRemainigTimes() / 180) * GameConfig.DAIMOND_SCALE);
		return d;
	}

	public ExerciseInfo GetExerciseInfo(){
		return currentExer;
	}

	public void setRoleData(RoleData data){
		rd = data;
		UpdateProperty ();
		InitAtkConfigList ();
		InitStates ();
	}

	public void InitCurrentExrecises(ExerciseInfo einfo){
		currentExer = einfo;
	}

	private void InitAtkConfigList(){
		// Built once per instance, so a later `setRoleData` call leaves the cached attack configs
		// in place.
		if (atkConfigList == null) {
			atkConfigList=new List<RoleASkillConfig>();
			Dictionary<int,ConfigBase> rolaCfs = GameDB.GetRoleASkillConfigs ();
			foreach (RoleASkillConfig rasc in rolaCfs.Values) {
				if (rasc.LivingID == GetRoleId () && rasc.isATK ()) {
					atkConfigList.Add (rasc);
				}
			}
		}
	}

	public void InitStates(){
		if (states == null) {
			states = new List<StateConfig> ();
			Dictionary<int,ConfigBase> stateConfigs=  GameDB.GetStateConfigs ();
			foreach (StateConfig sc in stateConfigs.Values) {
				if (sc.LivingID == GetRoleId ()) {
					states.Add (sc);
				}
			}
		}
	}

	public override int GetHPInit ()
	{
		if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.PK) {
			// In PK games the starting HP is the role's max HP scaled by `VRENA_HP_SCALE`.
			return (int)(rd.GetMaxHp() * GameConfig.VRENA_HP_SCALE);
		}
		return rd.GetMaxHp();
	}

	public override int GetMPInit ()
	{
		return rd.GetMaxMp();
	}

	public override float GetVertigoTime (string skillName)
	{
		float vertigoTime = GetASkillConfig (skillName).VertigoTime;
		// The male role's `Skill3` stretches the stun by (1 + the skill's first parameter) before
		// the property bonus is added.
		if (GetRoleId () == (int)GameConfig.MAN_PLAYER && skillName == ActiveSkillConfig.Skill3) {
			vertigoTime*=1 + rd.GetSkillByActiveName (skillName).GetActiveSkillParam1 ();
		}
		vertigoTime += currentPro.GetVertigoTime (false);
		return vertigoTime;
	}

	public override StateConfig GetStateConfig (string skillName, ControllerBase.AttackStage stage)
	{
		foreach (StateConfig sc in states) {
			if (sc.GetStateName ().CompareTo (skillName) == 0 && sc.GetStage () == stage) {
				return sc;
			}
		}
		return null;
	}

	public override float GetSkillAdd (string skillName)
	{
		// Names containing `Attack` use `ATKBase` from the attack configs, names containing
		// `Skill` use the learned skill's attack value, and anything else logs and returns 1f.
		if (skillName.Contains ("Attack")) {
			foreach (RoleASkillConfig rasc in atkConfigList) {
				if (rasc.SkillNumb.CompareTo (skillName) == 0) {
					return rasc.ATKBase;
				}
			}
			Debug.LogError ("skill name is error!!   " + skillName);
			return 1f;
		} else if (skillName.Contains ("Skill")) {
			SkillInfo skillInfo = rd.GetSkillByActiveName (skillName);
			if (skillInfo != null) {
				return skillInfo.GetActiveSkillAtk ();
			} else {
				Debug.LogError ("skill name is error!!   " + skillName);
				return 1f;
			}
		} else {
			Debug.LogError ("skill name is error!!   " + skillName);
			return 1f;
		}
	}

	public override ActiveSkillConfig GetASkillConfig (string skillName)
	{
		// The lookup is cached by name. Among attack configs the last match wins, and unknown
		// names fall back to the first attack config.
		if (skillNameBack.CompareTo (skillName) != 0) {
			skillNameBack = skillName;
			if (skillName.Contains ("Attack")) {
				foreach (RoleASkillConfig rasc in atkConfigList) {
					if (rasc.SkillNumb.CompareTo (skillName) == 0) {
						aSkillConfigBack = rasc;
					}
				}
			} else if (skillName.Contains ("Skill")) {
				aSkillConfigBack = rd.GetSkillByActiveName (skillName).GetRoleAskillConfig ();
			} else {
				Debug.LogError ("skill name is error!!   " + skillName);
				aSkillConfigBack = atkConfigList [0];
			}
		}
		return aSkillConfigBack;
	}

	public override string GetPortrait ()
	{
		if (GetRoleId () == (int)GameConfig.MAN_PLAYER) {
			return "PlayerMan";
		} else {
			return "PlayerGirl";
		}
	}

	public override float GetSpeedCurr ()
	{
		float spd = currentPro.GetSpeed (false);
		// Speed above 8 grows along x/(1+x) with x=(spd-8)/8, nearing 20; e.g. spd 8 gives 8 and
		// spd 16 gives 14.
		float speed = 8 + (spd - 8) / 8 / (1 + (spd - 8) / 8) * 12;
		return speed;
	}
}
