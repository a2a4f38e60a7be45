/*
 * Shows the four team instance maps (IDs 201 to 204) and launches or sweeps their levels.
 * Init(Action) clears the four map slots and asks BatNet for the open maps. The reply reaches
 * Init(List<int>) through GetTeamMode, which marks the open maps, shows their remaining challenge
 * count and zeroes the count of closed ones. A map button opens SelectionDifficulty when that map
 * has challenges left. Item buttons start a level after checking count, role level and power of at
 * least 5. ThreeStarsBtn adds a VIP-or-level gate, spends one team count and opens the Mopup
 * sweep, whose callback MopupBack redraws the counts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIInstanceZones : ButtonInterface
{
	public GameObject SelectionDifficulty;
	public GameObject[] ChallengesBtns;
	public UILabel[] MapStateLabels;
	public GameObject[] ThreeStarsBtns;
	public Stars[] ThreeStars;
	public MopupUI Mopup;
	System.Action backAction;
	bool[] openLevel;
	LevelInfo threeStarInfo;

	public void Init(System.Action back)
	{
		backAction = back;
		// All four map arrays are expected to hold at least four entries, one per map.
		for(int i = 0; i < 4; i++){
			MapStateLabels[i].SetText("");
			ChallengesBtns[i].SetActive(false);
		}
		Singleton<BatNet>.Instance.EctypeConfig(GetTeamMode);
	}

	void GetTeamMode(ResponsePackage rp)
	{
		List<int> opens = rp.GetResData<List<int>>();
		Init(opens);
	}

	public void Init(List<int> opens)
	{
		openLevel = new bool[4]{false,false,false,false};
		for(int i = 0; i < opens.Count; i++) {
			// Opens must hold IDs 201 to 204; each maps to index ID - 201, so 203 becomes 2.
			openLevel[opens[i] - 201] = true;
		}
		for(int i = 0; i < openLevel.Length; i++){
			if(openLevel[i]){
				MapStateLabels[i].SetText("挑战次数[ff0000]{0}[-]/{1}",Singleton<PlayerData>.Instance.GetTeamBatCount()[i],GameConfig.MAX_TEAMBAT_COUNT);
				ChallengesBtns[i].SetActive(true);
			}else{
				// A closed map's entry in the array GetTeamBatCount returns is set to 0, so its
				// buttons report no challenges left.
				Singleton<PlayerData>.Instance.GetTeamBatCount()[i] = 0;
				// Indexes 0 and 1 open on Monday, Wednesday, Friday and Sunday; indexes 2 and 3
				// open on Tuesday, Thursday, Saturday and Sunday.
				if(i < 2){
					MapStateLabels[i].SetText("一、三、五、日开启");
				}else{
					MapStateLabels[i].SetText("二、四、六、日开启");
				}
				ChallengesBtns[i].SetActive(false);
			}
		}
		if(Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Raids)){
			Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.Raids);
		}
	}

	public override void procTouchUp (GameObject n)
	{
		switch (n.name) {
		case "ChallengesBtn1":
		case "ChallengesBtn2":
		case "ChallengesBtn3":
		case "ChallengesBtn4":
			// "ChallengesBtn" has 13 characters, so the rest is the map number: "ChallengesBtn3"
			// gives 3, map 203 and count index 2.
			int currMap = int.Parse(n.name.Substring(13));
			if(Singleton<PlayerData>.Instance.GetTeamBatCount()[currMap - 1] > 0){
				Debug.Log("选择的地图是:" + currMap);
				List<LevelConfig> curMapConfig = GameDB.GetInstanceZonesConfigs(currMap + 200);
				List<LevelInfo> curMapInfo = Singleton<PlayerData>.Instance.GetLevelByMap(currMap + 200, LevelType.TEAM);
				
				// Three-star buttons are matched to levels by position, so there must be at least
				// as many buttons as levels in the map.
				for(int i = 0; i < curMapInfo.Count; i++){
					if(curMapInfo[i].GetStar()==3)
						ThreeStarsBtns[i].SetActive(true);
					else ThreeStarsBtns[i].SetActive(false);
				}

				SelectionDifficulty.SetActive(true);
				SelectionDifficulty.GetComponent<SelectionDifficulty>().Init(curMapConfig, Singleton<PlayerData>.Instance.GetTeamBatCount()[currMap - 1], currMap - 1);
			}else{
				TipTools.ShowTip("已达到每日最高挑战次数", 2f);
			}
			break;
		case "SelectionDifficultyBG":
			SelectionDifficulty.SetActive(false);
			break;
		case "Item1":
		case "Item2":
		case "Item3":
		case "Item4":
		case "Item5":
			LevelConfig level = n.GetComponent<InstanceZonesReward>().GetLevelConfig();
			// The level's map ID minus 201 selects that map's remaining count, as in Init.
			if(Singleton<PlayerData>.Instance.GetTeamBatCount()[(int)level.MapID - 201] <= 0) {
				TipTools.ShowTip("已达到每日最高挑战次数", 2f);
				return;
			}
			if(Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetLv(false) < level.OpenLv){
				TipTools.ShowTip(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("需要达到{0}才能挑战"),GameDB.GetRoleTitle(level.OpenLv)),2f);
				return;
			}
			// Both the direct start and the sweep need at least 5 power.
			if(Singleton<PlayerData>.Instance.GetPowerInfo().GetPower() < 5){
				TipTools.ShowTip("体力不足。",2f);
				return;
			}
			Singleton<GameManager>.Instance.SetLvlID(level._id);
			UILoading.LoadingTo("GameScene2D", 0);
			// Strips the four-character "Item" prefix to log the difficulty number.
			Debug.Log("选择的难度系数是:" + n.name.Substring(4));
			Debug.Log("地图ID：" + n.GetComponent<InstanceZonesReward>().GetLevelID());
			break;
		case "BackBtn":
			AudioTools.instance.GetAudioManager().StopSE("Raids");
			if (backAction != null) {
				backAction();
			}
			break;
		case "ThreeStarsBtn":
			LevelConfig itemlevel = n.transform.parent.GetComponent<InstanceZonesReward>().GetLevelConfig();
			threeStarInfo = Singleton<PlayerData>.Instance.GetlevelById(itemlevel._id);
			if(Singleton<PlayerData>.Instance.GetTeamBatCount()[(int)itemlevel.MapID - 201] <= 0) {
				TipTools.ShowTip("已达到每日最高挑战次数", 2f);
				return;
			}
			// The sweep needs VIP above 1 or a player level of at least OPEN_TEAM_LV; the level
			// and power checks only apply after that gate.
			if(Singleton<PlayerData>.Instance.GetVip() > 1 || Singleton<PlayerData>.Instance.selfData.GetLv() >= GameConfig.OPEN_TEAM_LV) {
				if(Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetLv(false) < itemlevel.OpenLv){
					TipTools.ShowTip(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("需要达到{0}才能挑战"),GameDB.GetRoleTitle(itemlevel.OpenLv)),2f);
					return;
				}
				if(Singleton<PlayerData>.Instance.GetPowerInfo().GetPower() < 5){
					TipTools.ShowTip("体力不足。",2f);
					return;
				}
				Mopup.gameObject.SetActive(true);
				// Only TEAM levels spend a count here, before the sweep runs, and add 1 to task
				// condition 13.
				if( threeStarInfo.GetLevelType() == LevelType.TEAM ) {
					// 如果是组队任务，提交成功后就要减1次数了
					Singleton<PlayerData>.Instance.SetTeamBatCount(threeStarInfo.GetMapID() - 201);
					Singleton<PlayerData>.Instance.AddTaskCondition(13, 1);
				}
				Mopup.Init(threeStarInfo, MopupBack);
				Debug.Log("地图ID：" + itemlevel.LevelID);
			}else{
				TipTools.ShowTip( string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("VIP2或到达{0}开启扫荡活动副本"), GameDB.GetRoleTitle(GameConfig.OPEN_TEAM_LV)), 1f);
			}
			break;
		}
	}

	/// <summary>
	/// Called by Mopup when the sweep closes: it hands the new count for the swept map to
	/// SelectionDifficulty, then repeats Init's label pass so every map shows its current count.
	/// </summary>
	void MopupBack()
	{
		Mopup.gameObject.SetActive(false);
		
		SelectionDifficulty.GetComponent<SelectionDifficulty>().SetCount(Singleton<PlayerData>.Instance.GetTeamBatCount()[threeStarInfo.GetMapID() - 201]);
		// 扫荡刷新挑战次数
		for(int i = 0; i < openLevel.Length; i++){
			if(openLevel[i]){
				MapStateLabels[i].SetText("挑战次数[ff0000]{0}[-]/{1}",Singleton<PlayerData>.Instance.GetTeamBatCount()[i],GameConfig.MAX_TEAMBAT_COUNT);
				ChallengesBtns[i].SetActive(true);
			}else{
				Singleton<PlayerData>.Instance.GetTeamBatCount()[i] = 0;
				if(i < 2){
					MapStateLabels[i].SetText("一、三、五、日开启");
				}else{
					MapStateLabels[i].SetText("二、四、六、日开启");
				}
				ChallengesBtns[i].SetActive(false);
			}
		}
	}
}
