/*
 * Tabbed panel of time-limited event rewards. Init reads the event windows from server data.
 * SetShowAward then shows a tab button for each available event and picks a default tab, and
 * OpenNoviceGuide may force tab 0. SetBtn styles the buttons and shows the matching page, and
 * SetRedPoint recomputes the red points and the shared open-service flag. This order matters
 * because index is only set by the first two steps and only applied by SetBtn. Tab presses rerun
 * SetBtn with the number parsed from the button name.
 */
using UnityEngine;

public class UIOpenServiceAward : ButtonInterface
{
    public UISprite[] Btns;
    public UISprite[] BtnIcons;
    public GameObject[] AwardPages;
    public GameObject[] RedPoints;
    public UIGrid BtnsGrid;
    public GameObject GuideObject;
    public GameObject BG;
    int index;

    System.Action backAction;

    PartyTime allowUpgrade;
    PartyTime allowLegend;
    int rank;
    PartyTime rechargeData;
    /// <summary>
    /// Level needed for upgrade rewards 0 to 4, matched by index in SetRedPoint.
    /// </summary>
    int[] Levels = new int[] { 20,30, 40,50, 60 };

    PartyTime totalUseData;
    int allUseDiamond;

    /// <summary>
    /// Never changed in this class, so the first tab button is always shown and always becomes the
    /// default tab.
    /// </summary>
    bool FristPayAward = true;
    bool isShow = false;
    public void Init(System.Action back, int rk, int count)
    {
        rank = rk;
        allowUpgrade = Singleton<PlayerData>.Instance.serverData.upgrade;
        allowLegend = Singleton<PlayerData>.Instance.serverData.legend;
        rechargeData = Singleton<PlayerData>.Instance.serverData.recharge;

        totalUseData = Singleton<PlayerData>.Instance.serverData.aggregateConsumption;
        allUseDiamond = count;

        backAction = back;
        SetShowAward();
        OpenNoviceGuide();
        SetBtn();
        SetRedPoint();
    }

    /// <summary>
    /// Resets the shared open-service red flag to false, then sets it true if any page has
    /// something to claim. It is passed to pages 1 to 3 as their callback, so it reruns after a
    /// claim.
    /// </summary>
    void SetRedPoint()
    {
        var sprite = AwardPages[1].GetComponent<OpenServiceAward1>().ReceiveBtn;
        GreyUIController.GetInstance().ChangeUISpriteToGray(sprite, true,GreyUIController.AtlasName.WorldMap);
        Singleton<PlayerData>.Instance.SetOpenServiceRed(false);
        RedPoints[0].SetActive(false);
        // Example: at level 35 with rewards 0 and 1 unclaimed, both meet their thresholds of 20
        // and 30. The claim button turns from gray to color and red point 0 shows.
        if (GetAwardOpen(allowUpgrade))
        {
            for (int i = 0; i < Singleton<PlayerData>.Instance.GetDynParty().GetUpgradeReward().Length; i++)
            {
                if (!Singleton<PlayerData>.Instance.GetDynParty().GetUpgradeReward()[i])
                {
                    // Reward 5 is skipped because Levels has no entry for it.
                    if (i == 5)
                    {
                        continue;
                    }
                    if (Singleton<PlayerData>.Instance.selfData.GetLv() >= Levels[i])
                    {
                        GreyUIController.GetInstance().ChangeUISpriteToGray(sprite, false, GreyUIController.AtlasName.WorldMap);
                        RedPoints[0].SetActive(true);
                        if (!Singleton<PlayerData>.Instance.GetOpenServiceRed())
                        {
                            Singleton<PlayerData>.Instance.SetOpenServiceRed(true);
                        }
                    }
                }
            }

        }
        sprite = AwardPages[2].GetComponent<OpenServiceAward2>().ReceiveBtn;
        GreyUIController.GetInstance().ChangeUISpriteToGray(sprite, true,GreyUIController.AtlasName.WorldMap);
        RedPoints[1].SetActive(false);
        if (GetAwardOpen(allowLegend))
        {
            // Page 2 is claimable only when its reward is not yet taken and mercenaries 1009, 1012
            // and 1016 are all open.
            if (!Singleton<PlayerData>.Instance.GetDynParty().IsGetPurpleReward() 
                && Singleton<PlayerData>.Instance.GetMercenaryById(1009).IsOpen()
                && Singleton<PlayerData>.Instance.GetMercenaryById(1012).IsOpen()
                && Singleton<PlayerData>.Instance.GetMercenaryById(1016).IsOpen())
            {
                GreyUIController.GetInstance().ChangeUISpriteToGray(sprite, false, GreyUIController.AtlasName.WorldMap);
                RedPoints[1].SetActive(true);
                if (!Singleton<PlayerData>.Instance.GetOpenServiceRed())
                {
                    Singleton<PlayerData>.Instance.SetOpenServiceRed(true);
                }
            }
        }
        RedPoints[2].SetActive(Singleton<PlayerData>.Instance.GetFrlist());
        // The flag is only raised here, never cleared, so an earlier true from pages 1 or 2 is
        // kept.
        if (!Singleton<PlayerData>.Instance.GetOpenServiceRed())
        {
            Singleton<PlayerData>.Instance.SetOpenServiceRed(Singleton<PlayerData>.Instance.GetFrlist());
        }
        // Red point 3 is always hidden.
        RedPoints[3].SetActive(false);
    }

    void SetBtn()
    {
        // Page 7 is shown without the shared background.
        BG.SetActive(index != 7);
        for (int i = 0; i < Btns.Length; i++)
        {
            Btns[i].spriteName = (i == index) ? "EquipBtn" : "BtnBG2";
            BtnIcons[i].spriteName = (i == index) ? "Point3" : "ExerciseLVBG";
            // Only the selected page is active, so when index is -1 no page shows.
            AwardPages[i].SetActive(i == index);
        }
        BtnsGrid.Reposition();
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "BackBtn":
                if (backAction != null)
                {
                    backAction();
                }
                break;
            case "AwardBtn1":
            case "AwardBtn2":
            case "AwardBtn3":
            case "AwardBtn4":
            case "AwardBtn5":
            case "AwardBtn6":
            case "AwardBtn0":
            case "AwardBtn7":
                ProcSetBtn(n.name);
                break;
            case "GuideObject":
                GuideObject.SetActive(false);
                EndNoviceGuide();
                break;
            default:
                break;
        }
    }

    void SetShowAward()
    {
        Btns[1].gameObject.SetActive(GetAwardOpen(allowUpgrade));
        AwardPages[1].GetComponent<OpenServiceAward1>().Init(allowUpgrade, SetRedPoint);
        Btns[2].gameObject.SetActive(GetAwardOpen(allowLegend));
        AwardPages[2].GetComponent<OpenServiceAward2>().Init(allowLegend, SetRedPoint);
        Btns[3].gameObject.SetActive(GetAwardOpen(rechargeData));
        AwardPages[3].GetComponent<OpenServiceAward2>().Init(rechargeData, SetRedPoint);
        // The double-experience tab needs both remaining time and a multiplier above 1.
        var temp = Singleton<PlayerData>.Instance.GetDynParty().GetDoubleExpTime() > 0 && Singleton<PlayerData>.Instance.GetMultExp() > 1;
        Btns[4].gameObject.SetActive(temp);
        temp = Singleton<PlayerData>.Instance.GetDynParty().GetMerTryTime() > 0;
        Btns[5].gameObject.SetActive(temp);
        // Tabs 3 and 6 share the same recharge window.
        Btns[6].gameObject.SetActive(GetAwardOpen(rechargeData));
        AwardPages[6].GetComponent<OpenServiceAward6>().Init(rechargeData);
        Btns[7].gameObject.SetActive(GetAwardOpen(totalUseData));
        AwardPages[7].GetComponent<OpenServiceAward8>().Init(totalUseData, allUseDiamond);
        Btns[0].gameObject.SetActive(FristPayAward);
        // The default is the first available tab in the order 0, 1, 2, 3, 4, 5, 7. Tab 6 is never
        // chosen by default, and index stays -1 if none apply.
        index = -1;
        if (Btns[0].gameObject.activeSelf)
        {
            index = 0;
        }
        else if (GetAwardOpen(allowUpgrade))
        {
            index = 1;
        }else if (GetAwardOpen(allowLegend))
        {
            index = 2;
        }else if (GetAwardOpen(rechargeData))
        {
            index = 3;
        }
        else if (Singleton<PlayerData>.Instance.GetDynParty().GetDoubleExpTime() > 0)
        {
            index = 4;
        }else if (Singleton<PlayerData>.Instance.GetDynParty().GetMerTryTime() > 0)
        {
            index = 5;
        }
        else if (GetAwardOpen(totalUseData))
        {
            index = 7;
        }
    }

    void ProcSetBtn(string name)
    {
        // Button names carry the tab number after the 8-character prefix "AwardBtn", so
        // "AwardBtn7" parses to 7.
        index = int.Parse(name.Substring(8, name.Length - 8));
        SetBtn();
    }

    bool GetAwardOpen(PartyTime time)
    {
        // A window is open when the current time lies between start and end, both inclusive. A
        // null window counts as closed.
        if (time == null || GameTimer.getTime() > time.endingTime || GameTimer.getTime() < time.startTime)
        {
            return false;
        }

        return true;
    }

    public void OpenNoviceGuide()
    {
        // Runs after SetShowAward, so forcing index 0 here overrides the default tab before SetBtn
        // applies it. The guide is closed immediately, and again in EndNoviceGuide.
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.RechargeStore) && Singleton<GameManager>.Instance.LvlID == 4)
        {
            index = 0;
            GuideObject.SetActive(true);
            NoviceGuide.SetHightLight(GuideObject.transform, "强敌频至，精彩丰呈，绝世BOSS级佣兵武田信玄请求参战，\n在那樱花璀璨的时节，誓死保护主公的安全!\n首充任意金额即可获得！", 5, true);
            Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.RechargeStore);
        }
    }

    public void EndNoviceGuide()
    {
        NoviceGuide.ClearHightLight();
        NoviceGuide.NoviceGuideGameObject.SetActive(false);
        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.RechargeStore);
    }
}
