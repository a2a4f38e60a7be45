using System;
using Spine;
using UnityEngine;

// Token: 0x020006FE RID: 1790
public class UIGameLose : ButtonInterface
{
	// Token: 0x06003831 RID: 14385 RVA: 0x001CF785 File Offset: 0x001CDB85
	public void SetBtnBin(GameObject bin)
	{
		foreach (Btn btn in this.Btns)
		{
			btn.bin = bin;
		}
	}

	// Token: 0x06003832 RID: 14386 RVA: 0x001CF7B4 File Offset: 0x001CDBB4
	public void Init(int diamond, int killCount)
	{
		this.BtnsPanel.SetActive(false);
		AudioTools.instance.GetAudioManager().PlaySE("Lose", 0f);
		if (Singleton<PlayerData>.Instance.GetFreeRelive() > 0)
		{
			this.DiamondLabel.SetText("0 (免费复活{0}次)", new object[]
			{
				Singleton<PlayerData>.Instance.GetFreeRelive()
			});
		}
		else
		{
			this.DiamondLabel.text = diamond.ToString();
		}
		Singleton<PlayerData>.Instance.AddKillCount(killCount);
		SkeletonAnimationController.SetEnd(this.LoseAnim, new Action<Spine.AnimationState, int>(this.AnimationEnd), 0, "lose1", false);
		for (int i = 0; i < this.PanelBtns.Length; i++)
		{
			this.PanelBtns[i].SetActive(Singleton<PlayerData>.Instance.selfData.GetLv() >= GameDB.GetOpenConfig(this.PanelBtnsIndex[i]).Lv);
		}
		this.PanelBtnsGrid.Reposition();
	}

	// Token: 0x06003833 RID: 14387 RVA: 0x001CF8AB File Offset: 0x001CDCAB
	private void AnimationEnd(Spine.AnimationState state, int trackIndex)
	{
		this.LoseAnim.gameObject.SetActive(false);
		this.BtnsPanel.SetActive(true);
		if (Singleton<PlayerData>.Instance.GetFreeRelive() == 3)
		{
			this.OpenNoviceGuide();
		}
	}

	// Token: 0x06003834 RID: 14388 RVA: 0x001CF8E0 File Offset: 0x001CDCE0
	public override void procTouchUp(GameObject n)
	{
		string name = n.name;
		if (name != null)
		{
			if (!(name == "PlayerBtn"))
			{
				if (!(name == "EquipBtn"))
				{
					if (!(name == "MercenaryBtn"))
					{
						if (name == "ExercisesBtn")
						{
							WorldMapView.SetNextPanel(Transition.ToExercises);
							UILoading.LoadingTo("WorldMap", 0, null);
							Debug.Log("跳转到秘籍界面");
						}
					}
					else
					{
						WorldMapView.SetNextPanel(Transition.ToMercenaryPanel);
						UILoading.LoadingTo("WorldMap", 0, null);
						Debug.Log("跳转到佣兵界面");
					}
				}
				else
				{
					WorldMapView.SetNextPanel(Transition.ToEquipPanel);
					UILoading.LoadingTo("WorldMap", 0, null);
					Debug.Log("跳转到装备界面");
				}
			}
			else
			{
				WorldMapView.SetNextPanel(Transition.ToPlayerPanel);
				UILoading.LoadingTo("WorldMap", 0, null);
				Debug.Log("跳转到人物界面");
			}
		}
	}

	// Token: 0x06003835 RID: 14389 RVA: 0x001CF9C8 File Offset: 0x001CDDC8
	public void OpenNoviceGuide()
	{
		if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Revive))
		{
			this.isGuide = true;
			NoviceGuide.SetRootScale();
			NoviceGuide.SetHightLight(this.ReviveBtn, "点击复活，\n可自动满血满蓝复活，\n并且恢复倒计时时间，\n前三次免费哦！", -1, true);
		}
	}

	// Token: 0x06003836 RID: 14390 RVA: 0x001CFA16 File Offset: 0x001CDE16
	public void EndNoviceGuide()
	{
		if (this.isGuide)
		{
			this.isGuide = false;
			NoviceGuide.ClearHightLight();
			NoviceGuide.NoviceGuideGameObject.SetActive(false);
			Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.Revive);
		}
	}

	// Token: 0x040035F8 RID: 13816
	public UILabel DiamondLabel;

	// Token: 0x040035F9 RID: 13817
	public SkeletonAnimation LoseAnim;

	// Token: 0x040035FA RID: 13818
	public Btn[] Btns;

	// Token: 0x040035FB RID: 13819
	public GameObject BtnsPanel;

	// Token: 0x040035FC RID: 13820
	public Transform ReviveBtn;

	// Token: 0x040035FD RID: 13821
	public GameObject[] PanelBtns;

	// Token: 0x040035FE RID: 13822
	public UIGrid PanelBtnsGrid;

	// Token: 0x040035FF RID: 13823
	public int[] PanelBtnsIndex = new int[]
	{
		2,
		6,
		3,
		4
	};

	// Token: 0x04003600 RID: 13824
	private bool isGuide = false;
}
