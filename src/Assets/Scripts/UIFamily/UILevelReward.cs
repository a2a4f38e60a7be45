/*
 * Shows the star-reward chest for one map. It sums stars over the map's levels (hard maps use
 * LevelType.TEAM), then sets up the 10, 20 and 30-star reward items from the config and the saved
 * LevelRewardInfo. Each threshold gets a state: 0 means not reached, 1 means reached but not
 * marked 2, and 2 is kept once stored. Init returns whether BoxLight ended up lit, meaning at
 * least one threshold is in state 1. The claim callbacks store 2, redraw and save through BatNet.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILevelReward : MonoBehaviour
{
	public UILabel StarNumLabel;
	public GameObject BoxLight;
	public LevelStarRewardItem Star30;
	public LevelStarRewardItem Star20;
	public LevelStarRewardItem Star10;
	LevelRewardInfo info;
	LevelRewardConfig config;
	int count = 0;
	
	public bool Init(int MapID, bool isHard)
	{
		List<LevelInfo> list = Singleton<PlayerData>.Instance.GetLevelByMap(MapID, isHard? LevelType.TEAM : LevelType.NORMAL);
		StarNumLabel.text = "";
		count = 0;
		for(int i = 0; i < list.Count; i++) {
			count += list[i].GetStar();
		}
		StarNumLabel.text = count + "/30";
		config = GameDB.GetLevelRewardConfig(MapID, isHard? LevelType.TEAM : LevelType.NORMAL);
		info = Singleton<PlayerData>.Instance.GetLevelRewardInfo(MapID, isHard? LevelType.TEAM : LevelType.NORMAL);
		SetStars();
		return BoxLight.activeSelf;
	}

	void SetStars()
	{
		// The light is cleared first, so it ends lit only if one of the three thresholds comes out
		// as state 1.
		BoxLight.SetActive(false);
		int state = GetState(count, 10, info.Star10);
		if(state == 1) {
			BoxLight.SetActive(true);
		}
		Star10.Init(config.GetStar10Items(), state, GetBack10);
		state = GetState(count, 20, info.Star20);
		if(state == 1) {
			BoxLight.SetActive(true);
		}
		Star20.Init(config.GetStar20Items(), state, GetBack20);
		state = GetState(count, 30, info.Star30);
		if(state == 1) {
			BoxLight.SetActive(true);
		}
		Star30.Init(config.GetStar30Items(), state, GetBack30);
	}
	/// <summary>
	/// Passed to Star10 as its callback; the state is stored before SetStars so the redraw already
	/// shows 2.
	/// </summary>
	void GetBack10()
	{
		info.Star10 = 2;
		SetStars();
		Singleton<BatNet>.Instance.SaveRewardInfo();
	}
	void GetBack20()
	{
		info.Star20 = 2;
		SetStars();
		Singleton<BatNet>.Instance.SaveRewardInfo();
	}
	void GetBack30()
	{
		info.Star30 = 2;
		SetStars();
		Singleton<BatNet>.Instance.SaveRewardInfo();
	}

	/// <summary>
	/// Here star is the player's total and count is the threshold. For example, a total of 25
	/// against threshold 20 gives 1, or 2 if oldState is 2. Against threshold 30 it gives 0 even
	/// when oldState is 2.
	/// </summary>
	private int GetState(int star, int count, int oldState)
	{
		int state = 0;
		if(star >= count) {
			state = 1;
			if(oldState == 2) {	state = 2; }
		}
		return state;
	}
}
