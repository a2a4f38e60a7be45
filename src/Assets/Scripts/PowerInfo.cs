/*
 * Manages the player's power: it is stored as a quantity of the `POWER_ITEM` money item in the bag
 * and regenerates one point per `RE_POWER_TIME`. Regeneration rides on `BaseInfo`'s timer fields
 * (`eState`, `startLevTime`, `useTime`): `ProcLevup` grants a point and restarts the timer, and
 * the restoring constructor and `TimeReset` grant points for whole periods that passed. Natural
 * gains stop at a cap derived from VIP configs, while bought power is added without that cap.
 * Purchases are counted for pricing and for the remaining-buy limit.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PowerInfo : BaseInfo {

	/// <summary>
	/// Purchases made so far; it drives `GetPrice` and `GetRemaningBuyCount`, and only `Reset` sets
	/// it back to zero.
	/// </summary>
	private int buyCount;
	private long powerStartTime;

	public PowerInfo(){
		buyCount = 0;
		powerStartTime = GameTimer.getTime ();
	}

	public PowerInfo(nPowerInfo info){
		buyCount=info.buyCount;
		eState=(ObscuredInt)(int)State.REST;
		startLevTime=(ObscuredLong)info.powerStartTime;
		useTime=(ObscuredFloat)(float)GameTimer.ComputeUseTime((long)startLevTime);
		// Whole regen periods elapsed since the saved start; e.g. with `RE_POWER_TIME` 300 and 700
		// elapsed, 2 points are granted and `useTime` keeps 100.
		int getNum=(((int)useTime)/(int)GameConfig.RE_POWER_TIME);
		for (int i = 0; i < getNum; i++) {
			AddPower ();
		}
		// The timer restarts only if points were granted; the remainder kept in `useTime` holds
		// the partial progress.
		if (getNum > 0) {
			startLevTime = GameTimer.getTime();
		}
		useTime = (ObscuredFloat)(((float)useTime) % (int)GameConfig.RE_POWER_TIME);
	}

	public void TimeReset(int timeDiff){
		// Same split as the restoring constructor, but on the current progress plus `timeDiff`.
		int getNum=((int)((float)useTime+timeDiff)/(int)GameConfig.RE_POWER_TIME);
		for (int i = 0; i < getNum; i++) {
			AddPower ();
		}
		useTime = (ObscuredFloat)(float)((int)((float)useTime + timeDiff) % (int)GameConfig.RE_POWER_TIME);
	}

	public int GetBuyCount(){
		return buyCount;
	}

	public void Reset(){
		buyCount = 0;
	}

	public int GetRemaningBuyCount(){
		// Allowed buys are the VIP level's `buyPower` plus the default count, minus what has
		// already been bought.
		return GameDB.GetVipConfig(Singleton<PlayerData>.Instance.GetVip()).buyPower+(int)GameConfig.DEFUALT_BUYPOWER_COUNT - buyCount;
	}

	public int GetPrice(){
		// Once purchases exceed the price table, the last price keeps being charged.
		if (buyCount >= GameConfig.BUY_POWER_PRICE.Length) {
			return (int)GameConfig.GetDaimond (GameConfig.BUY_POWER_PRICE [GameConfig.BUY_POWER_PRICE.Length - 1]);
		} else {
			return (int)GameConfig.GetDaimond (GameConfig.BUY_POWER_PRICE [buyCount]);
		}
	}

	System.Action rePowerCallback=null;
	public void SetCallBack(System.Action cb){
		rePowerCallback = cb;
	}

	protected override int GetLevupNeedTime ()
	{
		return (int)GameConfig.RE_POWER_TIME;
	}

	protected override void ProcLevup ()
	{
		AddPower ();
		eState=(ObscuredInt)(int)State.REST;
		startLevTime = GameTimer.getTime ();
		if (rePowerCallback != null) {
			rePowerCallback ();
		}
	}

	public int GetMaxPower(){
		int power = (int)GameConfig.DEFUALT_POWER;
		// Checks the VIP configs below the player's VIP level; the last one with `addType2` 6 sets
		// the cap outright instead of adding to it.
		for (int i = 0; i < Singleton<PlayerData> .Instance.GetVip(); i++) {
			VipConfig vc=GameDB.GetVipConfig(i);
			if (vc.addType2 == 6) {
				power=vc.addCount2;
			}
		}
		return power;
	}

	public int GetPower(){
		int num = 0;
		// With no power item in the bag, the power counts as 0.
		ItemInfo ii = Singleton<PlayerData> .Instance.selfData.bag.GetMoneyItemById ((int)GameConfig.POWER_ITEM);
		if (ii == null) {
			num = 0;
		} else {
			num = ii.GetNum ();
		}
		return num;
	}

	public bool IsMaxPower(){
		if (GetPower () >= GetMaxPower ()) {
			return true;
		}
		return false;
	}

	public void BuyPower(){
		if(Singleton<PlayerData>.Instance.UseDaimond(GetPrice())){
			// A purchase grants a fixed 120 points and does not check `GetMaxPower`, unlike
			// `AddPower`.
			int addNum=120;
			Singleton<PlayerData> .Instance.selfData.bag.AddItem (new ItemInfo((int)GameConfig.POWER_ITEM,addNum,false));
			buyCount++;
		}else{
			TipTools.ShowTip ("钻石不足，请充值钻石!",3);
		}

	}

	public void AddPower(){
		int num = 0;
		ItemInfo ii = Singleton<PlayerData>.Instance.selfData.bag.GetMoneyItemById ((int)GameConfig.POWER_ITEM);
		if (ii == null) {
			num = 0;
		} else {
			num = ii.GetNum ();
		}
		// A regenerated point is added only while power is below the cap, so offline catch-up
		// stops at the cap.
		if (num < GetMaxPower ()) {
			num = num + 1;
			Singleton<PlayerData> .Instance.selfData.bag.AddItem (new ItemInfo((int)GameConfig.POWER_ITEM,1,false),false);
		}
	}

	public bool UsePower(int i){
		if (GetPower() >= i) {
			// Spending power puts a non-resting timer back into REST from now.
			if (eState != (ObscuredInt)(int)State.REST) {
				eState=(ObscuredInt)(int)State.REST;
				startLevTime = GameTimer.getTime ();
			}
			Singleton<PlayerData> .Instance.selfData.bag.UseMoney ((int)GameConfig.POWER_ITEM,i);
			return true;
		}
		return false;
	}
}
