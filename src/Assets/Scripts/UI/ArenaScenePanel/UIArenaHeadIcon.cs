/*
 * Per-fighter battle HUD. Init creates mercenary icons for non-BOSS mercenaries and one
 * ArenaSkillIcon per nonzero used-skill ID. It stores null for each 0 entry, so ArenaSkillIcons
 * stays aligned with 1-based skill slot numbers. SkillLight marks the next skill: it starts on the
 * first created icon, and SetSkillCD moves it forward after each cast. UpdateRoleHP and
 * UpdateRoleMP refresh the bars, with MP also regreying the skill icons. The right-side fighter's
 * skill icons are reordered in reverse.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIArenaHeadIcon : MonoBehaviour
{
    public UILabel HPLabel;
    public UILabel MPLabel;
    public UISprite HPSprite;
    public UISprite MPSprite;
    public UISprite HeadIcon;//头像
    public Transform SkillLight;
    public UIGrid SkillIcons;
    public UIGrid MercenaryIcons;

    RoleData roldData;
    UIGameMercenaryIcon[] GameMercenaryIcons;           //召唤物的UI
    List<ArenaSkillIcon> ArenaSkillIcons;  //技能列表

    int oldHP = -1;


    public void Init(RoleData data,bool isRight = false)
    {
        this.roldData = data;
        // Two entries, filled in order of the non-BOSS mercenaries; UpdateMer1HP and UpdateMer2HP
        // address entries 0 and 1.
        GameMercenaryIcons = new UIGameMercenaryIcon[2];
        ArenaSkillIcons = new List<ArenaSkillIcon>();
        HeadIcon.spriteName = "PlayerIcon" + data.GetShowEquips()[1].GetId();
        MercenarInfo[] mercenarys = data.GetArenaCurrentMercenar();
        string uiName = isRight ? "GameMercenaryIcon2" : "GameMercenaryIcon";
        int current = 0;
        for (int i=0;i< mercenarys.Length; i++) 
        {
            if (mercenarys[i] != null)
            {
                if (mercenarys[i].GetMercanarType() == MercenarType.BOSS)
                {
                    continue;
                }
                GameObject go = ResourceLoader.CreateCommonObj(uiName, MercenaryIcons.transform);
                // The role level is passed only for a mercenary in the USE state; every other
                // mercenary gets -1.
                int lv = -1;
                if (mercenarys[i].GetState() == MercenaryInfoState.USE)
                {
                    lv = data.GetLv();
                }
                go.GetComponent<UIGameMercenaryIcon>().Init(mercenarys[i], lv);
                GameMercenaryIcons[current] = go.GetComponent<UIGameMercenaryIcon>();
                current++;
            }
        }
        MercenaryIcons.Reposition();

        current = 0;
        List<int> skillUsedList = data.GetArenaUsedSkillList();
        // For example, [3,0,8] gives icons numbered 1 and 2 and the list [icon3, null, icon8], and
        // the light is parked on icon3.
        for(int i=0;i< skillUsedList.Count; i++)
        {
            if(skillUsedList[i] != 0)
            {
                current++;
                GameObject go = ResourceLoader.CreateCommonObj("ArenaSkillIcon",SkillIcons.transform);
                // Each icon gets a new SkillInfo built from the ID with fixed arguments 1 and 0,
                // not the role's own skill object.
                SkillInfo info = new SkillInfo(skillUsedList[i],1, 0);
                go.GetComponent<ArenaSkillIcon>().Init(info, current);
                ArenaSkillIcons.Add(go.GetComponent<ArenaSkillIcon>());
                if (current == 1)
                {
                    SkillLight.SetParent(go.transform, false);
                    SkillLight.localPosition = new Vector3(-7, 3);
                }
            }
            else
            {
                ArenaSkillIcons.Add(null);
            }
        }
        if (current == 0)
            SkillLight.gameObject.SetActive(false);
        // Moving each icon out and back in makes it the last child, so re-adding the icons in
        // reversed order reverses their sibling order before the grid's Reposition.
        if (isRight)
        {
            List<Transform> tr = new List<Transform>();
            for (int i = 0; i < ArenaSkillIcons.Count; i++)
            {
                if(ArenaSkillIcons[i] != null)
                tr.Add( ArenaSkillIcons[i].transform);
            }
            tr.Reverse(); 
            for (int i = 0; i < tr.Count; i++)
            {
                if (tr[i] != null)
                {
                    tr[i].SetParent(transform, false);
                    tr[i].SetParent(SkillIcons.transform, false);
                }
            }
        }
        SkillIcons.Reposition();
    }

    public RoleData GetRoleData()
    {
        return roldData;
    }

    /// <summary>
    /// index is 1-based. After starting the cooldown, the light moves to the next equipped slot
    /// after index, wrapping to the start. For example, with [a,null,c], index 1 lands on c and
    /// index 3 wraps to a. The while loop ends because slot index-1 is known to be non-null.
    /// </summary>
    public void SetSkillCD(int index)
    {
        if(ArenaSkillIcons[index - 1] == null)
        {
            Debug.LogError("这个技能没有装备");
            return;
        }
        ArenaSkillIcons[index - 1].ShowCD();
        if (SkillLight.gameObject.activeSelf)
        {
            int id = index;
            if (id >= ArenaSkillIcons.Count)
            {
                id = 0;
            }
            while (ArenaSkillIcons[id] == null)
            {
                id = id + 1;
                if (id >= ArenaSkillIcons.Count)
                {
                    id = 0;
                }
            }
            SkillLight.SetParent(ArenaSkillIcons[id].transform, false);
            SkillLight.localPosition  = new Vector3(-7, 3);
        }
    }

    /// <summary>
    /// Returns true when the skill is ready (the icon's GetIsCD negated) and false for an empty
    /// slot.
    /// </summary>
    public bool GetIsCD(int index)
    {
        if (ArenaSkillIcons[index - 1] == null)
        {
            return false;
        }
        return !ArenaSkillIcons[index-1].GetIsCD();
    }


    public void UpdateRoleHP(int hp, int allHP)
    {
        HPLabel.SetText ( "[FF7900]{0}[-]/{1}", hp, allHP);
        HPSprite.fillAmount = (float)hp / (float)allHP;
        if(oldHP == -1)
        {
            oldHP = allHP;
        }
        oldHP = hp;
    }

    public void UpdateRoleMP(int mp, int allMP)
    {
        MPLabel.SetText ( "[FF7900]{0}[-]/{1}", mp, allMP);
        MPSprite.fillAmount = (float)mp / (float)allMP;
        // Pushes the new MP to every equipped icon so each one re-evaluates its grey state.
        for(int i = 0; i < ArenaSkillIcons.Count; i++)
        {
            if(ArenaSkillIcons[i] != null) ArenaSkillIcons[i].SetMP(mp);
        }
    }

    public void UpdateMer1HP(int hp)
    {
        GameMercenaryIcons[0].SetHp(hp);
    }

    public void UpdateMer2HP(int hp)
    {
        GameMercenaryIcons[1].SetHp(hp);
    }
}
