/*
 * Builds the achievement screen from PlayerData's sorted achievements and handles its back, claim
 * and claim-all buttons. Init first runs a one-time guide step: it calls SetAllowget on every
 * achievement in state 8 and saves through BatNet if any were changed. It then stores the back
 * callback, rebuilds the list and updates the marker sprite. Refresh destroys and recreates one
 * AchievementItem per sorted achievement. CheckAchier lights PointSprite when any achievement is
 * in state 4 and caches that in isHasDone, which the claim-all button reads to decide whether to
 * play the completion sound.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIGameAchievement : ButtonInterface {
	public GameObject PointSprite;
	public Transform AchievementItems;

	private Action backAction;
	AchievementItem[] items;
	private bool isHasDone = false;

	public void Init(Action back) {
		if(Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.AchievementBtn)){
			Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.AchievementBtn);
			// Counts from 1, so a value above 1 means at least one achievement was changed and the
			// save is needed.
			int isguide = 1;
			for(int i = 0;i < Singleton<PlayerData>.Instance.GetAllAchieve().Count; i++){
				if(Singleton<PlayerData>.Instance.GetAllAchieve()[i].GetState() == 8){
					Singleton<PlayerData>.Instance.GetAllAchieve()[i].SetAllowget();
					isguide++;
				}
			}
			if(isguide > 1){
				Singleton<BatNet>.Instance.SaveAchievements();
			}
		}
		backAction = back;
		Refresh();
		CheckAchier();
	}

	/// <summary>
	/// 刷新成就界面
	/// </summary>
	private void Refresh() {
		// Each child is detached before Destroy because Destroy only takes effect at the end of
		// the frame; without the detach childCount would never drop and this loop would not end.
		while (AchievementItems.childCount>0) {
			Transform obj = AchievementItems.GetChild(0);
			obj.transform.parent = null;
			Destroy(obj.gameObject);
		}
		items = new AchievementItem[Singleton<PlayerData>.Instance.GetSortAchieve().Count];
		List<AchieveInfo> list = Singleton<PlayerData>.Instance.GetSortAchieve();
		for(int i = 0;i < items.Length;i++) {
			GameObject item = PrefabManager.instance.CreateObject("AchievementItem",AchievementItems);
			item.SetActive(true);
			// Each item is given this screen as its button target, so its OK button press comes
			// back to procTouchUp here.
			item.GetComponent<AchievementItem>().Init(list[i]);
			item.GetComponent<AchievementItem>().SetBtnGameObject(gameObject);
			items[i] = item.GetComponent<AchievementItem>();
		}
		AchievementItems.GetComponent<UIGrid>().Reposition();
	}

	// 检测是否有可完成的成就
	private void CheckAchier(){
		bool needPoint = false;
		for(int i = 0; i < Singleton<PlayerData>.Instance.GetAllAchieve().Count; i++){
			if(Singleton<PlayerData>.Instance.GetAllAchieve()[i].GetState() == 4){
				needPoint = true;
			}
		}
		isHasDone = needPoint;
		if(needPoint){
			PointSprite.SetActive(true);
		}else{
			PointSprite.SetActive(false);
		}
	}

	public override void procTouchUp (GameObject n)
	{
		switch(n.name){
		case "BackBtn":
			if(backAction != null) {
				backAction();
			}
			break;
		case "OKBtn":
			Debug.Log("领取");
			AudioTools.instance.GetAudioManager().PlaySE("TaskCompletion",0f);
			// The pressed OK button sits directly under its AchievementItem, which is marked with
			// state 2 before the marker and list are rebuilt from the updated data.
			n.transform.parent.GetComponent<AchievementItem>().SetIsDone(2);
			CheckAchier();
			Refresh();
			break;
		case "OneKeyBtn":
			if(isHasDone){
				AudioTools.instance.GetAudioManager().PlaySE("TaskCompletion",0f);
			}
			Debug.Log("get all achiverrearer....................");
			Singleton<PlayerData>.Instance.GetAllAchieveReward();
			for(int i = 0; i < AchievementItems.childCount; i++){
				AchievementItems.GetChild(i).GetComponent<AchievementItem>().Refresh();
			}
			CheckAchier();
			Refresh();
			break;
		}
	}
}
