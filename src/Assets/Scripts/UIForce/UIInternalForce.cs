/*
 * Runs the internal force training panel. It shows the remaining daily training count, experience
 * against its maximum with a bar, the lock time and a level icon, and lets the player train with
 * ResetBtn. Init hides the effect panel, sets up the world map battle power display, stores the
 * back callback, refreshes, and starts the guide if PlayerData still needs it. During the guide,
 * pressing ResetBtn plays a Spine effect whose end callback hides the panel and highlights
 * BackBtn. Pressing BackBtn then closes the guide before leaving.
 */
using UnityEngine;
using System;
using Spine;

public class UIInternalForce : ButtonInterface
{
	/// <summary>
	/// Width in pixels of the experience bar when experience equals its maximum.
	/// </summary>
	int exeMaxLength = 370;
	public UILabel levupCount;
	public UILabel exp;
	public UILabel cTime;
	public UILabel lockTime;
	public Transform ResetBtn;
	public Transform BackBtn;
	public UISprite ExeSprite;
	public UISprite ForceIcon;
	public GameObject Force;
	public GameObject EffetPanel;
	public SkeletonAnimation EffetAnim;
	System.Action backAction;
	bool isGuide = false;
	bool isSetEnd;

	public void Init(System.Action back)
	{
		EffetPanel.SetActive(false);
		WorldMapView.InitBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
		backAction = back;
		Refresh();
		OpenNoviceGuide();
	}

	void EffetAnimEnd(Spine.AnimationState state, int trackIndex){
		EffetPanel.SetActive(false);
		if(isGuide){
			NoviceGuide.ClearHightLight();
			NoviceGuide.SetHightLight(BackBtn,"退出",-1,true);
		}
	}

	public void Refresh()
	{
		// Shows what is left for today: for example, a maximum of 10 with 3 used displays 7.
		levupCount.text = Singleton<PlayerData>.Instance.GetMaxInforceCount() - Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetLevupCount() + "";
		exp.color = Color.white;
		// NGUI colour tag: DEDA78 once experience reaches the maximum, red below it; the [-] in
		// the next line ends that colour before the slash and maximum.
		string color = Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetExp() >= Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetMaxExp() ? "[DEDA78]" : "[FF0000]";
		exp.text = color + Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetExp() + "[-][99792E]/" + Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetMaxExp();
		cTime.text = Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetLockTime() + "";
		lockTime.text = Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetLockTime() + "";
		ForceIcon.spriteName = "ForceIcon" + Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetLv(false);
		ForceIcon.MakePixelPerfect();
		// The float casts keep the ratio from truncating to 0. For example, 50 of 200 experience
		// gives 370 × 0.25 = 92 pixels.
		ExeSprite.width = (int)(exeMaxLength * ((float)Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetExp() / (float)Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetMaxExp()));
		// Updates battle power after each refresh, since training can change it.
		WorldMapView.SetBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
	}

	public override void procTouchUp (GameObject n)
	{
		switch (n.name) {
		case "BackBtn":
			if(isGuide){
				EndNoviceGuide();
			}
			if(backAction != null) {
				backAction();
			}
			break;
		case "ResetBtn":
			if(isGuide){
				EffetPanel.SetActive(true);
				// In guide mode the effect plays and the highlight clears before the checks below,
				// so it happens even when training is then refused.
				SkeletonAnimationController.SetEnd(EffetAnim,EffetAnimEnd,0,"Practicing the end",false);
				NoviceGuide.ClearHightLight();
			}
			// The level cap of 8 is checked before the daily count, so a capped player sees the
			// cap message even with trainings left.
			if(Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetLv(false) >= 8){
				TipTools.ShowTip("已达到修炼上限！",2f);
			}else if(Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetLevupCount() < Singleton<PlayerData>.Instance.GetMaxInforceCount()){
				AudioTools.instance.GetAudioManager().PlaySE("Upgrade",0f);
				Singleton<PlayerData>.Instance.AddForceExp();
				Refresh();
			}else{
				TipTools.ShowTip("今天修炼次数已用完！",2f);
			}
			break;
		case "ForceBtn":
			Force.SetActive(true);
			break;
		case "ForceBG":
			Force.SetActive(false);
			break;
		}
	}

	public void OpenNoviceGuide(){
		if(Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.InternalForce)){
			isGuide = true;
			NoviceGuide.SetHightLight(ResetBtn,"点击修炼，消耗每日修炼次数，\n提升封印经验值，当经验值满时自动升级",-1,true);
		}
	}

	/// <summary>
	/// Closing the guide in PlayerData makes NeedGuide false, so OpenNoviceGuide will not start it
	/// again.
	/// </summary>
	public void EndNoviceGuide(){
		isGuide = false;
		NoviceGuide.ClearHightLight();
		NoviceGuide.NoviceGuideGameObject.SetActive(false);
		Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.InternalForce);
	}
}
