/*
 * Lets the player set up an arena loadout (skill slots, mercenary slots and an exercise choice)
 * before challenging another player, whose ID is passed to Init. Init builds one slot button per
 * entry of the saved skill list and mercenary array and parks each selection highlight under the
 * first slot. procTouchUp dispatches taps by GameObject name. It opens ArenaSelectPanel in
 * mercenary (1) or skill (2) mode and moves the highlight onto the tapped slot. A later tap on a
 * list entry changes whichever slot the highlight is parented to, so the highlight's parent is the
 * shared "current slot" state. Every change is written straight back to selfData, and the
 * challenge button saves, loads the opponent and switches to the arena scene.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 挑战界面
/// </summary>
public class ArenaChallengePanel : ButtonInterface
{
	//选择光环
	public Transform SkillIconBtnSelect;
	//选择佣兵光环
	public Transform MercenaryIconSelect;
	//技能栏
	public UIGrid SkillIconBtns;
	//佣兵栏
	public UIGrid MercenaryIcons;
	//修练
	public UISprite ExeIcon;
	public UILabel ExeNameLabel;
	//选择界面
	public ArenaSelectPanel SelectPanel;

	/// <summary>
	/// Entry i is the button for slot i+1, in the same order as the saved arena skill list; the
	/// challenge case reads the IDs back from these buttons by position.
	/// </summary>
	ArenaSkillIconBtn[] skillIcons;//装备技能UI
	ArenaMercenaryIconBtn[] mercenaryIcons;//装备佣兵UI
	/// <summary>
	/// Kept from Init so the challenge case can load this player and LoadPlayerBack can fill in a
	/// missing pid.
	/// </summary>
	string playerID;//要挑战玩家ID

	/// <summary>
	/// Calls ResetCurrentPro before reading the battle power number, the same pair of steps
	/// ChangeExr runs after switching exercise.
	/// </summary>
	void Start ()
	{
		Singleton<PlayerData>.Instance.selfData.GetRoleInfo().ResetCurrentPro();
		WorldMapView.InitBattlePowerNum (Singleton<PlayerData>.Instance.GetSelfDataBattleNum ());
	}

    /// <summary>
    /// Slot counts follow the saved data. For example, a 4-entry skill list gives buttons numbered
    /// 1 to 4. GetIndex is therefore 1-based, and the change methods subtract 1 to reach the stored
    /// entry.
    /// </summary>
    public void Init(string playerID)
    {
        this.playerID = playerID;
        List<int> skillUsedList = Singleton<PlayerData>.Instance.selfData.GetArenaUsedSkillList();
        MercenarInfo[] mercenarInfos = Singleton<PlayerData>.Instance.selfData.GetArenaCurrentMercenar();
        //修练
        SetExeIcon(Singleton<PlayerData>.Instance.selfData.GetCurrentExeciseInfo());
        //初始化技能与佣兵
        skillIcons = new ArenaSkillIconBtn[skillUsedList.Count];
        mercenaryIcons = new ArenaMercenaryIconBtn[mercenarInfos.Length];
        for (int i = 0; i < skillUsedList.Count; i++)
        {
            ArenaSkillIconBtn icon = PrefabManager.instance.CreateObject("ArenaSkillIconBtn", SkillIconBtns.transform).GetComponent<ArenaSkillIconBtn>();
            // The name must equal the literal matched in procTouchUp, or taps on this slot are not
            // dispatched.
            icon.name = "ArenaSkillIconBtn";
            icon.GetComponent<Btn>().bin = gameObject;
            icon.Init(gameObject, Singleton<PlayerData>.Instance.selfData.GetSkill(skillUsedList[i]), i + 1);
            // Starting the highlight on slot 1 means a list tap made before any slot tap still has
            // a slot to change.
            if (i == 0)
                SkillIconBtnSelect.SetParent(icon.transform, false);
            skillIcons[i] = icon;
        }

        for (int i = 0; i < mercenarInfos.Length; i++)
        {
            ArenaMercenaryIconBtn icon = PrefabManager.instance.CreateObject("ArenaMercenaryIconBtn", MercenaryIcons.transform).GetComponent<ArenaMercenaryIconBtn>();
            icon.Init(gameObject, mercenarInfos[i], i + 1);
            icon.name = "ArenaMercenaryIconBtn";
            icon.GetComponent<Btn>().bin = gameObject;
            if (i == 0)
                MercenaryIconSelect.SetParent(icon.transform, false);
            mercenaryIcons[i] = icon;
        }
        // Both grids are laid out once, after all their children exist.
        MercenaryIcons.Reposition();
        SkillIconBtns.Reposition();
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            // Mercenaries and player data are saved before the panel destroys itself.
            case "BackBtn":
                Singleton<BatNet>.Instance.SaveMercanars();
                Singleton<BatNet>.Instance.SavePlayerData();
                Destroy(gameObject);
                break;
            case "ArenaMercenaryIconBtn":
                SelectPanel.Init(gameObject, 1);
                MercenaryIconSelect.SetParent(n.transform, false);
                break;
            case "ArenaSkillIconBtn":
                SelectPanel.Init(gameObject, 2);
                SkillIconBtnSelect.SetParent(n.transform, false);
                break;
            // The close button is a child of its slot button, so its parent's component is the
            // slot to empty; passing null clears it, and the list is reopened in the matching
            // mode.
            case "SkillCloseBtn":
                SelectPanel.Init(gameObject, 2);
                //技能
                SetChangeSkill(n.transform.parent.GetComponent<ArenaSkillIconBtn>(), null);
                break;
            case "MerCloseBtn":
                SelectPanel.Init(gameObject, 1);
                //佣兵
                SetChangeMercenary(n.transform.parent.GetComponent<ArenaMercenaryIconBtn>(), null);
                break;
            case "SkillSelectIcon":
                // The target is whichever skill slot currently parents the highlight, not the icon
                // that was tapped.
                SetChangeSkill(SkillIconBtnSelect.parent.GetComponent<ArenaSkillIconBtn>(), n.GetComponent<ArenaSelectIcon>().GetSkillInfo());
                break;
            case "MercenarySelectIcon":
                SetChangeMercenary(MercenaryIconSelect.parent.GetComponent<ArenaMercenaryIconBtn>(), n.GetComponent<ArenaSelectIcon>().GetMercenarInfo());
                break;
            case "ExeLeftArrowBtn":
                List<ExerciseInfo> allExeInfo = Singleton<PlayerData>.Instance.selfData.GetAllExrecises();
                // One step before the current exercise. For example, at position 0 this gives -1,
                // which ChangeExr wraps to the last entry.
                int index = allExeInfo.IndexOf(Singleton<PlayerData>.Instance.selfData.GetCurrentExeciseInfo()) - 1;
                ChangeExr(index, allExeInfo, -1);
                break;
            case "ExeRightArrowBtn":
                allExeInfo = Singleton<PlayerData>.Instance.selfData.GetAllExrecises();
                index = allExeInfo.IndexOf(Singleton<PlayerData>.Instance.selfData.GetCurrentExeciseInfo()) + 1;
                ChangeExr(index, allExeInfo, 1);
                break;
            case "TweenBG":
                SelectPanel.Close();
                break;
            case "ArenaChallengeBtn":
                // Rebuilds the ID list from the buttons: an empty slot becomes 0, otherwise the
                // slot's skill ID. The list has as many entries as skillIcons, because Init sized
                // the buttons from this same list.
                List<int> skillsIDs = Singleton<PlayerData>.Instance.selfData.GetArenaUsedSkillList();
                for (int i = 0; i < skillIcons.Length; i++)
                {
                    if (skillIcons[i].GetSkillInfo() == null)
                        skillsIDs[i] = 0;
                    else
                        skillsIDs[i] = skillIcons[i].GetSkillInfo().GetId();
                    Debug.Log(skillsIDs[i]);
                }
                Singleton<PlayerData>.Instance.selfData.SetArenaUsedSkillList(skillsIDs);
                Singleton<PlayerData>.Instance.SetArenaCounts();
                Singleton<PlayerData>.Instance.SetArenaTimes(GameTimer.getTime());
                Singleton<BatNet>.Instance.SaveArenaCounts();
                Singleton<BatNet>.Instance.SavePlayerData();
                // The loading indicator stays up until LoadPlayerBack runs after the opponent's
                // data arrives.
                ShowLoading.Soon();
                Singleton<BatNet>.Instance.LoadPlayer(LoadPlayerBack, playerID);
                break;
        }
    }

    void LoadPlayerBack()
    {
        ShowLoading.Reset();
        UILoading.LoadingTo("GameSceneArena", 0, null);
        // Only a null pid is overwritten with the challenged ID; a pid that is already set is
        // kept.
        if (Singleton<PlayerData>.Instance.otherData[0].pid == null)//测试用的ID不能区分
        {
            Singleton<PlayerData>.Instance.otherData[0].pid = playerID;
        }
    }
    /// <summary>
    /// 修改技能
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="changeInfo"></param>
    void SetChangeSkill(ArenaSkillIconBtn btn, SkillInfo changeInfo)
    {
        // A skill may fill only one slot. Any slot already holding the chosen ID is redrawn empty
        // and set to 0, and then the ID is written at index-1. For example, with [5,7,0] and skill
        // 7 chosen for slot 3, the list becomes [5,0,7].
        int index = btn.GetIndex();
        List<int> skillUsedList = Singleton<PlayerData>.Instance.selfData.GetArenaUsedSkillList();
        if (changeInfo != null)
        {
            
            for(int i=0;i< skillUsedList.Count; i++)
            {
                if (changeInfo.GetId() == skillUsedList[i])
                {
                    skillIcons[i].Init(gameObject, null, i + 1);
                    skillUsedList[i] = 0;
                }
            }
            skillUsedList[index - 1] = changeInfo.GetId();
        }
        else
            skillUsedList[index - 1] = 0;
        // The list is stored back before the button is redrawn and the list's in-use marks are
        // refreshed.
        Singleton<PlayerData>.Instance.selfData.SetArenaUsedSkillList(skillUsedList);
        btn.Init(gameObject, changeInfo, index);
        SelectPanel.Refresh();
    }
    /// <summary>
    /// 修改佣兵
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="changeInfo"></param>
    void SetChangeMercenary(ArenaMercenaryIconBtn btn, MercenarInfo changeInfo)
    {
        // Slot 3 accepts only BOSS-type mercenaries and the other slots accept only non-BOSS ones;
        // a mismatch shows a 2-second tip and returns with nothing changed. A null changeInfo
        // skips all checks and simply empties the slot.
        int index = btn.GetIndex();
        if (changeInfo != null)
        {
            if (index == 3)
            {
                if(changeInfo.GetMercanarType() != MercenarType.BOSS)
                {
                    TipTools.ShowTip("请选择召唤佣兵", 2f);
                    return;
                }
            }
            else
            {
                if (changeInfo.GetMercanarType() == MercenarType.BOSS)
                {
                    TipTools.ShowTip("请选择普通佣兵", 2f);
                    return;
                }
            }
            // A mercenary may appear in only one slot, so any other slot holding the same ID is
            // redrawn empty and its array entry is set to null.
            MercenarInfo[] performEqus = Singleton<PlayerData>.Instance.selfData.GetArenaCurrentMercenar();
            //呈现佣兵列表里存在自己所要装备的佣兵
            for (int i = 0; i < performEqus.Length; i++)
            {
                if (performEqus[i] != null)
                {
                    if (changeInfo.GetId() == performEqus[i].GetId())
                    {
                        mercenaryIcons[i].Init(gameObject, null, i + 1);
                        performEqus[i] = null;
                    }
                }
            }
        }
        // After storing at index-1, the shown battle power is recomputed because the mercenary
        // lineup changed.
        Singleton<PlayerData>.Instance.selfData.SetArenaCurrentMercenar(index - 1, changeInfo);
        btn.Init(gameObject, changeInfo, index);
        WorldMapView.SetBattlePowerNum (Singleton<PlayerData>.Instance.GetSelfDataBattleNum ());
        SelectPanel.Refresh();
    }

    //设置修练的UI显示
    void SetExeIcon(ExerciseInfo info)
    {
        // The sprite number is the exercise ID, minus 14 when the player is not male. For example,
        // ID 17 for a female player gives "ExerciseIcon3".
        int man = 0;
        if (!Singleton<PlayerData>.Instance.selfData.IsMan()) man = 14;
        ExeIcon.spriteName = "ExerciseIcon" + (info.GetId() - man);
        ExeNameLabel.SetText(info.GetName());
    }
    //左右箭头选择修行
    void ChangeExr(int index, List<ExerciseInfo> einfo, int right)
    {
        // An out-of-range index wraps: moving right past the end restarts at 0, and moving left
        // before 0 restarts at the last entry. Inactive exercises are skipped by recursing one
        // more step in the same direction, and the first active one found becomes current. The two
        // lines after the if/else run at every recursion level as the calls return.
        if (index >= einfo.Count || index < 0)
        {
            if (right == 1)
                ChangeExr(0, einfo, right);
            else
                ChangeExr(einfo.Count - 1, einfo, right);
        }
        else
        {
            if (einfo[index].IsActive())
            {
                Singleton<PlayerData>.Instance.selfData.GetRoleInfo().UpdateExerciseInfo(einfo[index]);
                SetExeIcon(einfo[index]);
            }
            else
                ChangeExr(index + right, einfo, right);
        }
        Singleton<PlayerData>.Instance.selfData.GetRoleInfo().ResetCurrentPro();
        WorldMapView.SetBattlePowerNum (Singleton<PlayerData>.Instance.GetSelfDataBattleNum ());
    }

}
