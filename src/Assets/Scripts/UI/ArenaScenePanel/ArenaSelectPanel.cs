/*
 * Slide-out list for picking a mercenary (type 1) or a skill (type 2). Init destroys the previous
 * entries and creates one ArenaSelectIcon for each entry that is not LOCK. It names each entry for
 * ArenaChallengePanel's dispatch, marks the ones already equipped, resets the scroll and plays the
 * tween forward. Refresh re-checks the in-use marks on the same entries after a slot changes.
 * Close plays the tween in reverse, and TweenEnd deactivates the panel once the tween object sits
 * at x 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能或者佣兵 选择面板
/// </summary>
public class ArenaSelectPanel : MonoBehaviour
{
    public TweenPosition TP;
    public GameObject TweenPanel;//tween对象
    public UILabel ChangeTitleLabel;     //说明文字
    public UIGrid SelectScrollView;   //列表
    public UIScrollBar ScrollBar;     //列表
    List<ArenaSelectIcon> selectIconList;    //列表
    /// <summary>
    /// Set by Init and read by Refresh; any value other than 1 is handled as the skill mode.
    /// </summary>
    int type;//1选择佣兵，2选择技能

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="type"> 类型（1选择佣兵，2选择技能）</param>
    public void Init(GameObject bin, int type)
    {
        gameObject.SetActive(true);
        this.type = type;
        /**清理列表**/
        Transform[] allIcons = SelectScrollView.GetComponentsInChildren<Transform>(false);
        foreach (Transform t in allIcons)
        {
            if (t.name != "SelectScrollView")
            {
                t.SetParent(transform);
                Destroy(t.gameObject);
            }
        }
        selectIconList = new List<ArenaSelectIcon>();
        if (type == 1)
        {
            ChangeTitleLabel.SetText("请选择佣兵");
            List<MercenarInfo> mercenarInfos = Singleton<PlayerData>.Instance.GetAllMercenarInfo();
            for (int i = 0; i < mercenarInfos.Count; i++)
            {
                if(mercenarInfos[i].GetState() != MercenaryInfoState.LOCK)
                {
                    GameObject go = PrefabManager.instance.CreateObject("ArenaSelectIcon", SelectScrollView.transform);
                    go.name = "MercenarySelectIcon";
                    ArenaSelectIcon icon = go.GetComponent<ArenaSelectIcon>();
                    // Mercenary sprites come from the ItemIcon atlas and skill sprites from the
                    // WorldMap atlas.
                    icon.Icon.atlas = icon.ItemIcon;
                    icon.Init(bin, "MercenaryIcon" + mercenarInfos[i].GetId());
                    icon.SetUse(IsUseMercenary(mercenarInfos[i]));
                    icon.SetMercenarInfo(mercenarInfos[i]);
                    selectIconList.Add(icon);
                }
            }
        }
        else
        {
            ChangeTitleLabel.SetText("请选择技能");
            List<SkillInfo> skillInfos = Singleton<PlayerData>.Instance.selfData.GetHasSkill();
            for (int i = 0; i < skillInfos.Count; i++)
            {
                if(skillInfos[i].GetState() != SkillInfoState.LOCK)
                {
                    GameObject go = PrefabManager.instance.CreateObject("ArenaSelectIcon", SelectScrollView.transform);
                    go.name = "SkillSelectIcon";
                    ArenaSelectIcon icon = go.GetComponent<ArenaSelectIcon>();
                    icon.Icon.atlas = icon.WorldMap;
                    icon.Init(bin, "SkillIcon" + skillInfos[i].GetIconID());
                    icon.SetUse(IsUseSkill(skillInfos[i]));
                    icon.SetSkillInfo(skillInfos[i]);
                    selectIconList.Add(icon);
                }
            }
        }
        SelectScrollView.Reposition();
        ScrollBar.value = 0;
        TP.PlayForward();
    }

    public void Refresh()
    {
        if (type == 1)
        {
            for(int i = 0; i < selectIconList.Count; i++)
            {
                selectIconList[i].SetUse(IsUseMercenary(selectIconList[i].GetMercenarInfo()));
            }
        }
        else
        {
            for (int i = 0; i < selectIconList.Count; i++)
            {
                selectIconList[i].SetUse(IsUseSkill(selectIconList[i].GetSkillInfo()));
            }
        }
    }

    /// <summary>
    /// Matches by ID against the current arena mercenary array, skipping empty (null) slots.
    /// </summary>
    bool IsUseMercenary(MercenarInfo info)
    {
        MercenarInfo[] merInfos = Singleton<PlayerData>.Instance.selfData.GetArenaCurrentMercenar();
        for (int j = 0; j < merInfos.Length; j++)
        {
            if (merInfos[j] != null)
            {
                if (merInfos[j].GetId() == info.GetId())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Matches by ID against the saved used-skill list, where empty slots hold 0.
    /// </summary>
    bool IsUseSkill(SkillInfo info)
    {
        List<int> skillUsedList = Singleton<PlayerData>.Instance.selfData.GetArenaUsedSkillList();
        for (int i = 0; i < skillUsedList.Count; i++)
        {
            if (skillUsedList[i] == info.GetId())
            {
                return true;
            }
        }
        return false;
    }

    public void Close()
    {
        TP.PlayReverse();
    }

    /// <summary>
    /// Deactivates the panel only when the tween object's local x is exactly 0; at any other end
    /// position it stays active.
    /// </summary>
    public void TweenEnd()
    {
        if (TweenPanel.transform.localPosition.x == 0)
        {
            gameObject.SetActive(false);
        }
    }
}
