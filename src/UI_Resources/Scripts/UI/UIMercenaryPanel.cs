/*
 * Runs the mercenary roster screen: three active slots and a scrollable list of mercenaries
 * filtered by type tab. Init sets slot visibility and unlock labels. AutoCompose then runs pending
 * compositions one after another before selecting tab 1 and setting the tab markers. List icons
 * call back into the panel: IconClick opens UIMercenaryDetail, whose back callback rebuilds the
 * tab, and ChangeMercenary puts a mercenary into a slot and saves the roster. Slot and tab numbers
 * arrive one-based from object names or callbacks and are reduced to array indices here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class UIMercenaryPanel : ButtonInterface
{
    public UILabel MercenaryStateLabel;
    public GameObject[] uiMercenarys, MercenaryCloseBtns;
    public UILabel[] unLocakLabel;//解锁

    public UISprite[] Points, MercenaryTypeBtns;

    public UIGrid MercenaryGrid;
    public UIScrollView MercenaryScrollView;
    /// <summary>
    /// Icons of the current tab; they are destroyed and rebuilt on each tab change.
    /// </summary>
    private List<GameObject> Mercenarys;

    private Action backAction;
    /// <summary>
    /// Composition popup, created once and reused across AutoCompose rounds.
    /// </summary>
    private EquipCompose compose;

    /// <summary>
    /// Holds the selected tab, one-based. Starting at 0 lets the first ChangeMercenaryBtn(1)
    /// through, and back sets it to -1 to force a rebuild.
    /// </summary>
    private int oldIndex = 0;//默认开始时为0

    /// <summary>
    /// Guide-only copy of the first icon, destroyed when a mercenary is placed.
    /// </summary>
    private GameObject mercenary;

    private bool isGuide = false;

    /// <summary>
    /// Expects GetCurrentMercenar to have at least as many entries as MercenaryCloseBtns; each
    /// close button shows only for a filled slot.
    /// </summary>
    public void Init(Action back)
    {
        WorldMapView.InitBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
        for (int i = 0; i < MercenaryCloseBtns.Length; i++)
        {
            MercenaryCloseBtns[i].SetActive(Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar()[i] == null ? false : true);
        }
        backAction = back;
        MercenaryStateLabel.SetText("现役佣兵 [FF7900]{0}[-]/3",
            Singleton<PlayerData>.Instance.selfData.GetUseMercenarCount());
        SetUnlock();
        AutoCompose();
    }

    /// <summary>
    /// Picks a marker for each type tab, where tab i covers type i + 1. It shows red when a
    /// mercenary can advance or is new, otherwise green when one can upgrade, otherwise no image.
    /// The inner loop stops at the first red case because red takes priority, and update keeps its
    /// first true.
    /// </summary>
    void CheckPoints()
    {
        for (int i = 0; i < MercenaryTypeBtns.Length; i++)
        {
            bool update = false;
            bool advanced = false;
            var list = Singleton<PlayerData>.Instance.GetMercenaryByType(i + 1);
            for (int j = 0; j < list.Count; j++)
            {
                advanced = list[j].CheckAdvanced();
                if (list[j].IsNewItem())
                {
                    advanced = true;
                }
                if (!update)
                {
                    update = list[j].CheckUpdrage();
                }

                if (advanced)
                {
                    break;
                }
            }
            if (advanced)
            {
                Points[i].spriteName = "RedPoint";
            }
            else if (update)
            {
                Points[i].spriteName = "GreenPoint";
            }
            else
            {
                Points[i].spriteName = "noImage";
            }
        }
    }

    /// <summary>
    /// Passes itself as the popup's callback, so it repeats until GetAutoCompseMercenary returns
    /// null. Only then is the popup dismissed and tab 1 selected. The guide check runs before the
    /// tab is built so that ChangeMercenarys sees isGuide.
    /// </summary>
    void AutoCompose()
    {
        ItemInfo info = Singleton<PlayerData>.Instance.GetAutoCompseMercenary();
        if (info != null)
        {
            Debug.Log("need show ... " + info.GetName());
            if (compose == null)
            {
                compose = PrefabManager.instance.CreateObject("EquipCompose", transform).GetComponent<EquipCompose>();
            }
            compose.Init(info, AutoCompose);
        }
        else
        {
            if (compose != null)
            {
                compose.Dis();
            }
            OpenNoviceGuide();
            ChangeMercenaryBtn(1);
            CheckPoints();
        }
    }

    /// <summary>
    /// Each slot starts hidden with its lock label shown, naming the role title for that slot's
    /// unlock level; the last slot uses the BOSS wording. Once the player's role level reaches the
    /// unlock level, the lock hides, the slot shows, and a filled slot gets its icon.
    /// </summary>
    private void SetUnlock()
    {
        for (int i = 0; i < uiMercenarys.Length; i++)
        {
            unLocakLabel[i].transform.parent.gameObject.SetActive(true);
            if (i == uiMercenarys.Length - 1)
            {
                unLocakLabel[i].SetText("{0}召唤BOSS佣兵", GameDB.GetRoleTitle(GameDB.GetSettings().GetMerUnloack(i)));
            }
            else
            {
                unLocakLabel[i].SetText("{0}解锁佣兵空位", GameDB.GetRoleTitle(GameDB.GetSettings().GetMerUnloack(i)));
            }
            uiMercenarys[i].SetActive(false);
            uiMercenarys[i].transform.Find("content").gameObject.SetActive(false);
            if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetLv(false) >= GameDB.GetSettings().GetMerUnloack(i))
            {
                unLocakLabel[i].transform.parent.gameObject.SetActive(false);
                uiMercenarys[i].SetActive(true);
                if (Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar()[i] != null)
                {
                    uiMercenarys[i].transform.Find("content").gameObject.SetActive(true);
                    uiMercenarys[i].GetComponent<MercenaryIcon>().Init(null, null, Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar()[i], false);
                }
            }
        }
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "Btn1":
            case "Btn2":
            case "Btn3":
            case "Btn4":
            case "Btn5":
                // The digit after "Btn" is the one-based tab, e.g. Btn3 gives 3.
                ChangeMercenaryBtn(int.Parse(n.name.Substring(3)));
                break;
            case "BackBtn":
                if (backAction != null)
                {
                    backAction();
                }
                break;
            case "Mercenary1":
            case "Mercenary2":
            case "Mercenary3":
                // The digit after "Mercenary", minus one, is the slot index. An empty slot passes
                // null, which IconClick ignores.
                IconClick(Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar()[int.Parse(n.name.Substring(9)) - 1]);
                break;
            case "MercenaryClose1":
            case "MercenaryClose2":
            case "MercenaryClose3":
                // Passes the digit after "MercenaryClose" unchanged, because RemoveMercenary
                // subtracts one itself.
                RemoveMercenary(int.Parse(n.name.Substring(14)));
                break;
            case "MercenaryIcon":
                Debug.Log("获取途径");
                MercenarInfo info = n.GetComponentInParent<MercenaryIcon>().GetInfo();
                // For a mercenary that is not active, opens the ClipPathway panel with its info.
                if (!info.IsActive())
                {
                    PrefabManager.instance.CreateObject("ClipPathway", this.transform.parent).GetComponent<ClipPathway>().Init(info, null);
                }
                break;
        }
    }

    /// <summary>
    /// Ignores reselection of the current tab and indices below 1. It highlights only the chosen
    /// tab sprite, then rebuilds the list.
    /// </summary>
    public void ChangeMercenaryBtn(int index)
    {
        if (oldIndex == index)
        {
            return;
        }
        if (index < 1)
        {
            return;
        }
        oldIndex = index;
        for (int i = 0; i < MercenaryTypeBtns.Length; i++)
        {
            MercenaryTypeBtns[i].spriteName = "noimage";
            if (i == index - 1)
            {
                MercenaryTypeBtns[i].spriteName = "skillsBtn";
            }
        }
        ChangeMercenarys(index);
    }

    private void ChangeMercenarys(int index)
    {
        if (Mercenarys != null)
        {
            for (int j = 0; j < Mercenarys.Count; j++)
            {
                Mercenarys[j].SetActive(false);
                // Destroy only takes effect at the end of the frame. The old icons are therefore
                // hidden and moved out of the grid first, so the Reposition below skips them.
                Mercenarys[j].transform.SetParent(transform);
                Destroy(Mercenarys[j]);
            }
        }
        MercenaryScrollView.SetDragAmount(0.0f, 0.0f, false);
        var l = Singleton<PlayerData>.Instance.GetMercenaryByType(index);
        Mercenarys = new List<GameObject>();
        for (int i = 0; i < l.Count; i++)
        {
            // Lists only portraits found in GameConfig.EnableList, and always excludes the
            // "210Dark king" portrait.
            if ((GameConfig.EnableList.IndexOf(l[i].GetPortrait()) != -1) && (l[i].GetPortrait() != "210Dark king"))
            {
                GameObject icon = PrefabManager.instance.CreateObject("MercenaryIcon", MercenaryGrid.transform);
                icon.name = "MercenaryIcon";
                icon.SetActive(true);
                Mercenarys.Add(icon);
                MercenaryIcon script = icon.GetComponent<MercenaryIcon>();
                script.Init(IconClick, ChangeMercenary, l[i], false);
                script.SetIsUsed(false);
                script.SetBtnBin(gameObject);
                // If the listed mercenary's id is in any slot, the icon is marked used and that
                // slot's close button is shown.
                for (int j = 0; j < Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar().Length; j++)
                {
                    if (Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar()[j] != null)
                    {
                        if (Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar()[j].GetId() == l[i].GetId())
                        {
                            MercenaryCloseBtns[j].SetActive(true);
                            script.SetIsUsed(true);
                        }
                    }
                }
            }
        }
        MercenaryGrid.Reposition();
        // During the guide, the first icon is hidden, a guided copy is placed under it, and a hand
        // points from it towards slot one. This assumes the tab lists at least one mercenary.
        if (isGuide)
        {
            Mercenarys[0].SetActive(false);//新手指引避免多一个第一个头像
            mercenary = PrefabManager.instance.CreateObject("MercenaryIcon", Mercenarys[0].transform);
            mercenary.name = "MercenaryIcon";
            mercenary.SetActive(true);
            MercenaryIcon scr = mercenary.GetComponent<MercenaryIcon>();
            scr.Init(IconClick, ChangeMercenary, Mercenarys[0].GetComponent<MercenaryIcon>().GetInfo(), true);
            scr.SetBtnBin(gameObject);
            scr.SetIsUsed(false);
            NoviceGuide.SetHightLight(mercenary.transform, "点击佣兵头像并向上拖拽，可使佣兵上阵");
            NoviceGuide.SetHightLight(uiMercenarys[0].transform);
            NoviceGuide.SetHandMove(Vector3.zero, new Vector3(96f,360f));
        }
    }

    /// <summary>
    /// Takes a one-based slot. It unmarks the matching list icon, empties the slot view and the
    /// slot in the player data, then updates the count label and battle power.
    /// </summary>
    private void RemoveMercenary(int index)
    {
        index--;
        MercenarInfo[] infos = Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar();
        for (int i = 0; i < Mercenarys.Count; i++)
        {
            if (infos[index] != null)
            {
                if (Mercenarys[i].GetComponent<MercenaryIcon>().GetInfo().GetId() == infos[index].GetId())
                {
                    Mercenarys[i].GetComponent<MercenaryIcon>().SetIsUsed(false);
                }
            }
        }
        uiMercenarys[index].transform.Find("content").gameObject.SetActive(false);
        MercenaryCloseBtns[index].SetActive(false);
        Singleton<PlayerData>.Instance.selfData.SetCurrentMercenar(index, null);
        MercenaryStateLabel.SetText("现役佣兵 [FF7900]{0}[-]/3",
            Singleton<PlayerData>.Instance.selfData.GetUseMercenarCount());
        WorldMapView.SetBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
    }

    /// <summary>
    /// Called by a list icon with a one-based slot index. The mercenary is first cleared from any
    /// slot it already occupies, so it never sits in two slots. Next the list icon of the slot's
    /// previous occupant is unmarked. Finally the slot is filled and the roster is saved through
    /// BatNet.
    /// </summary>
    private void ChangeMercenary(MercenaryIcon obj, int index, MercenarInfo inf)
    {
        // Ends the drag step of the guide: the real first icon returns, the copy is destroyed, and
        // the highlight moves on to clicking the icon.
        if (isGuide)
        {
            Mercenarys[0].SetActive(true);
            Destroy(mercenary);
            NoviceGuide.ClearHightLight();
            NoviceGuide.SetHightLight(Mercenarys[0].transform, "点击佣兵头像可查看属性，\n可进行升级和进阶");
            Mercenarys[0].GetComponent<MercenaryIcon>().SetIsDarg(true);
        }
        MercenarInfo[] infos = Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar();
        for (int i = 0; i < infos.Length; i++)
        {
            if (infos[i] != null)
            {
                if (infos[i].GetId() == obj.GetInfo().GetId())
                {
                    uiMercenarys[i].transform.Find("content").gameObject.SetActive(false);
                    MercenaryCloseBtns[i].SetActive(false);
                    Singleton<PlayerData>.Instance.selfData.SetCurrentMercenar(i, null);
                }
            }
        }

        for (int i = 0; i < Mercenarys.Count; i++)
        {
            if (infos[index - 1] != null)
            {
                if (Mercenarys[i].GetComponent<MercenaryIcon>().GetInfo().GetId() == infos[index - 1].GetId())
                {
                    Mercenarys[i].GetComponent<MercenaryIcon>().SetIsUsed(false);
                }
            }
        }

        AudioTools.instance.GetAudioManager().PlaySE("SetMercenary");
        obj.SetIsUsed(true);
        index--;
        uiMercenarys[index].transform.Find("content").gameObject.SetActive(true);
        MercenaryCloseBtns[index].SetActive(true);
        uiMercenarys[index].GetComponent<MercenaryIcon>().Init(null, null, inf, false);
        Singleton<PlayerData>.Instance.selfData.SetCurrentMercenar(index, inf);
        MercenaryStateLabel.SetText("现役佣兵 [FF7900]{0}[-]/3",
            Singleton<PlayerData>.Instance.selfData.GetUseMercenarCount());
        Singleton<BatNet>.Instance.SaveMercanars();
        WorldMapView.SetBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
    }

    /// <summary>
    /// Callback of the detail view. It refreshes markers and unlocks, then sets oldIndex to -1 so
    /// ChangeMercenaryBtn rebuilds the same tab instead of skipping it, which picks up level and
    /// star changes.
    /// </summary>
    void back()
    {
        CheckPoints();
        SetUnlock();
        int index = oldIndex;
        oldIndex = -1;
        ChangeMercenaryBtn(index);
    }

    /// <summary>
    /// Ignores null. It clears the new flag that feeds CheckPoints' red marker, ends the guide if
    /// it is running, and opens the detail view with back as its return callback.
    /// </summary>
    void IconClick(MercenarInfo obj)
    {
        if (obj != null)
        {
            if (isGuide)
            {
                Mercenarys[0].GetComponent<MercenaryIcon>().SetIsDarg(false);
                EndNoviceGuide();
            }
            obj.ResetNewItem();
            var g = PrefabManager.instance.CreateObject("MercenaryDetail", this.transform.parent);
            g.GetComponent<UIMercenaryDetail>().Init(obj, back);
        }
    }

    #region 新手引导
    /// <summary>
    /// Turns on the guide flag only when PlayerData still needs the Mercenary step; the highlight
    /// itself is set when the tab is built.
    /// </summary>
    public void OpenNoviceGuide()
    {
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Mercenary))
        {
            isGuide = true;

        }
    }
    /// <summary>
    /// Clears the highlight, hides the guide overlay and closes the Mercenary step in PlayerData.
    /// </summary>
    public void EndNoviceGuide()
    {
        isGuide = false;
        NoviceGuide.ClearHightLight();
        NoviceGuide.NoviceGuideGameObject.SetActive(false);
        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.Mercenary);
    }
    #endregion
}
