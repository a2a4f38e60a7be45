using System;
using System.Collections.Generic;
using Spine;
using UnityEngine;

// Token: 0x02000710 RID: 1808
public class UIGameOverScore : ButtonInterface
{
	// Token: 0x06003884 RID: 14468 RVA: 0x001D0ADC File Offset: 0x001CEEDC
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
		this.SurplusEnergyLabel.text = (int)(hp * 100f) / 100f + "%";
		bool flag = this.info.GetStar() == 0;
		this.info.SetStar(star);
		Singleton<PlayerData>.Instance.OpenNextLevel(Singleton<GameManager>.Instance.LvlID, this.info.GetLevelType());
		LevelInfo lastLevel = Singleton<PlayerData>.Instance.GetlevelById(Singleton<GameManager>.Instance.LvlID + 1);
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

	// Token: 0x06003885 RID: 14469 RVA: 0x001D0E94 File Offset: 0x001CF294
	private void GetRankRes(ResponsePackage res)
	{
		LevelRankData resData = res.GetResData<LevelRankData>();
		if (resData.currNum == 0)
		{
			Singleton<BatNet>.Instance.UpPass(this.info.GetId(), "PlayerIcon" + Singleton<PlayerData>.Instance.GetPlayerIconID(), this.usetime);
		}
	}

	// Token: 0x06003886 RID: 14470 RVA: 0x001D0EE4 File Offset: 0x001CF2E4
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

	// Token: 0x06003887 RID: 14471 RVA: 0x001D1009 File Offset: 0x001CF409
	public void SetBtnBin(GameObject bin)
	{
		this.SureBtn.bin = bin;
		this.AgainBtn.bin = bin;
	}

	// Token: 0x06003888 RID: 14472 RVA: 0x001D1024 File Offset: 0x001CF424
	public void SetThreeStar(bool star1, bool star2, bool star3)
	{
		this.ThreeStarLabels[0].color = ((!star1) ? Utils.ParseColorType(Utils.UIColorType.ThreeStarNo) : Utils.ParseColorType(Utils.UIColorType.ThreeStarYes));
		this.ThreeStarLabels[1].color = ((!star2) ? Utils.ParseColorType(Utils.UIColorType.ThreeStarNo) : Utils.ParseColorType(Utils.UIColorType.ThreeStarYes));
		this.ThreeStarLabels[2].color = ((!star3) ? Utils.ParseColorType(Utils.UIColorType.ThreeStarNo) : Utils.ParseColorType(Utils.UIColorType.ThreeStarYes));
		this.ThreeStarRight[0].SetActive(star1);
		this.ThreeStarRight[1].SetActive(star2);
		this.ThreeStarRight[2].SetActive(star3);
	}

	// Token: 0x06003889 RID: 14473 RVA: 0x001D10F4 File Offset: 0x001CF4F4
	private void DelLevelRewardItems()
	{
		LevelRewardItem[] componentsInChildren = this.Items.GetComponentsInChildren<LevelRewardItem>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].transform.SetParent(base.transform);
			componentsInChildren[i].gameObject.SetActive(false);
			UnityEngine.Object.Destroy(componentsInChildren[i].gameObject);
		}
	}

	// Token: 0x0600388A RID: 14474 RVA: 0x001D115C File Offset: 0x001CF55C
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

	// Token: 0x0600388B RID: 14475 RVA: 0x001D1214 File Offset: 0x001CF614
	public void OpenNoviceGuide()
	{
		if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.RechargeStore))
		{
			this.GuideObject.SetActive(true);
			base.Invoke("ShowTip", 2f);
		}
	}

	// Token: 0x0600388C RID: 14476 RVA: 0x001D1251 File Offset: 0x001CF651
	private void ShowTip()
	{
		this.isShow = true;
	}

	// Token: 0x04003617 RID: 13847
	public UILabel MaxHurtLabel;

	// Token: 0x04003618 RID: 13848
	public UILabel MaxAtkCountsLabel;

	// Token: 0x04003619 RID: 13849
	public UILabel GetGoldLabel;

	// Token: 0x0400361A RID: 13850
	public UILabel KillsCountsLabel;

	// Token: 0x0400361B RID: 13851
	public UILabel SurplusEnergyLabel;

	// Token: 0x0400361C RID: 13852
	public GameObject WomanPlayerImg;

	// Token: 0x0400361D RID: 13853
	public GameObject ManPlayerImg;

	// Token: 0x0400361E RID: 13854
	public UISprite ScoreStar;

	// Token: 0x0400361F RID: 13855
	public Stars MyStars;

	// Token: 0x04003620 RID: 13856
	public Transform Items;

	// Token: 0x04003621 RID: 13857
	public UIGrid ItemsGrid;

	// Token: 0x04003622 RID: 13858
	public Btn SureBtn;

	// Token: 0x04003623 RID: 13859
	public Btn AgainBtn;

	// Token: 0x04003624 RID: 13860
	public GameObject NextBtn;

	// Token: 0x04003625 RID: 13861
	public BoxPanel SetBoxPanel;

	// Token: 0x04003626 RID: 13862
	public UILabel[] ThreeStarLabels;

	// Token: 0x04003627 RID: 13863
	public GameObject[] ThreeStarRight;

	// Token: 0x04003628 RID: 13864
	public GameObject GuideObject;

	// Token: 0x04003629 RID: 13865
	public UIMerPuzzlePanel MerPuzzlePanel;

	// Token: 0x0400362A RID: 13866
	private LevelInfo info;

	// Token: 0x0400362B RID: 13867
	private int star;

	// Token: 0x0400362C RID: 13868
	private int maxHurt;

	// Token: 0x0400362D RID: 13869
	private int maxAtk;

	// Token: 0x0400362E RID: 13870
	private int killCounts;

	// Token: 0x0400362F RID: 13871
	private float hp;

	// Token: 0x04003630 RID: 13872
	private int merIndex;

	// Token: 0x04003631 RID: 13873
	private int usetime;

	// Token: 0x04003632 RID: 13874
	private bool isShow = false;
}
