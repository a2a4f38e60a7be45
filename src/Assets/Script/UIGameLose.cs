/*
 * Defeat screen. Init shows the revive cost or the remaining free revives, adds the kills and
 * plays the lose animation; when that animation ends, AnimationEnd reveals the buttons and may
 * start the revive guide. Each of the four shortcut buttons records a world-map panel and then
 * loads the WorldMap scene.
 */
using System;
using Spine;
using UnityEngine;

public class UIGameLose : ButtonInterface
{
	public void SetBtnBin(GameObject bin)
	{
		foreach (Btn btn in this.Btns)
		{
			btn.bin = bin;
		}
	}

	public void Init(int diamond, int killCount)
	{
		this.BtnsPanel.SetActive(false);
		AudioTools.instance.GetAudioManager().PlaySE("Lose", 0f);
		// While free revives remain, the cost shows as 0 with the free count rather than the
		// diamond price.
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
		// PanelBtns and PanelBtnsIndex are parallel arrays: each button shows only when the
		// player's level reaches the open level of its config index. The grid is then repositioned
		// to close the gaps.
		for (int i = 0; i < this.PanelBtns.Length; i++)
		{
			this.PanelBtns[i].SetActive(Singleton<PlayerData>.Instance.selfData.GetLv() >= GameDB.GetOpenConfig(this.PanelBtnsIndex[i]).Lv);
		}
		this.PanelBtnsGrid.Reposition();
	}

	private void AnimationEnd(Spine.AnimationState state, int trackIndex)
	{
		this.LoseAnim.gameObject.SetActive(false);
		this.BtnsPanel.SetActive(true);
		// The revive guide is offered only when the free revive count is exactly 3.
		if (Singleton<PlayerData>.Instance.GetFreeRelive() == 3)
		{
			this.OpenNoviceGuide();
		}
	}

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

	public void OpenNoviceGuide()
	{
		if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Revive))
		{
			this.isGuide = true;
			NoviceGuide.SetRootScale();
			NoviceGuide.SetHightLight(this.ReviveBtn, "点击复活，\n可自动满血满蓝复活，\n并且恢复倒计时时间，\n前三次免费哦！", -1, true);
		}
	}

	public void EndNoviceGuide()
	{
		// isGuide keeps this from clearing a highlight this screen did not set.
		if (this.isGuide)
		{
			this.isGuide = false;
			NoviceGuide.ClearHightLight();
			NoviceGuide.NoviceGuideGameObject.SetActive(false);
			Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.Revive);
		}
	}

	public UILabel DiamondLabel;

	public SkeletonAnimation LoseAnim;

	public Btn[] Btns;

	public GameObject BtnsPanel;

	public Transform ReviveBtn;

	public GameObject[] PanelBtns;

	public UIGrid PanelBtnsGrid;

	public int[] PanelBtnsIndex = new int[]
	{
		2,
		6,
		3,
		4
	};

	private bool isGuide = false;
}
