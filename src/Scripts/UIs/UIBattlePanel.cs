/*
 * Drives the campaign map screen: choosing a chapter map, switching between normal and hard
 * levels, opening a level's detail view and starting, sweeping or resetting it, plus rank, reward
 * and tutorial highlights. Init(back) must run first because it picks the player marker and loads
 * the map names that ShowMap reads. Init2 then works out which map to open from GameManager's
 * LvlID, and ShowMap lays out that map's level buttons. The field mapIndex holds the 1-based map
 * number, isHard the selected tab, and StartGameInfo the level in the detail view. A nonzero LvlID
 * means "place the markers at this level", and ShowLevel and ShowMap reset it to 0.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class UIBattlePanel : ButtonInterface
{
	public Transform Map1Btn;
    public Transform Level1;
	public Transform ChallengesBtn;
	public Transform ChangeSkillBtn;
	public Transform ChangeSkillObject;
	public GameObject[] MapBtns;
	public GameObject[] Maps;
	public GameObject MapShows;
	public GameObject MapLevelBtns;
	public UISprite BattleHardLevelBtn;
	public UISprite BattleLevelBtn;
	public Transform PlayerMan;
	public Transform PlayerGril;
	public Transform BattleLevelArrow;
	public Transform BattleArrow;
	public UILabel DiamondLabel;
	public UILabel GoldLabel;
	public GameObject mopup;

	public UILevelRankList LevelRankList;
	public UILevelReward LevelReward;
    public GameObject BoxLight;

	bool isHard = false;
	/// <summary>
	/// 1-based map number; the button and map arrays are indexed with mapIndex - 1, and the Map
	/// buttons parse it from their names.
	/// </summary>
	int mapIndex = 0;
	int LevelIndex = 10;
	int HardLevelIndex = 2;

	/// <summary>
	/// Base diamond prices for a reset, indexed by the level's refresh count and clamped to the
	/// last entry; GameConfig.GetDaimond converts the base value before it is shown and charged.
	/// </summary>
	int[] ResetMapCountDaimond = { 20, 50, 50, 100, 100, 200, 200, 400 };
	/// <summary>
	/// Refresh count read when the reset dialog opens; BuyCountsSure reuses it after confirmation,
	/// so the price shown and the price charged come from the same index.
	/// </summary>
	int BuyCount = 0;

	bool isGuide = false;
	bool isSkillGuide = false;
	LevelInfo StartGameInfo;

	Action backAction;

	List<string> mapNames;
	LevelInfo currentLevel;
	/// <summary>
	/// True when the panel was opened by Init(mapId, levId, cb): the music is not started, BackBtn
	/// destroys the panel instead of calling back, and leaving the level view also calls back.
	/// </summary>
	bool isClipTo = false;

	Transform currentPlayer;

	/// <summary>
	/// isClipTo must be set before Init2 so Init skips the music, and LvlID is set so Init2 opens
	/// that level's map before ShowLevel opens its detail view.
	/// </summary>
	public void Init (int mapId, int levId, Action cb)
	{
		isClipTo = true;
		Singleton<GameManager>.Instance.LvlID = levId;
		Init2 (cb);
		ShowLevel (Singleton<PlayerData>.Instance.GetlevelById (levId), null);
	}

	/// <summary>
	/// Shows only the marker matching IsMan(), then gives each map button the first level of map i
	/// + 1, so button 0 shows map 1.
	/// </summary>
	public void Init (Action back)
	{
		ChangeSkillObject.gameObject.SetActive (false);
		PlayerMan.gameObject.SetActive (false);
		PlayerGril.gameObject.SetActive (false);
		if (Singleton<PlayerData>.Instance.selfData.IsMan ()) {
			currentPlayer = PlayerMan;
		} else {
			currentPlayer = PlayerGril;
		}
		currentPlayer.gameObject.SetActive (true);

		if (!isClipTo) {
			AudioTools.instance.GetAudioManager ().PlaySE ("Battle");
		}
		mapNames = GameDB.GetMapNames ();
		MapLevelBtns.SetActive (false);
		for (int i = 0, n = MapBtns.Length; i < n; i++) {
			MapBtns [i].GetComponent<BattleMapBtn> ().Init (Singleton<PlayerData>.Instance.GetFirstLevelByMap (i + 1));
		}
		OpenNoviceGuide ();
		backAction = back;
		SetGoldLabel ();
		SetBattleArrow ();
	}

	void SetBattleArrow ()
	{
		// A local, not the field: walks the maps in order and keeps the last one whose first
		// normal level is active and within the role level, stopping at the first that fails. With
		// maps 1 and 2 passing and map 3 failing it ends at 1, the second button; if map 1 fails
		// it stays 0.
		int mapIndex = 0;
		for (int i = 0; i < (int)GameConfig.MAP_COUNT; i++) {
			LevelInfo info = Singleton<PlayerData>.Instance.GetLevelByMap (i + 1, LevelType.NORMAL) [0];
			if (info.IsActive () && Singleton<PlayerData>.Instance.selfData.GetLv () >= info.NeedRoleLv ()) {
				mapIndex = i;
			} else {
				break;
			}
		}
		BattleArrow.gameObject.SetActive (true);
		BattleArrow.SetParent (MapBtns [mapIndex].transform, false);
		BattleArrow.localPosition = new Vector3 (0, 20);
	}

	public void Init2 (Action back)
	{
		FSM.GetCrtID = FSMStateID.BattlePanel;
		Init (back);

		// If the target level is not reached yet (state 0) or needs a higher role level, the id
		// steps back one, so the map opened holds the previous level.
		LevelInfo info = new LevelInfo (Singleton<GameManager>.Instance.LvlID);

		if (Singleton<PlayerData>.Instance.GetlevelById (Singleton<GameManager>.Instance.LvlID).GetState () == 0 ||
		    info.NeedRoleLv () > Singleton<PlayerData>.Instance.selfData.GetLv ()) {
			Singleton<GameManager>.Instance.LvlID -= 1;
			info = new LevelInfo (Singleton<GameManager>.Instance.LvlID);
		}

		mapIndex = info.GetMapID ();
		Debug.Log ("LEVEID = " + Singleton<GameManager>.Instance.LvlID);
		// Ids above 1000 are hard levels, whose map ids start at 101, so subtracting 100 gives the
		// map number (103 becomes 3). If that map's hard mode is closed, the id drops by 1000 to
		// the normal level.
		if (Singleton<GameManager>.Instance.LvlID > 1000) {

			mapIndex -= 100;
			if (Singleton<PlayerData>.Instance.CheckMapIsOpenHard (mapIndex)) {
				isHard = true;
			} else {
				isHard = false;
				Singleton<GameManager>.Instance.LvlID -= 1000;
			}
		}
		if (mapIndex > (int)GameConfig.MAP_COUNT) {
			mapIndex = (int)GameConfig.MAP_COUNT;
		}
		ShowMap (mapIndex - 1);
	}

	void ShowLevel (LevelInfo inf, Transform tf)
	{
		Maps [mapIndex - 1].GetComponent<UIBattlePanelMap> ().SetBossIcon ();
		StartGameInfo = inf;
		// Cleared so later ShowMap calls place the markers from progress rather than from this id.
		Singleton<GameManager>.Instance.LvlID = 0;
		int StartId = (StartGameInfo.GetMapID () - 1) * 10 + StartGameInfo.GetLevelID ();
		if (isHard) {
			StartId = (StartGameInfo.GetMapID () - 101) * 10 + StartGameInfo.GetLevelID ();
		}
		int levelCount = isHard ? HardLevelIndex : LevelIndex;
		// A locked level only shows a tip, and the detail view stays closed.
		if (!StartGameInfo.IsActive ()) {
			TipTools.ShowTip ("无法挑战，请挑战当前关卡。");
			return;
		}
		// The level arrow shows only while the level whose id is the map id times ten (map 3 gives
		// 30) is not open.
		BattleLevelArrow.gameObject.SetActive (!Singleton<PlayerData>.Instance.GetlevelById (inf.GetMapID () * 10).IsOpen ());
		// tf is null when called from Init(mapId, levId, cb), so the marker keeps the place
		// ShowMap gave it.
		if (tf != null) {
			SetPlayManPos (tf);
		}
		MapShows.SetActive (true);
		MapShows.GetComponent<MapShow> ().Init (StartGameInfo);
		OpenSkillNoviceGuide ();
	}

	void SetGoldLabel ()
	{
		DiamondLabel.text = Singleton<PlayerData>.Instance.GetDaimond ().ToString ();
		GoldLabel.text = Singleton<PlayerData>.Instance.GetGold ().ToString ();
	}

	public override void procTouchUp  (GameObject n)
	{
		// Dispatches on the touched object's name, so renaming a button in the scene disconnects
		// its case.
		switch (n.name) {
		case "DiamondAddBtn":
			GameObject obj = ResourceLoader.CreateCommonObj ("RechargeStorePanel", this.transform.parent);
			obj.GetComponent<UIRechargeStorePanel> ().Init (SetGoldLabel, true);
			break;
		case "GoldAddBtn":
			GameObject foo = PrefabManager.instance.CreateObject ("DiamondToGold", this.transform.parent);
			foo.GetComponent<UIDiamondToGold> ().Init (SetGoldLabel);
			Debug.Log ("购买金币");
			break;
		case "Map1":
		case "Map2":
		case "Map3":
		case "Map4":
		case "Map5":
		case "Map6":
		case "Map7":
		case "Map8":
		case "Map9":
			// The digits after "Map" give the number: "Map7" sets mapIndex 7 and shows index 6.
			// The field is updated even when the map is locked.
			mapIndex = int.Parse (n.name.Substring (3));
			if (MapBtns [mapIndex - 1].GetComponent<BattleMapBtn> ().MapIsOpen ()) {
				ShowMap (mapIndex - 1);
			} else {
                    TipTools.ShowTip("关卡未开启", 1f);
			}
			break;
		case "Level1":
		case "Level2":
		case "Level3":
		case "Level4":
		case "Level5":
		case "Level6":
		case "Level7":
		case "Level8":
		case "Level9":
		case "Level10":
			if (isGuide) {
					NoviceGuide.ClearHightLight ();
					NoviceGuide.SetHightLight (ChallengesBtn, "开始挑战吧！");
			}
			// The touched level button carries the LevelInfo to show and is where the player
			// marker moves.
			ShowLevel (n.GetComponent<BattleMapBtn> ().GetInfo (), n.transform);
			break;
		case "BackBtn":
			AudioTools.instance.GetAudioManager ().StopSE ("Battle");
			if (isClipTo) {
				UnityEngine.Object.Destroy (gameObject);
			} else if (backAction != null) {
				backAction ();
			}
			break;
		case "ThreeStarsBtn":
			// Checks run in order: sweeping allowed by VIP, three stars, power at least the
			// level's energy, rushes left, then one sweep ticket spent. The first failing check
			// shows a tip and stops.
			if (!Singleton<PlayerData>.Instance.MopUp ()) {
				TipTools.ShowTip ("升级VIP，开启扫荡功能。");
				return;
			} else if (StartGameInfo.GetStar () < 3) {
				TipTools.ShowTip ("必须获得三星才能扫荡");
				return;
			} else if (Singleton<PlayerData>.Instance.GetPowerInfo ().GetPower () < StartGameInfo.GetEnergy ()) {
				TipTools.ShowTip ("体力不足。");
				return;
			} else if (StartGameInfo.GetRemaingRushCount () <= 0) {
                    TipTools.ShowTip("已达到今日最搞挑战次数", 1f);
				return;
			} else {
				if (Singleton<PlayerData>.Instance.UseMopup (1)) {
					// The detail view is hidden while MopupUI runs; MopupBack reopens it with the
					// same level.
					MapShows.SetActive (false);
					mopup.SetActive (true);
						mopup.GetComponent<MopupUI> ().Init (StartGameInfo, MopupBack);
				} else {
					TipTools.ShowTip ("扫荡券不足", 2);
				}
				Debug.Log ("三星扫荡");
				break;
			}
			break;

		case "SkillChange":
			if (isSkillGuide) {
				ChangeSkillObject.gameObject.SetActive (true);
				NoviceGuide.ClearHightLight ();
				NoviceGuide.SetHightLight (ChangeSkillObject, "手动拖拽已有技能到装备栏即可上阵新技能", 5);
			}
			PrefabManager.instance.CreateObject ("ArenaSkillPanel", base.transform).GetComponent<UIArenaSkillPanel> ().Init (Singleton<PlayerData>.Instance.GetBattleUsedSkillList (), ChangeSkillBackAction);
			break;
		case "ChangeSkillObject":
			ChangeSkillObject.gameObject.SetActive (false);
			NoviceGuide.ClearHightLight ();
			NoviceGuide.NoviceGuideGameObject.SetActive (false);
			break;
		case "ChallengesBtn":
			// The level id is stored and the guide ended before power and remaining rushes are
			// checked.
			Singleton<GameManager>.Instance.SetLvlID (StartGameInfo.GetId ());
			if (isGuide) {
				EndNoviceGuide ();
			}
			if (Singleton<PlayerData>.Instance.GetPowerInfo ().GetPower () < StartGameInfo.GetEnergy ()) {
                    TipTools.ShowTip("体力不足。", 1f);
				return;
			} else if (StartGameInfo.GetRemaingRushCount () <= 0) {
                    TipTools.ShowTip("已达到今日最搞挑战次数");
				return;
			}
                UILoading.LoadingTo("GameScene2D");
			break;
		case "BuyCountsBtn":
			BuyCount = StartGameInfo.GetRefreshCount ();
			// Refused only when the refresh count exceeds the VIP level, so VIP 2 still opens the
			// dialog at counts 0, 1 and 2.
			if (BuyCount > Singleton<PlayerData>.Instance.GetVip ()) {
				TipTools.ShowTip ("刷新次数不足，购买VIP提升次数", 1);
				return;
			}
			// The price index is the refresh count capped at 7: count 3 costs base 100, and count
			// 9 costs base 400.
			int resetCount = BuyCount >= ResetMapCountDaimond.Length - 1 ? ResetMapCountDaimond.Length - 1 : BuyCount;
			TipTools.ShowDailog (string.Format (Singleton<TextTool>.Instance.LanguageForNGUI ("重置关卡进入次数需要花费{0}钻石，\n是否继续？(今日已重置{1}次)"), GameConfig.GetDaimond (ResetMapCountDaimond [resetCount]), BuyCount), true, BuyCountsSure, BuyCountsNo);
			break;
		case "MapShowsBackBtn":
			if (isClipTo) {
				if (backAction != null) {
					backAction ();
				}
			}
			// Labels are refreshed because a reset or recharge made from this view can change
			// diamonds.
			SetGoldLabel ();
			MapShows.SetActive (false);
			break;
		case "BattleHardLevelBtn":
			if (Singleton<PlayerData>.Instance.CheckMapIsOpenHard (mapIndex)) {
				// The sprite name doubles as tab state: BtnBG2 marks the selected tab, so pressing
				// the active tab does nothing. For BattleLevelBtn, the hard button showing
				// EquipBtn means normal is already selected.
				if (BattleHardLevelBtn.spriteName == "BtnBG2") {
					return;
				}
				isHard = true;
				BattleHardLevelBtn.spriteName = "BtnBG2";
				BattleLevelBtn.spriteName = "EquipBtn";
				ShowMap (mapIndex - 1);
			} else {
				TipTools.ShowTip ("通关普通关后才能挑战精英关！", 1);
			}
			break;
		case "BattleLevelBtn":
			if (BattleHardLevelBtn.spriteName == "EquipBtn") {
				return;
			}
			isHard = false;
			BattleHardLevelBtn.spriteName = "EquipBtn";
			BattleLevelBtn.spriteName = "BtnBG2";
			ShowMap (mapIndex - 1);
			break;
		case "RankBtn":
			ShowLoading.Soon ();
			// The rank request is asynchronous; GetRankRes clears the loading state when the
			// response arrives.
			Singleton<BatNet>.Instance.GetPassRank (GetRankRes, StartGameInfo.GetId ());
			break;
		case "CloseLevelRank":
			LevelRankList.gameObject.SetActive (false);
			break;
		case "ReceiveBtn":
			// Marks the level's rank reward received, credits the diamonds the rank list reports,
			// saves the levels and hides the button.
			Singleton<PlayerData>.Instance.GetlevelById (StartGameInfo.GetId ()).SetIsReceive (1);
			Singleton<PlayerData>.Instance.AddDaimond (LevelRankList.GetDiamond ());
			Singleton<BatNet>.Instance.SaveLevels ();
			LevelRankList.ReceiveBtn.SetActive (false);
			break;
		case "RewardBtn":
			LevelReward.gameObject.SetActive (true);
			break;
		case "LevelRewardClose":
			LevelReward.gameObject.SetActive (false);
			break;
		}
	}

	void GetRankRes (ResponsePackage res)
	{
		ShowLoading.Reset ();
		TipTools.DisMaskLoading ();
		LevelRankData levelRankData = res.GetResData<LevelRankData> ();
		LevelRankList.gameObject.SetActive (true);
		// The second argument tells the list whether this level's reward is still unclaimed
		// (GetIsReceive() == 0).
		LevelRankList.Init (levelRankData, StartGameInfo.GetIsReceive () == 0);
	}

	void MopupBack ()
	{
		MapShows.SetActive (true);
		MapShows.GetComponent<MapShow> ().Init (StartGameInfo);
	}

	/// <summary>
	/// index is 0-based while the field mapIndex is 1-based. Callers set mapIndex to index + 1
	/// first, and the title and reward lookups below read the field.
	/// </summary>
	void ShowMap (int index)
	{
		BattleArrow.gameObject.SetActive (false);
		// Hard stays on only if this map's hard mode is open. Hard levels are fetched by map id
		// index + 101.
		if (isHard) {
			isHard = Singleton<PlayerData>.Instance.CheckMapIsOpenHard (index + 1);
		}
		for (int i = 0; i < Maps.Length; i++) {
			Maps [i].SetActive (i == index);
		}
		if (isHard) {
			Debug.Log ("idnex ============== " + index);
			BattleHardLevelBtn.spriteName = "BtnBG2";
			BattleLevelBtn.spriteName = "EquipBtn";
			Maps [index].GetComponent<UIBattlePanelMap> ().Init (Singleton<PlayerData>.Instance.GetLevelByMap (index + 101, LevelType.HARD), HideMap, isHard);
		} else {
			BattleHardLevelBtn.spriteName = "EquipBtn";
			BattleLevelBtn.spriteName = "BtnBG2";
			Maps [index].GetComponent<UIBattlePanelMap> ().Init (Singleton<PlayerData>.Instance.GetLevelByMap (index + 1, LevelType.NORMAL), HideMap, isHard);
		}

		if (isGuide) {
				NoviceGuide.ClearHightLight ();
				NoviceGuide.SetHightLight (Level1, "选择关卡副本");
		}
		Maps [index].GetComponent<UIBattlePanelMap> ().TitleLabel.SetText (mapNames [mapIndex - 1]);
		UIBattlePanelMap battlePanelMap = Maps [index].GetComponent<UIBattlePanelMap> ();
		// With no pending LvlID the markers follow progress. If no level is active, both markers
		// hide. If only the first is active, the arrow goes on it and the player is hidden. A
		// starred tenth level gets the player. Otherwise the arrow goes on the last active level
		// and the player on the one before: LastOpen 4 puts the arrow on Levels[4] and the player
		// on Levels[3].
		if (Singleton<GameManager>.Instance.LvlID == 0) {
			if (!battlePanelMap.Levels [0].GetInfo ().IsActive ()) {
				currentPlayer.gameObject.SetActive (false);
				BattleLevelArrow.gameObject.SetActive (false);
			} else {
				if (!battlePanelMap.Levels [1].GetInfo ().IsActive ()) {
					currentPlayer.gameObject.SetActive (false);
					SetArrowPos (battlePanelMap.Levels [0].transform);
				} else {
					if (battlePanelMap.Levels [9].GetInfo ().GetStar () != 0) {
						BattleLevelArrow.gameObject.SetActive (false);
						SetPlayManPos (battlePanelMap.Levels [9].transform);
					} else {
						SetArrowPos (battlePanelMap.Levels [battlePanelMap.LastOpen ()].transform);
						SetPlayManPos (battlePanelMap.Levels [battlePanelMap.LastOpen () - 1].transform);
					}
				}
			}
		} else {
			// With a pending LvlID, the player stands on that level (level n goes to Levels[n -
			// 1]). The arrow marks the last open level unless this is the map's last level, and
			// LvlID is then cleared.
			LevelInfo ContinueInfo = new LevelInfo (Singleton<GameManager>.Instance.LvlID);

			BattleLevelArrow.gameObject.SetActive (false);
			if (ContinueInfo.GetLevelID () < (int)GameConfig.MAP_LEVEL_COUNT) {
				BattleLevelArrow.gameObject.SetActive (true);
				SetArrowPos (battlePanelMap.Levels [battlePanelMap.LastOpen ()].transform);
			}
			SetPlayManPos (battlePanelMap.Levels [(int)(ContinueInfo.GetLevelID () - 1)].transform);
			Singleton<GameManager>.Instance.LvlID = 0;
		}
		MapLevelBtns.SetActive (true);
		bool isDrop = LevelReward.Init (mapIndex, isHard);
		// BoxLight is lit when LevelReward.Init reports a drop for this map and tab.
		BoxLight.SetActive (isDrop);
	}

	/// <summary>
	/// Re-derives the dialog's price index. On success the refresh count goes up, the rush count is
	/// reset and the detail view is redrawn; otherwise a second dialog offers the recharge store.
	/// </summary>
	void BuyCountsSure ()
	{
		int resetCount = BuyCount >= ResetMapCountDaimond.Length - 1 ? ResetMapCountDaimond.Length - 1 : BuyCount;
		if (Singleton<PlayerData>.Instance.UseDaimond ((int)GameConfig.GetDaimond (ResetMapCountDaimond [resetCount]))) {
			TipTools.ShowTip ("关卡挑战次数重置成功!", 2);
			StartGameInfo.AddRefreshCount ();
			StartGameInfo.ResetRushCount ();
			MapShows.GetComponent<MapShow> ().Init (StartGameInfo);
		} else {
			TipTools.ShowDailog ("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy);
		}
	}

	void SureBuyDaimond ()
	{
		GameObject obj = ResourceLoader.CreateCommonObj ("RechargeStorePanel", this.transform.parent);
		obj.GetComponent<UIRechargeStorePanel> ().Init (SetGoldLabel, true);
	}

	void CancelBuy ()
	{

	}

	void BuyCountsNo ()
	{
		Debug.Log ("购买取消");
	}


	void SetArrowPos (Transform tf)
	{
		BattleLevelArrow.gameObject.SetActive (true);
		BattleLevelArrow.transform.SetParent (tf);
		BattleLevelArrow.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Moves the player marker onto a level button and hides that button's boss icon. An active
	/// arrow on the same button is hidden, so SetArrowPos must run first for this check to see the
	/// arrow's final parent.
	/// </summary>
	void SetPlayManPos (Transform tf)
	{
		currentPlayer.gameObject.SetActive (true);
		currentPlayer.SetParent (tf);
		currentPlayer.transform.localPosition = Vector3.zero;
		tf.GetComponent<BattleMapBtn> ().SetBossIcon (false);

		if (BattleLevelArrow.gameObject.activeSelf) {
			if (BattleLevelArrow.parent == currentPlayer.parent) {
				BattleLevelArrow.gameObject.SetActive (false);
			} else {
				BattleLevelArrow.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Result of the skill panel: stores the chosen skill ids as the battle skills and ends the
	/// skill guide if it is running.
	/// </summary>
	void ChangeSkillBackAction (List<int> list)
	{
		string str = "";
		for (int i = 0; i < list.Count; i++) {
			str += list [i].ToString ();
		}
		Singleton<PlayerData>.Instance.SetBattleUsedSkillList (list);
		Debug.Log ("挑战关卡使用SkillID：" + str);
		if (isSkillGuide) {
			EndSkillNoviceGuide ();
		}
	}

	/// <summary>
	/// Given to each map as its back callback: shows the map arrow again and hides MapLevelBtns.
	/// </summary>
	void HideMap ()
	{
		BattleArrow.gameObject.SetActive (true);
		MapLevelBtns.SetActive (false);
	}

	/// <summary>
	/// First step of the battle guide. It continues in ShowMap (highlighting Level1) and on the
	/// level buttons (highlighting ChallengesBtn), and ends when ChallengesBtn is pressed.
	/// </summary>
	public void OpenNoviceGuide ()
	{
		if (Singleton<PlayerData>.Instance.NeedGuide (GuideIndex.Battle)) {
			isGuide = true;
			NoviceGuide.SetHightLight (Map1Btn, "选择章节副本");
		}
	}

	public void EndNoviceGuide ()
	{
		isGuide = false;
		NoviceGuide.ClearHightLight ();
		NoviceGuide.NoviceGuideGameObject.SetActive (false);
		Singleton<PlayerData>.Instance.CloseGuide (GuideIndex.Battle);
	}

	public void OpenSkillNoviceGuide ()
	{
		if (Singleton<PlayerData>.Instance.NeedGuide (GuideIndex.BattleSkill)) {
			List <int> list = Singleton<PlayerData>.Instance.GetBattleUsedSkillList ();
			// Counts the nonzero skill ids. With more than two, it zeroes the entry at index count
			// - 1 of the returned list (three filled gives index 2) and highlights the skill
			// button; ChangeSkillBackAction ends this guide.
			int count = 0;
			for (int i = 0; i < list.Count; i++) {
				if (list [i] != 0) {
					count++;
				}
			}
			if (count > 2) {
				list [count - 1] = 0;
				isSkillGuide = true;
				NoviceGuide.SetHightLight (ChangeSkillBtn, "点击进入技能装备界面");
			}
		}
	}

	public void EndSkillNoviceGuide ()
	{
		isSkillGuide = false;
		NoviceGuide.ClearHightLight ();
		NoviceGuide.NoviceGuideGameObject.SetActive (false);
		Singleton<PlayerData>.Instance.CloseGuide (GuideIndex.BattleSkill);
	}
}
