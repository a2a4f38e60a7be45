/*
 * Lets the player pick arena skills. Owned skills appear as a horizontal carousel of
 * ArenaSkillItem entries, and the UseSkills sprites show the chosen slots. usedSkillList is the
 * list passed to Init, edited in place, where 0 marks an empty slot. Dropping an item on a target
 * named SkillN fills, clears or replaces slot N. Swipes, arrows or taps move the selected item,
 * whose name and description are shown; BackBtn returns the list through the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIArenaSkillPanel : ButtonInterface {
    public UILabel SkillNameLabel;
    public UILabel SkillDescLabel;
    public Transform SkillsList;
    public UISprite[] UseSkills;
    public Transform SkillsListTop;

    private GameObject[] skills;
    private List<SkillInfo> skillInfoList;
    private List<int> usedSkillList;
    private Action<List<int>> backAction;
    /// <summary>
    /// Selected carousel index, kept between 0 and skillInfoList.Count - 1; oldSkillIndex lets
    /// MoveSkills skip repeats.
    /// </summary>
    private int skillIndex = 0;
    private int oldSkillIndex = -1;

    private Vector3 downPoint;

    /// <summary>
    /// Both flags are set when a drag ends: isDrag skips the next Update swipe check, and isDrag2
    /// swallows the next tap on an item.
    /// </summary>
    private bool isDrag = false;
    private bool isDrag2 = false;

    public void Init(List<int> list, Action<List<int>> backAction) {
        this.backAction = backAction;

        skillInfoList = Singleton<PlayerData>.Instance.selfData.GetHasSkill();
        // Kept by reference, so slot edits also change the caller's list.
        usedSkillList = list;

        ShowSkillsIcon();

        for (int i = 0; i < UseSkills.Length; i++) {
            UseSkills[i].spriteName = "noimage";
            // Slot i shows an icon only if the list reaches index i and holds a nonzero skill id
            // there.
            if (usedSkillList.Count - 1 >= i) {
                if (usedSkillList[i] != 0) {
                    SkillInfo info = Singleton<PlayerData>.Instance.selfData.GetSkill(usedSkillList[i]);
                    UseSkills[i].spriteName = "SkillIcon" + info.GetIconID();
                }
            }
        }
    }

    public void ShowSkillsIcon() {
        if (skills != null) {
            for (int i = 0; i < skills.Length; i++) {
                Destroy(skills[i].gameObject);
            }
        }
        // One item per owned skill, spaced 210 units apart and marked used if its id is in the
        // slot list.
        skills = new GameObject[skillInfoList.Count];
        for (int i = 0; i < skills.Length; i++) {
            GameObject go = PrefabManager.instance.CreateObject("ArenaSkillItem", SkillsList);
            go.GetComponent<ArenaSkillItem>().Init(skillInfoList[i], i, DragEndBack, DragEndStart, gameObject);
            go.SetActive(true);
            go.GetComponent<ArenaSkillItem>().SetIsUsed(usedSkillList.IndexOf(skillInfoList[i].GetId()) != -1 ? true : false);
            go.transform.localPosition = new Vector3(210 * i, -10);
            go.name = "ArenaSkillItem";
            skills[i] = go;
        }

        // The first item starts enlarged, and resetting oldSkillIndex to -1 makes MoveSkills run
        // for index 0. At least one owned skill is required.
        skills[0].transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        skillIndex = 0;
        oldSkillIndex = -1;
        MoveSkills();
    }

    private void DragEndStart(ArenaSkillItem skillItem) {
        // Keeps the dragged item under SkillsListTop until DragEndBack returns it to SkillsList.
        skillItem.transform.SetParent(SkillsListTop, false);
    }

    private void DragEndBack(string str, ArenaSkillItem skillItem) {
        isDrag = true;
        isDrag2 = true;
        skillItem.transform.SetParent(SkillsList, false);
        // Switching the object off and on makes Unity call its OnDisable and then OnEnable.
        skillItem.gameObject.SetActive(false);
        skillItem.gameObject.SetActive(true);
        // str is the drop target's name, and only a short name containing "Skill" counts. The
        // digits after its first five characters give a 1-based slot, so "Skill3" becomes index 2.
        if (str.IndexOf("Skill") != -1 && str.Length < 10) {


            int index = int.Parse(str.Substring(5)) - 1;
            // Empty slot: the dragged skill is first removed from any slot holding it, so a skill
            // sits in at most one slot, then placed here.
            if (usedSkillList[index] == 0) {
                for (int i = 0; i < usedSkillList.Count; i++) {
                    if (skillItem.GetSkillInfo().GetId() == usedSkillList[i]) {
                        UseSkills[i].spriteName = "noimage";
                        usedSkillList[i] = 0;
                    }
                }

                usedSkillList[index] = skillItem.GetSkillInfo().GetId();
                UseSkills[index].spriteName = "SkillIcon" + skillItem.GetSkillInfo().GetIconID();
                skillItem.SetIsUsed(true);
            } else if (usedSkillList[index] == skillItem.GetSkillInfo().GetId()) {
                usedSkillList[index] = 0;
                UseSkills[index].spriteName = "noimage";
                skillItem.SetIsUsed(false);
            } else {
                // Slot held by another skill: that skill's item is unmarked, and the dragged skill
                // leaves its old slot and takes this one.
                foreach (GameObject go in skills) {
                    if (go.GetComponent<ArenaSkillItem>().GetSkillInfo().GetId() == usedSkillList[index]) {
                        go.GetComponent<ArenaSkillItem>().SetIsUsed(false);
                    }
                }

                for (int i = 0; i < usedSkillList.Count; i++) {
                    if (skillItem.GetSkillInfo().GetId() == usedSkillList[i]) {
                        UseSkills[i].spriteName = "noimage";
                        usedSkillList[i] = 0;
                    }
                }

                usedSkillList[index] = skillItem.GetSkillInfo().GetId();
                UseSkills[index].spriteName = "SkillIcon" + skillItem.GetSkillInfo().GetIconID();
                skillItem.SetIsUsed(true);
            }
        }
    }

    private void Update() {
        // The frame in which a drag ends is skipped, so the release is not read as a swipe.
        if (isDrag) {
            isDrag = false;
        } else {
            if (Input.GetMouseButtonDown(0)) {
                downPoint = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0)) {
                // A horizontal swipe of more than 200 pixels moves the selection by one, clamped
                // at the ends: rightward to the previous skill, leftward to the next.
                if (Mathf.Abs((Input.mousePosition - downPoint).x) > 200) {
                    if ((Input.mousePosition - downPoint).x > 0) {
                        // 向右滑动
                        skillIndex--;
                        if (skillIndex < 0) {
                            skillIndex = 0;
                        }
                        MoveSkills();
                    } else {
                        // 向左滑动
                        skillIndex++;
                        if (skillIndex >= skillInfoList.Count) {
                            skillIndex = skillInfoList.Count - 1;
                        }
                        MoveSkills();
                    }
                }
            }
        }

    }
    /// <summary>
    /// 移动icon，放大选中的Skill
    /// </summary>
    private void MoveSkills() {
        if (oldSkillIndex == skillIndex) {
            return;
        }

        this.oldSkillIndex = skillIndex;

        for (int i = 0; i < skillInfoList.Count; i++) {
            // Each item is told whether it is the selected one, and which index is selected.
            skills[i].GetComponent<ArenaSkillItem>().OnMove(i == skillIndex, skillIndex);
        }

        // The name comes from the item's label and the description from the selected SkillInfo.
        this.SkillNameLabel.text = skills[skillIndex].GetComponent<ArenaSkillItem>().NameLabel.text;
        this.SkillDescLabel.text = GetCurrentSkillInfo().GetFormatDes();
    }

    private SkillInfo GetCurrentSkillInfo() {
        return skillInfoList[skillIndex];
    }

    public override void procTouchUp(GameObject n) {
        switch (n.name) {
            case "BackBtn":
                // Hands back the edited list before the panel is destroyed.
                if (backAction != null) {
                    backAction(usedSkillList);
                }
                Destroy(this.gameObject);
                break;
            case "LeftArrow":
                skillIndex--;
                if (skillIndex < 0) {
                    skillIndex = 0;
                }
                MoveSkills();

                break;
            case "RightArrow":
                skillIndex++;
                if (skillIndex >= skillInfoList.Count) {
                    skillIndex = skillInfoList.Count - 1;
                }
                MoveSkills();
                break;
            case "ArenaSkillItem":
                // A tap that ends a drop is ignored once; otherwise, tapping an item selects it.
                if (isDrag2) {
                    isDrag2 = false;
                } else {
                    skillIndex = n.GetComponent<ArenaSkillItem>().GetIndex();
                    MoveSkills();
                }
                break;

        }

    }

}
