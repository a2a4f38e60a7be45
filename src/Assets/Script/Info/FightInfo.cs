/*
 * Tracks the fighting-spirit build: a level, points to spend, and eight attribute slots whose
 * totals come from config entries 1 to 8. UpdateProperty sums the slots into property. Start
 * copies that into currentPro and loads a countdown from slot 8, UseTime ticks the countdown and
 * reports to the callback, and Stop clears the effect. AddSourceLv spends fighting-spirit currency
 * in four sub-steps per level, and each level grants one more point.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class FightInfo : BaseInfo {

	private int remainingPoint;
	private int[] pros;
	private int tempLv;
	private int levupCount;
	private bool isStart;
	public float keepTime;
	private bool isFrist = true;


	private Action<float,bool> callback;
	/// <summary>
	/// Starts with one spendable point per level and all eight slots at zero.
	/// </summary>
	public FightInfo(int l)
	{
		lv = l;
		remainingPoint = l;
		levupCount = 0;
		pros = new int[8];
		isFrist = true;
		currentPro = new BaseProperty ();
		UpdateProperty ();
	}

	public FightInfo(nFightData fi)
	{
		remainingPoint = fi.remaingPoint;
		lv = fi.lv;
		levupCount = fi.levupCount;
		tempLv = fi.tempLv;
		pros = fi.pros;
		isFrist = fi.isFrist;
		currentPro = new BaseProperty ();

		UpdateProperty ();
	}

	protected override void SavePro(){
	}

	public override void UpdateProperty()
	{
		property = new BaseProperty ();
		currentPro = new BaseProperty ();
		for (int i = 0; i < pros.Length; i++) {

			// Slot i uses config id i + 1, and its value is InitNum + EverLevel × points. For
			// example, 10 + 5 × 3 = 25 for three points.
			property.AddPros(new BaseProperty(GetConfig (i + 1).AttID,GetConfig (i + 1).InitNum + GetConfig (i + 1).EverLevel*pros[i]));
		}
	}
		

	public float GetKeepTime()
	{
		return keepTime;
	}


	public void UseTime()
	{
		if(isStart)
		{
			// Each call takes 0.1 off. From 0.25 it goes to 0.15, then 0.05, then -0.05, and that
			// third call clamps to 0, stops, and passes true to the callback.
			keepTime -= 0.1f;
			if(keepTime < 0)
			{
				isStart = false;
				keepTime = 0;
				if(callback != null)
				{
					callback(keepTime,true);
				}
			}
			else
			{
				if(callback != null)
				{
					callback(keepTime,false);
				}
			}
		}

	}

	public int GetLevupCount()
	{
		return levupCount;
	}
		
	public int GetRemaingPoint()
	{
		return remainingPoint;
	}

	public void ResetCurrentPro()
	{
		currentPro = new BaseProperty ();
	}

	public void Stop()
	{
		currentPro = new BaseProperty ();
		// The role's hp, mp and four multipliers are read before ResetCurrentPro and written back
		// afterwards, so only this effect's part is dropped. The callback is not called.
		int hp = Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetCurrentPro ().GetHp (false);
		int mp = Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetCurrentPro ().GetMp (false);
		float hpp = Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetCurrentPro ().GetHpMult ();
		float mpp = Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetCurrentPro ().GetMpMult ();
		float atkmul = Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetCurrentPro ().GetAtkMult ();
		float defmul = Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetCurrentPro ().GetDefMult ();
		Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().ResetCurrentPro ();
		Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetCurrentPro ().SetHpMult (hpp);
		Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetCurrentPro ().SetMpMult (mpp);
		Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetCurrentPro ().SetAtkMult (atkmul);
		Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetCurrentPro ().SetDefMult (defmul);
		Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetCurrentPro ().SetHp (hp);
		Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetCurrentPro ().SetMp (mp);
		isStart = false;
	}
		
	public bool IsStarted()
	{
		return isStart;
	}
		
		
	public void Start(Action<float,bool> cb)
	{
		callback = cb;
		// Slot 8 sets the duration with the same InitNum + EverLevel × points formula.
		keepTime = GetConfig (8).InitNum + GetConfig (8).EverLevel*pros[7];
		currentPro = new BaseProperty (property, true);
		Debug.Log ("property. hp = " + property.GetHp (false));
		isStart = true;
	}
		


	public float GetTestKeeptime()
	{
		return GetConfig (8).InitNum + GetConfig (8).EverLevel*pros[7];
	}

	public bool SetPros(int i)
	{
		//增加主属性
		//判断是否到上限
		if (pros [i] >= GameConfig.FIGHT_POINT_MAX_LV) {
			return false;
		}
		//判断是否还有剩余点数
		if (remainingPoint <= 0) {
			return false;
		}
		pros [i]++;
		remainingPoint--;
		// SavePro has an empty body in this class.
		SavePro ();
		return true;
	}

	public int GetLevupNeddSource()
	{
		// The cost of the next sub-step is read from the settings at tempLv + 1, that is indexes 1
		// to 4.
		return (int)GameDB.GetSettings ().FightingSpiritExpValue.GetValue (tempLv + 1);
	}

	public bool AddSourceLv()
	{
		if (lv >= GameConfig.FIGHT_MAX_LV) {
			return false;
		}
		if (Singleton<PlayerData>.Instance.GetFightSource () >= GetLevupNeddSource()) {
			
			Singleton<PlayerData>.Instance.GetBag ().UseMoney (GameConfig.FIGHT_ITEMID, GetLevupNeddSource ());
			Singleton<PlayerData>.Instance.AddTaskCondition (Task.ConditionType.FightPoint, 1);
			tempLv++;
			// tempLv moves 0→1→2→3→4. At 4 it wraps to 0, and the level and spendable points each
			// rise by one.
			if (tempLv > 3) {
				tempLv = 0;
				remainingPoint++;
				lv++;
			}

			Singleton<BatNet>.Instance.SavePlayerData ();
			return true;
		}
		return false;
	}


	public FightingSpiritConfig GetConfig(int id)
	{
		return GameDB.GetFightingSpiritConfig (id);
	}

	public void Reset()
	{
		// Refunds every point by setting the pool back to the level and clearing the slots.
		remainingPoint = GetLv (false);
		for(int i = 0; i < pros.Length;i++)
		{
			pros [i] = 0;
		}
		SavePro ();
	}

	public int GetTempLv()
	{
		return tempLv;
	}

	public int[] GetPros()
	{
		// Returns the live array, so a caller's edits change this object.
		return pros;
	}

	public bool IsFirst()
	{
		return isFrist;
	}

	public void SetFirst()
	{
		isFrist = false;
	}
}
