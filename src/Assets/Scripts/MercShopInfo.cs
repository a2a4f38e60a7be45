/*
 * Keeps the mercenary shop's current offer as two parallel lists: mercenary ids in `mers`, and in
 * `isBuy` a purchase flag for the slot at the same index. It also holds a paid-refresh counter, a
 * start timestamp and a red-dot flag. The parameterless constructor rolls a fresh offer at once,
 * while the `nMerShopInfo` constructor restores a saved offer without rolling. `Refresh` sorts
 * eligible configs into boss, warcraft and normal pools by mercenary type, then fills each slot
 * with a random draw from one pool. `BuyMer` and `LookRed` change state and then ask `BatNet` to
 * save player data.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class MercShopInfo{
	/// <summary>
	/// Mercenary id that `Refresh` keeps out of the random offer; `HasBuySpMer` and `Refresh` check
	/// whether the player already has it.
	/// </summary>
	public static int spMerId=1101;
	private List<int> mers;
	/// <summary>
	/// Same length and order as `mers` after `Refresh`, so `isBuy[k]` is the purchase flag of the
	/// mercenary in slot k.
	/// </summary>
	private List<bool> isBuy;
	/// <summary>
	/// Number of slots per offer; `Refresh` uses it for both list lengths.
	/// </summary>
	private ObscuredInt maxShowCount=3;

	public ObscuredBool needShowRed;
	public ObscuredLong startTime;

	private List<MercenaryConfig> allowMers=null;

	private ObscuredBool hasBuySpMer=false;
	private ObscuredInt shopRefreshCount=0;

	public MercShopInfo(){
		needShowRed=true;
		Refresh ();
	}

	/// <summary>
	/// Restores saved lists and counters as they are, with no reroll, so a reload shows the same
	/// offer and purchase flags.
	/// </summary>
	public MercShopInfo(nMerShopInfo ms){
		mers=ms.shop;
		isBuy=ms.state;
		startTime=(ObscuredLong)ms.startTime;
		this.shopRefreshCount=(ObscuredInt)ms.shopRefreshCount;
	}

	public void LookRed(){
		SetStartTime ();
		needShowRed = false;
		Singleton<BatNet>.Instance.SavePlayerData ();
	}

	public void SetStartTime(){
		// Records the time only while it is still zero, so later calls keep the first recorded
		// start.
		if ((long)startTime == 0) {
			startTime = GameTimer.getTime();
		}
	}

	public int UseTime(){
		int utime=GameTimer.ComputeUseTime((long)startTime);
		return utime;
	}

	public List<int> GetShopList(){
		return mers;
	}

	public List<bool> GetShopState(){
		return isBuy;
	}

	public void BuyMer(MercenarInfo mci){
		for (int ii = 0; ii < mers.Count; ii++) {
			// Marks every slot whose id matches the bought mercenary.
			if (mers [ii] == mci.GetId ()) {
				isBuy [ii] = true;
			}
		}

		Singleton<BatNet>.Instance.SavePlayerData ();
	}

	/// <summary>
	/// Latches to true once the special mercenary is open; nothing in this class sets it back to
	/// false.
	/// </summary>
	public bool HasBuySpMer(){
		if(Singleton<PlayerData>.Instance.GetMercenaryById(spMerId)!=null){
			if(Singleton<PlayerData>.Instance.GetMercenaryById(spMerId).IsOpen()){
				hasBuySpMer = true;
			}
		}
		return hasBuySpMer;
	}

	public void AddRefreshCount(){
		shopRefreshCount++;
	}

	public int GetShopRefreshCount(){
		return shopRefreshCount;
	}

	public void RefreshCount(){
		shopRefreshCount = 0;
	}

	public int GetRefreshShopPrice(){
		// Past the end of the price table the last entry is reused, e.g. with 3 prices and a count
		// of 5, index 2 is charged.
		if (shopRefreshCount < GameConfig.SHOP_REFRESH_PRICE.Length) {
			int p = (int)GameConfig.GetDaimond (GameConfig.SHOP_REFRESH_PRICE [(int)shopRefreshCount]);
			return p;
		} else {
			int p = (int)GameConfig.GetDaimond (GameConfig.SHOP_REFRESH_PRICE[GameConfig.SHOP_REFRESH_PRICE.Length-1]);
			return p;
		}
	}

	public void Refresh(){
		if(Singleton<PlayerData>.Instance.GetMercenaryById(spMerId)!=null){
			if(Singleton<PlayerData>.Instance.GetMercenaryById(spMerId).GetState()!=0){
				hasBuySpMer = true;
			}
		}

		List<MercenaryConfig> normers = new List<MercenaryConfig>();
		List<MercenaryConfig> wfMerfs = new List<MercenaryConfig> ();
		List<MercenaryConfig> bosss = new List<MercenaryConfig> ();

		allowMers = new List<MercenaryConfig>();

		List<MercenaryConfig> mercfs = GameDB.GetMercenaryConfigs ();
		for (int i = 0; i < mercfs.Count; i++) {
			// Only configs with nonzero `RBM` go into the pools, and the special mercenary never
			// does.
			if(mercfs[i].RBM!=0 && mercfs[i]._id!=spMerId){
				allowMers.Add(mercfs[i]);
				MercenarInfo mer=new MercenarInfo (mercfs [i]._id,1,1);
				switch (mer.GetMercanarType ()) {
				case MercenarType.NOVICIATE:
				case MercenarType.SENIOR:
					normers.Add (mercfs [i]);
					break;
				case MercenarType.WARCRAFT:
					wfMerfs.Add (mercfs [i]);
					break;
				case MercenarType.BOSS:
					bosss.Add (mercfs [i]);
					break;
				}
			}
		}

		Debug.Log ("normer.count = " + normers.Count + " wfMerf = " + wfMerfs.Count + " boss= " + bosss.Count);

		mers=new List<int>();
		isBuy = new List<bool> ();
		for (int k = 0; k < maxShowCount; k++) {
			isBuy.Add (false);
		}

		int i2 = 0;

			for (int k = i2; k < maxShowCount; k++) {
				// `Random.Range(0, 101)` on ints yields 0..100. Values 0..9 pick a boss, 10..19 a
				// warcraft type, and the rest a normal one; for example, 15 gives `blevel` 1.
				int dlport = Random.Range (0, 101);
				int blevel = 0;
				if (dlport < 10) {
					blevel = 0;
				} else {
					if (dlport < 20) {
						blevel = 1;
					} else {
						blevel = 2;
					}
				}

				switch (blevel) {
				case 0:
					int bosscofig = Random.Range (0, bosss.Count);
					MercenaryConfig mercnaryBoss = bosss [bosscofig];
					// Removing the drawn config from its pool keeps one mercenary from filling two
					// slots.
					bosss.RemoveAt (bosscofig);
					mers.Add (mercnaryBoss._id);
					break;
				case 1:
					int wfcofig = Random.Range (0, wfMerfs.Count);
					MercenaryConfig mercnaryWf = wfMerfs [wfcofig];
					wfMerfs.RemoveAt (wfcofig);
					mers.Add (mercnaryWf._id);
					break;
				case 2:
					int merfcofig = Random.Range (0, normers.Count);
					MercenaryConfig mercnary = normers [merfcofig];
					normers.RemoveAt (merfcofig);
					mers.Add (mercnary._id);
					break;
				}

			}
	}
}
