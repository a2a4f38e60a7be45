/*
 * Victory screen for the level in GameManager.LvlID. Init applies the results: it spends energy,
 * updates counters by level type, stores stars, opens the next level, grants gold and award items,
 * saves, and fetches the pass ranking for normal and hard levels. It then either shows the results
 * at once through ShowInit or first shows the mercenary puzzle panel. That panel's Close button
 * grants the puzzle reward when enough levels are starred, then calls ShowInit. A later guide tap
 * leads to the world map's award panel.
 */
using System;
using System.Collections.Generic;
using Spine;
using UnityEngine;

public class UIGameOverScore : ButtonInterface
{
	public void Init(int star, int maxHurt, int maxAtk, int killCounts, float hp, int usetime)
	{
		this.star = star;
		this.maxHurt = maxHurt;
		this.maxAtk = maxAtk;
		this.killCounts = killCounts;
		this.hp = hp;
		this.usetime = usetime;
		this.info = Singleton<PlayerData>.Instance.GetlevelById(Singleton<GameManager>.Instance.LvlID);
		Singleton<PlayerData>.Instance.GetPowerInfo().UsePower(this.info.GetEnergy());
		if (this.info.GetLevelType() == LevelType.TEAM)
		{
			this.NextBtn.gameObject.SetActive(false);
			// Team maps are counted from map 201, so map 203 uses count slot 2; the retry button
			// is hidden once that slot reads 0.
			Singleton<PlayerData>.Instance.SetTeamBatCount(this.info.GetMapID() - 201);
			if (Singleton<PlayerData>.Instance.GetTeamBatCount()[this.info.GetMapID() - 201] == 0)
			{
				this.AgainBtn.gameObject.SetActive(false);
			}
			Singleton<PlayerData>.Instance.AddTaskCondition(13, 1);
		}
		if (this.info.GetLevelType() == LevelType.NORMAL)
		{
			Singleton<PlayerData>.Instance.AddTaskCondition(16, 1);
		}
		else if (this.info.GetLevelType() == LevelType.HARD)
		{
			this.info.AddRushCount();
			Singleton<PlayerData>.Instance.AddTaskCondition(17, 1);
		}
		// Truncates to two decimals: hp 57.456 shows as 57.45%.
		this.SurplusEnergyLabel.text = (int)(hp * 100f) / 100f + "%";
		// True on a first clear, read before SetStar overwrites the old star count.
		bool flag = this.info.GetStar() == 0;
		this.info.SetStar(star);
		Singleton<PlayerData>.Instance.OpenNextLevel(Singleton<GameManager>.Instance.LvlID, this.info.GetLevelType());
		LevelInfo lastLevel = Singleton<PlayerData>.Instance.GetlevelById(Singleton<GameManager>.Instance.LvlID + 1);
		// Next becomes clickable and loses its grey only when level LvlID+1 exists and the player
		// meets its role level.
		bool flag2 = false;
		if (lastLevel != null)
		{
			if (Singleton<PlayerData>.Instance.selfData.GetLv() >= lastLevel.NeedRoleLv())
			{
				flag2 = true;
			}
		}
		this.NextBtn.GetComponent<BoxCollider>().enabled = flag2;
		GreyUIController.GetInstance().ChangeObjectsToGray(this.NextBtn, !flag2, GreyUIController.AtlasName.GameScene);
		this.GetGoldLabel.text = this.info.GetGoldReward().ToString();
		Singleton<PlayerData>.Instance.AddGold(this.info.GetGoldReward());
		Singleton<PlayerData>.Instance.AddKillCount(killCounts);
		this.DelLevelRewardItems();
		List<ItemInfo> gameAward = this.info.GetGameAward();
		for (int i = 0; i < gameAward.Count; i++)
		{
			GameObject gameObject = ResourceLoader.CreateCommonObj("LevelRewardItem", this.Items);
			gameObject.SetActive(true);
			gameObject.GetComponent<LevelRewardItem>().Init(gameAward[i]);
		}
		Singleton<BatNet>.Instance.SavePlayerData();
		Singleton<BatNet>.Instance.SaveAllItem();
		this.ItemsGrid.Reposition();
		// merIndex counts starred normal levels on maps 1 to 4, in order, stopping at the first
		// unstarred one; stars 3, 2, 0, 1 give 2.
		List<LevelInfo> list = new List<LevelInfo>();
		for (int j = 1; j <= 4; j++)
		{
			List<LevelInfo> levelByMap = Singleton<PlayerData>.Instance.GetLevelByMap(j, LevelType.NORMAL);
			for (int k = 0; k < levelByMap.Count; k++)
			{
				list.Add(levelByMap[k]);
			}
		}
		this.merIndex = 0;
		for (int l = 0; l < list.Count; l++)
		{
			if (list[l].GetStar() > 0)
			{
				this.merIndex++;
			}
			else
			{
				break;
			}
		}
		if (Singleton<PlayerData>.Instance.GetMerPuzzle() || this.info.GetLevelType() == LevelType.TEAM || this.info.GetLevelType() == LevelType.WORLD)
		{
			this.ShowInit();
		}
		else
		{
			this.MerPuzzlePanel.gameObject.SetActive(true);
			this.MerPuzzlePanel.Init(this.merIndex, flag);
		}
		if (this.info.GetLevelType() == LevelType.NORMAL || this.info.GetLevelType() == LevelType.HARD)
		{
			Singleton<BatNet>.Instance.GetPassRank(new Action<ResponsePackage>(this.GetRankRes), this.info.GetId());
		}
	}

	private void GetRankRes(ResponsePackage res)
	{
		LevelRankData resData = res.GetResData<LevelRankData>();
		// Uploads this clear with the player icon name and time only when the ranking reports
		// currNum 0.
		if (resData.currNum == 0)
		{
			Singleton<BatNet>.Instance.UpPass(this.info.GetId(), "PlayerIcon" + Singleton<PlayerData>.Instance.GetPlayerIconID(), this.usetime);
		}
	}

	private void ShowInit()
	{
		this.GuideObject.SetActive(false);
		this.MyStars.Init(this.star);
		this.ScoreStar.spriteName = "ScoreStar" + this.star;
		this.ScoreStar.MakePixelPerfect();
		bool flag = Singleton<PlayerData>.Instance.selfData.IsMan();
		this.WomanPlayerImg.SetActive(!flag);
		this.ManPlayerImg.SetActive(flag);
		this.MaxHurtLabel.text = this.maxHurt.ToString();
		this.MaxAtkCountsLabel.text = this.maxAtk.ToString();
		this.KillsCountsLabel.text = this.killCounts.ToString();
		TreasureInfo treasureInfo = Singleton<PlayerData>.Instance.AddChestBox();
		// A null chest result hides the box panel.
		if (treasureInfo == null)
		{
			this.SetBoxPanel.gameObject.SetActive(false);
		}
		else
		{
			this.SetBoxPanel.gameObject.SetActive(true);
			this.SetBoxPanel.Init(treasureInfo);
		}
		if (Singleton<GameManager>.Instance.LvlID >= 4)
		{
			this.OpenNoviceGuide();
		}
	}

	public void SetBtnBin(GameObject bin)
	{
		this.SureBtn.bin = bin;
		this.AgainBtn.bin = bin;
	}

	/// <summary>
	/// Each condition colours its label and toggles its tick; both arrays need at least three
	/// entries.
	/// </summary>
	public void SetThreeStar(bool star1, bool star2, bool star3)
	{
		this.ThreeStarLabels[0].color = ((!star1) ? Utils.ParseColorType(Utils.UIColorType.ThreeStarNo) : Utils.ParseColorType(Utils.UIColorType.ThreeStarYes));
		this.ThreeStarLabels[1].color = ((!star2) ? Utils.ParseColorType(Utils.UIColorType.ThreeStarNo) : Utils.ParseColorType(Utils.UIColorType.ThreeStarYes));
		this.ThreeStarLabels[2].color = ((!star3) ? Utils.ParseColorType(Utils.UIColorType.ThreeStarNo) : Utils.ParseColorType(Utils.UIColorType.ThreeStarYes));
		this.ThreeStarRight[0].SetActive(star1);
		this.ThreeStarRight[1].SetActive(star2);
		this.ThreeStarRight[2].SetActive(star3);
	}

	private void DelLevelRewardItems()
	{
		// Children are moved out of Items and deactivated first because Destroy takes effect
		// later, so the new items and the Reposition call see an emptied container.
		LevelRewardItem[] componentsInChildren = this.Items.GetComponentsInChildren<LevelRewardItem>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].transform.SetParent(base.transform);
			componentsInChildren[i].gameObject.SetActive(false);
			UnityEngine.Object.Destroy(componentsInChildren[i].gameObject);
		}
	}

	public override void procTouchUp(GameObject n)
	{
		string name = n.name;
		if (name != null)
		{
			if (!(name == "GuideObject"))
			{
				if (!(name == "NextBtn"))
				{
					if (name == "Close")
					{
						this.MerPuzzlePanel.gameObject.SetActive(false);
						// Closing the puzzle grants item 532 once merIndex reaches
						// MER_PUZZLE_COUNT and marks the puzzle done, so later wins skip the
						// panel.
						if (this.merIndex >= GameConfig.MER_PUZZLE_COUNT)
						{
							Debug.Log("获取到佣兵532");
							ItemInfo reward = new ItemInfo(532, 1, true, true);
							Singleton<PlayerData>.Instance.GetBag().AddItem(reward, true, false);
							Singleton<PlayerData>.Instance.SetMerPuzzle(true);
							Singleton<BatNet>.Instance.SaveMerPuzzle();
						}
						this.ShowInit();
					}
				}
				else
				{
					// Advances to the next level and reloads the battle scene.
					Singleton<GameManager>.Instance.LvlID++;
					UILoading.LoadingTo("GameScene2D", 0, null);
				}
			}
			else if (this.isShow)
			{
				WorldMapView.SetNextPanel(Transition.ToOpenServiceAward);
				UILoading.LoadingTo("WorldMap", 0, null);
				Debug.Log("跳转到充值界面");
			}
			else
			{
				this.ShowTip();
			}
		}
	}

	public void OpenNoviceGuide()
	{
		if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.RechargeStore))
		{
			this.GuideObject.SetActive(true);
			// Invoke looks up ShowTip by name, so the method name and this string must match.
			base.Invoke("ShowTip", 2f);
		}
	}

	private void ShowTip()
	{
		this.isShow = true;
	}

	public UILabel MaxHurtLabel;

	public UILabel MaxAtkCountsLabel;

	public UILabel GetGoldLabel;

	public UILabel KillsCountsLabel;

	public UILabel SurplusEnergyLabel;

	public GameObject WomanPlayerImg;

	public GameObject ManPlayerImg;

	public UISprite ScoreStar;

	public Stars MyStars;

	public Transform Items;

	public UIGrid ItemsGrid;

	public Btn SureBtn;

	public Btn AgainBtn;

	public GameObject NextBtn;

	public BoxPanel SetBoxPanel;

	public UILabel[] ThreeStarLabels;

	public GameObject[] ThreeStarRight;

	public GameObject GuideObject;

	public UIMerPuzzlePanel MerPuzzlePanel;

	private LevelInfo info;

	private int star;

	private int maxHurt;

	private int maxAtk;

	private int killCounts;

	private float hp;

	private int merIndex;

	private int usetime;

	private bool isShow = false;
}
