/*
 * Models one game entity's shared data: an id, a level, an integer state code, an upgrade timer,
 * and two property sets. `property` holds base stats and `currentPro` holds live values. The
 * upgrade flow runs as follows. StartUpgrade moves OPEN or STOP to UPGRADING. Repeated
 * UpdateRemainigTime calls then count progress until the level rises and the state becomes
 * UPGRADE, and SetComplate returns it to OPEN. Level changes run the overridable hooks in order:
 * clamp, ProcLevup, UpdateProperty, SavePro. The combat helpers read `currentPro`, rolling Unity
 * random values for crit, block, hit and stun.
 */
using UnityEngine;

public class BaseInfo{
	//游戏编号
	protected CodeStage.AntiCheat.ObscuredTypes.ObscuredInt   gp;
    
	//状态标记   未开启关闭   开启   升级中  升级完成
	public const int CLOSE = 0, OPEN = 1, UPGRADE = 2, UPGRADING = 3, ALLOWGET = 4, ISGET=5, TRY = 6, STOP = 7, WAITOPEN = 8;
	/// <summary>
	/// The enum aliases reuse the integer codes: REST is 3 (UPGRADING), FULL is 8 (WAITOPEN) and
	/// LEVUP is 2 (UPGRADE).
	/// </summary>
	public enum State { REST = UPGRADING, FULL = WAITOPEN, LEVUP = UPGRADE }

    //{闲置(0),开启(1),升级(2),升级中(3),允许领取(4),已领取(5),试用(6),暂停(7),等待开启(8)}
    protected CodeStage.AntiCheat.ObscuredTypes.ObscuredInt lv;
	/// <summary>
	/// Upgrade progress: UpdateRemainigTime adds 1 per call while upgrading and resets it to 0 when
	/// the level is gained.
	/// </summary>
	protected CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat useTime;
	/// <summary>
	/// Set from GameTimer.getTime by StartUpgrade and cleared to 0 by SetComplate.
	/// </summary>
	protected CodeStage.AntiCheat.ObscuredTypes.ObscuredLong startLevTime;
	/// <summary>
	/// AddPro accumulates into this base set, and GetHPInit and GetMPInit read their maximums from
	/// it.
	/// </summary>
	protected BaseProperty property;
	/// <summary>
	/// The live set that damage, healing and the Add*Mult calls change.
	/// </summary>
	protected BaseProperty currentPro;
    /// <summary>
    /// Holds one of the integer codes above; every state query casts it to int and compares.
    /// </summary>
    protected CodeStage.AntiCheat.ObscuredTypes.ObscuredInt eState;

	public BaseInfo(){

	}

	//通过轮回技能得到的等级进行合理等级叠加处理
    public virtual void UpdateProperty()
	{

	}

	//重置当前属性
	public virtual void ResetCurrentPro(){

	}

	/// <summary>
	/// The base returns 0, so IsMaxLv treats any level as maximal and StartUpgrade refuses until a
	/// subclass overrides this.
	/// </summary>
	public virtual int GetMaxLv(){
		return 0;
	}

	/// <summary>
	/// Length of one upgrade in the units UpdateRemainigTime counts; GetRemainingHour divides it by
	/// 3600, treating it as seconds.
	/// </summary>
	protected virtual int GetLevupNeedTime(){
		return 0;
	}
	
	protected virtual bool CheckAllowUpgrad(int roleLv){
		return true;
	}
	
	/// <summary>
	/// Hook run by SetLv and AddLv after the level is clamped and before UpdateProperty.
	/// </summary>
	protected virtual void ProcLevup(){
		
	}

    /// <summary>
    /// Persistence hook, called after the level and state changes made here.
    /// </summary>
    protected virtual void SavePro()
    {

    }

	protected virtual float AddLvTimeSteps(){
		return 1;
	}

	public int GetId(){
		return gp;
	}
    
	public void SetWaitOpen(){
		eState=WAITOPEN;
	}

	public bool IsWaitOpen()
	{
        if ((int)eState == WAITOPEN)
			return true;
		else
			return false;
	}

	//得到当前属性    用于显示
	public BaseProperty GetCurrentPro(){
		return currentPro;
	}


	//增加属性   通过轮回技能增加属性	
	public void AddPro(BaseProperty pro )
	{
		property.AddPros(pro);
	}

	public BaseProperty GetProperty(){
		return property;
	}

	public long GetStartTime(){
		return startLevTime;
	}

	/// <summary>
	/// Only the OPEN and STOP states below the maximum level allow an upgrade.
	/// </summary>
	bool AllowUpgrade(int roleLv)
	{
        if ((int)eState == OPEN || (int)eState == STOP)//可升级
		{
			if(!IsMaxLv())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// This has a side effect: a level above the maximum is clamped down to it before true is
	/// returned.
	/// </summary>
	public bool IsMaxLv(){
		if ((int)lv >= GetMaxLv()) {
			lv=GetMaxLv();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Records the start time and moves to UPGRADING, then saves; if AllowUpgrade refuses, nothing
	/// changes and it returns false.
	/// </summary>
	public bool StartUpgrade(int roleLv)
	{

		if(AllowUpgrade(roleLv))
		{
			startLevTime = GameTimer.getTime();
			Debug.Log("start leveup time ========== "+startLevTime);
            eState = UPGRADING;
			SavePro();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unlike AddLv and SetLv, this skips ProcLevup before recomputing properties and saving.
	/// </summary>
	public void UnLv(){
		lv--;
		UpdateProperty();

		Debug.Log("addlev = "+lv);
		SavePro();
	}

	/// <summary>
	/// Only the upper bound is clamped; for example, with a maximum of 10, SetLv(12) stores 10.
	/// </summary>
	public void SetLv(int _lv){
		lv=_lv;
		if(lv>GetMaxLv()){
			lv=GetMaxLv();
		}
		ProcLevup();
		UpdateProperty();
		SavePro();
	}

    //等级加1
	public void AddLv(){
		lv++;
		if(lv>GetMaxLv()){
			lv=GetMaxLv();
		}
		ProcLevup();
		UpdateProperty();
		
		SavePro();
	}

	/// <summary>
	/// Each call advances progress by one unit while UPGRADING. With a need time of 3, the third
	/// call reaches 3, resets the counter, sets UPGRADE and levels up. The state is set before
	/// AddLv so that its SavePro stores UPGRADE.
	/// </summary>
	public virtual void UpdateRemainigTime()
	{
        if ((int)eState == UPGRADING)//升级中
		{
			useTime+=1f;
			if((int)useTime>=GetLevupNeedTime()){
				useTime=0f;
                eState = UPGRADE;//升级
				AddLv();
			}
		}
	}

	//设置升级完成
	public void SetComplate(){
		// Returns to OPEN so that StartUpgrade can run again, and clears the start time.
		Debug.Log("setcompletate");
        eState = OPEN;
		startLevTime=0;
		SavePro();
	}

	//升级是否完成
	public bool UpgradeIsComplate(){
        if ((int)eState == UPGRADE)
			return true;
		else
			return false;
	}

	//state == UPGRADING
	public bool IsUpgrading()
	{
        if ((int)eState == UPGRADING)//升级中
			return true;
		else
			return false;
	}

	//state == OPEN or STOP or UPGRADING
	public bool IsActive()
	{
        // The result matches IsOpen for every code: false only for CLOSE and WAITOPEN, and true
        // for the rest, including TRY, ALLOWGET, ISGET and UPGRADE.
        if ((int)eState == TRY)//试用
		{
			return true;
		}
        else if ((int)eState == CLOSE || (int)eState == WAITOPEN)//闲置 or 等待开启
		{
			return false;
		}
		return true;
	}

	public void Open(){
		eState = OPEN;
	}

	public bool AllowGet()
	{
        if ((int)eState == ALLOWGET)//允许领取
			return true;
		else
			return false;
	}

	//state == OPEN or STOP or UPGRADING
	public bool IsOpen()
	{
		
		if ((int)eState == CLOSE || (int)eState == WAITOPEN)
		{
			return false;
		}
		
		return true;
	}

	public void Close(){
		eState = CLOSE;
	}

	public int GetState(){
		return eState;
	}

	public int GetLv(bool isRank=false){
        // In TRY state the entity borrows the player's own level, unless isRank is set or selfData
        // is null; in those cases the stored level is returned.
        if ((int)eState == TRY && !isRank)
		{
			if (Singleton<PlayerData>.Instance.selfData != null)
			{
				return Singleton<PlayerData>.Instance.selfData.GetLv();
			}
		}
		return lv;
	}

	public int GetRemainigTimes(){
        // Outside UPGRADING this returns the full duration. Otherwise it returns the need time
        // minus the whole units elapsed, floored at 0; for example, 3600 - 1000 = 2600.
        if (!IsUpgrading())//不是升级中
		{
			return GetLevupNeedTime();
		}
		else if(GetLevupNeedTime()-(int)useTime<=0)
		{
			return 0;
		}
		return GetLevupNeedTime()-(int)useTime;
	}

	public string GetRemainingHour(){
		// Rounds up to whole hours: 3600 gives 1 and 3601 gives 2. A value of 0 also gives 1,
		// because -1/60 truncates to 0.
		return ((GetRemainigTimes()-1)/60/60+1).ToString();
	}

	//技能倍率添加
	public void AddAtkMult(float f)
	{
	
		
		currentPro.AddAtkMult(f);
	}
	
	public void AddDefMult(float f)
	{
		currentPro.AddDefMult(f);
	}
	
	public void AddHpMult(float f)
	{
		
		currentPro.AddHpMult(f);
	}
	
	public void AddMpMult(float f)
	{
	
		currentPro.AddMpMult(f);
	}

	public virtual int GetHPInit()
	{
		// In PK mode the maximum HP is scaled by VRENA_HP_SCALE, and AddHp caps at this scaled
		// value; SetArenaHPCurr applies the same scale to current HP.
		if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.PK) {
			return (int)(GetProperty().GetHp()*GameConfig.VRENA_HP_SCALE);
		}
		return GetProperty().GetHp();
	}

	public virtual int GetHPCurr()
	{
        return currentPro.GetHp();
	}

	//获取角色蓝量
	public virtual int GetMPInit()
	{
		return GetProperty().GetMp();
	}

	public int GetMPCurr()
	{
		return currentPro.GetMp();
	}
	

	public virtual float GetSpeedCurr()
	{
        float f = currentPro.GetSpeed();

		return f;
	}

	//回血
	public float GetHPBack()
	{
		if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.PK) 
		{
			// In PK, regeneration is divided by the same scale that GetHPInit multiplies by.
			return (currentPro.GetDefaultReHp() )/GameConfig.VRENA_HP_SCALE;
		}
		return currentPro.GetDefaultReHp() ;
	}
	
	//回蓝
	public float GetMPBack()
	{
        return currentPro.GetDefaultReMp();
	}
	
	//吸血
	public float GetVampireBack()
	{
        return currentPro.GetDefaultVampire();
	}
	
	public void SetArenaHPCurr(){
        currentPro.SetHp((int)(currentPro.GetHp() * GameConfig.VRENA_HP_SCALE));
	}
	
	//伤害HP
	public virtual void KillHp(int damage)
	{
        int h = currentPro.GetHp() - damage;
		// HP is floored at 0, so damage larger than current HP just empties it.
		if(h<0)
		{
			h=0;
		}
        currentPro.SetHp(h);
	}

	//伤害MP
	public void KillMp(int mp)
	{
        int m = currentPro.GetMp() - mp;
		if(m<0)
		{
			m=0;
		}
        currentPro.SetMp(m);
	}

	//加血
	public void AddHp(int damage)
	{
        int h = currentPro.GetHp() + damage;
        if (h > GetHPInit())
		{
            h = GetHPInit();
		}
        currentPro.SetHp(h);
	}

	//加蓝
	public void AddMp(int am)
	{
        //添加属性最小值

        if (am < 1)
        {
            // Any amount below 1, including zero or a negative value, restores at least 1 MP
            // before the cap at GetMPInit.
            am = 1;
        }

        int m = currentPro.GetMp() + am;

        if (m > GetMPInit())
		{
            m = GetMPInit();
		}
        currentPro.SetMp(m);
	}

	public int GetATKCurr()
	{
        int a = currentPro.GetAtk();
        float am = currentPro.GetAtkMult();
		// A multiplier at or below zero acts as a fractional change added to the base; a positive
		// one acts as a plain factor. For attack 100, -0.2 gives 80, 0 gives 100 and 1.5 gives
		// 150.
		if (am <= 0)
		{
			return (int)(a + a*am);
		}
		else
		{
			return (int)(a * am);
		}
	}
	
	public int GetDEFCurr()
	{
        int d = currentPro.GetDef();
        float dm = currentPro.GetDefMult();
		if (dm <= 0)
		{
			// Defense follows the same multiplier rule as attack.
			return (int)(d + d*dm);
		}
		else
		{
			return (int)(d * dm);
		}
	}
	
	//获取暴击倍率
	public float GetCritDamage()
	{
        return currentPro.GetCrit();
	}

	//计算本次是否暴击
	public bool isCrit()
	{
		// The float Random.Range includes both ends; crit odds of 0.25 succeed on about a quarter
		// of calls.
		float f = UnityEngine.Random.Range(0.0f, 1.0f);
		if (f < currentPro.GetCritOdds())
			return true;
		else
			return false;
	}

	public bool isBlock()
	{
        float f = UnityEngine.Random.Range(0.0f, 1.0f);
        if (f < currentPro.GetBlock())
            return true;
        else
            return false;
	}
	
	public float GetAccuracy()
	{
        return currentPro.GetAccuracy();
	}
	
	//计算本次是否命中
	public bool isHit(float acc)
	{
        // The hit chance is the given accuracy minus this target's dodge: 0.9 against 0.3 gives
        // 0.6, and any result at or below 0 never hits.
        float a = acc - currentPro.GetDodge();
        float f = UnityEngine.Random.Range(0.0f, 1.0f);
            if (f < a)
            return true;
        else
            return false;
	}

    public ControllerBase.TriggerState GetSkillTrigger(string skillName)
    {
        // Stun is rolled first and overrides the skill's own trigger. This method and
        // GetVertigoTime need a subclass GetASkillConfig that returns non-null, because the base
        // returns null.
        float f =currentPro.GetVertigo();//发生眩晕的概率
        float k = UnityEngine.Random.Range(0.0f, 1.0f);

        if (k < f)
        {
            return ControllerBase.TriggerState.Vertigo;
        }
        else
        {
            return GetASkillConfig(skillName).GetTriggerState();
        }
    }

	public virtual bool isCanBlock()
	{
		return true;
	}
	
	public virtual bool isCanVertigo()
	{
		return true;
	}
	
	public virtual bool isCanFly()
	{
		return true;
	}
	
	public virtual bool isCanDown()
	{
		return true;
	}

	public virtual bool isCanBack()
	{
		return true;
	}

	public virtual float GetMinRange()
	{
		return 2.5f;
	}
	
	public virtual float GetMaxRange()
	{
		return 3.2f;
	}
	
	public virtual float GetWeight()
	{
		return 1f;
	}

	public virtual float GetZoom()
	{
		return 1.0f;
	}

	public virtual float GetInterval()
	{
		return 1.0f;
	}

	public virtual string GetAI()
	{
		return "";
	}
	
	public virtual string GetPortrait()
	{
		return "";
	}

	public virtual float GetBackResistance(){
		return 0;
	}

	public virtual float GetSkillAdd(string skillName)
	{
		return 0;
	}

    public virtual float GetVertigoTime(string skillName)
    {
        return GetASkillConfig(skillName).VertigoTime;
    }
	public virtual ActiveSkillConfig GetASkillConfig(string skillName)
	{
		return null;
	}

    public virtual StateConfig GetStateConfig(string skillName, ControllerBase.AttackStage stage)
    {
        return null;
    }
}
