/*
 * Shows one mercenary's details and handles its single-level upgrade, one-key upgrade and star
 * advancement. Init stores the mercenary and a back callback, fills the skill icons and type
 * image, then calls Refresh, which redraws the labels and button states from the mercenary and the
 * player's currencies. procTouchUp dispatches on the clicked object's name. The upgrade and
 * advance buttons open confirmation panels, and the panels' OK buttons spend resources and call
 * Refresh again. The isOneKey flag, set when the upgrade panel opens, decides which upgrade path
 * UpgradeOKBtn takes. While the guide runs, each step moves the highlight on to the next button.
 */
using UnityEngine;
using System;

public class UIMercenaryDetail : ButtonInterface
{
    public UILabel MercenaryTypeLabel;//兵种        

    public GameObject[] TypeImages;

    public UILabel GoldLabel;//升级所需金币

    public UILabel AdvancedLabel;//进阶所需
    public UISprite AdvancedSprite;//进阶所需

    public UILabel MercenaryNoteLabel;//佣兵笔记

    public UILabel DiamondLabel;//所需钻石

    public UISprite[] SkillIcons;//技能icon
    public UILabel[] SkillLabels;//技能标题

    public UpgradeMercenary Upgrade;//升级界面
    public UpgradeMercenary Advanced;//进阶界面

    public GameObject MercenarySkillIntroduction;//技能介绍

    public RolePropertyUI proUI;

    public MercenaryIcon iconUI;

    public GameObject MercenaryNote;

    public GameObject OneKeyUpgradeBtn;

    public Transform UpgradeBtn, AdvancedBtn, BackBtn;

    public GameObject AddBtn;

    public UILabel AllGoldLabel, AllDiamondLabel;

    public UIGrid SkillGrid;

    private Action backAction;
    private MercenarInfo info;

    /// <summary>
    /// Decides what UpgradeOKBtn does. It is false after UpgradeBtn opens the panel for one level,
    /// and true after SureUpgrade or ShowUpgrade open it for a one-key target.
    /// </summary>
    private bool isOneKey = false;

    private Action back;

    /// <summary>
    /// True while the detail-screen novice guide runs. The button cases then move the highlight
    /// from upgrade to advance to back, and BackBtn ends the guide.
    /// </summary>
    private bool isGuide = false;

    /// <summary>
    /// The skill loop expects SkillIcons to hold at least as many entries as the mercenary has
    /// skills. Icons past the skill count keep their prefab state. After Refresh and the guide
    /// check, it scans the current mercenary slots, skipping empty ones, and marks the icon used
    /// when a slot holds a mercenary with the same id.
    /// </summary>
    public void Init(MercenarInfo inf, Action bk)
    {
        back = bk;
        this.info = inf;
        for (int i = 0; i < inf.GetSkills().Count; i++)
        {
            SkillIcons[i].transform.Find("Label").GetComponent<UILabel>().SetText(inf.GetSkills()[i].GetName());
            // A skill whose number string contains "Skill" gets the skill icon; any other skill
            // gets the attack icon.
            this.SkillIcons[i].spriteName = inf.GetSkills()[i].GetNumb().IndexOf("Skill")!=-1?"MercenarySkillIcon": "MercenaryAtkIcon";
            this.SkillIcons[i].gameObject.SetActive(true);
        }
        SkillGrid.Reposition();
        MercenaryNoteLabel.text = inf.GetDes();
        ChangeType(inf.GetMerAI());
        Refresh();
        OpenNoviceGuide();

        MercenarInfo[] mArr = Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar();
        bool use = false;
        for (int i = 0; i < mArr.Length; i++)
        {
            if (mArr[i] == null)
            {
                continue;
            }
            if (mArr[i].GetId() == inf.GetId())
            {
                use = true;
                break;
            }
        }
        iconUI.SetIsUsed(use);
    }

    /// <summary>
    /// Redraws the view from info and the player's data. It runs after each successful single
    /// upgrade, one-key upgrade and advancement, so labels, greying and button visibility follow
    /// the new level and stars.
    /// </summary>
    void Refresh()
    {
        DiamondLabel.text = info.GetOneKeyLevupNeedGold(-1).ToString();
        this.iconUI.Init(null, null, info, false);
        this.proUI.Init(info.GetProperty());
        this.GoldLabel.text = info.GetLevupNeedGold() + "";
        // At five stars or more, the chip shortcut is hidden and the advance button is greyed with
        // its collider turned off.
        if (info.GetStarLv() >= 5)
        {
            this.AddBtn.SetActive(false);
            AdvancedLabel.SetText("已经进阶到满星");
            this.AdvancedBtn.GetComponent<BoxCollider>().enabled = false;
            GreyUIController.GetInstance().ChangeObjectsToGray(this.AdvancedBtn.gameObject, true);
        }
        else
        {
            // The chip count is shown in red while it is below what the next star needs, e.g. 3/10
            // is red and 10/10 uses the normal colour.
            string color = info.GetChips() >= info.GetlevupNeedChip() ? "[DEDA78]" : "[FF0000]";
            this.AdvancedLabel.text = color + info.GetChips() + "[-]/" + info.GetlevupNeedChip();
        }
        // The fill bar is the chip ratio, e.g. 3 of 10 chips gives 0.3.
        AdvancedSprite.fillAmount = (float)info.GetChips() / (float)info.GetlevupNeedChip();

        AllGoldLabel.text = Singleton<PlayerData>.Instance.GetGold() + "";
        AllDiamondLabel.text = Singleton<PlayerData>.Instance.GetDaimond() + "";
        WorldMapView.SetBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());

        // A mercenary may not outlevel the player. Once its level reaches the player's, both
        // upgrade buttons are greyed and their colliders disabled. At max level the two buttons
        // are hidden.
        bool overLv = info.GetLv(false) >= Singleton<PlayerData>.Instance.selfData.GetLv();

        GreyUIController.GetInstance().ChangeUISpriteToGray(UpgradeBtn.GetComponent<UISprite>(), overLv);
        this.UpgradeBtn.GetComponent<BoxCollider>().enabled = !overLv;

        GreyUIController.GetInstance().ChangeUISpriteToGray(OneKeyUpgradeBtn.GetComponent<UISprite>(), overLv);
        this.OneKeyUpgradeBtn.GetComponent<BoxCollider>().enabled = !overLv;

        UpgradeBtn.gameObject.SetActive(info.GetLv(false) < info.GetMaxLv());
        OneKeyUpgradeBtn.SetActive(info.GetLv(false) < info.GetMaxLv());
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "BackBtn":
                // Destroy only takes effect at the end of the frame, so the guide cleanup and the
                // back callback below still run. The callback lets the opening panel rebuild its
                // list.
                Destroy(gameObject);
                if (isGuide)
                {
                    EndNoviceGuide();
                }
                back();
                break;
            // Type tabs are accepted but do nothing here.
            case "Type1":
            case "Type2":
            case "Type3":
                break;
            case "UpgradeBtn":
                if (isGuide)
                {
                    NoviceGuide.ClearHightLight();
                }
                Upgrade.gameObject.SetActive(true);
                // Opens the upgrade panel for the next level only. Clearing isOneKey makes
                // UpgradeOKBtn take the single-level path.
                Upgrade.Init(info, info.GetLv(false) + 1);
                isOneKey = false;
                break;
            case "OneKeyUpgradeBtn":
                // One-key upgrade requires VIP 3 and a mercenary below the player's level before
                // any cost is worked out.
                if (Singleton<PlayerData>.Instance.GetVip() < 3)
                {
                    TipTools.ShowTip("vip3开启！", 2);
                }
                else if (info.GetLv(false) >= Singleton<PlayerData>.Instance.selfData.GetLv())
                {
                    TipTools.ShowTip("佣兵等级不能超过人物等级！", 2);
                }
                else
                {
                    int gold = Singleton<PlayerData>.Instance.GetGold();
                    int daimond = Singleton<PlayerData>.Instance.GetDaimond();
                    int needGold = info.GetOneKeyLevupNeedGold(info.GetAllGoldLv());
                    // Diamonds cover the gold shortfall: ceil((needGold - gold) / 2000 *
                    // DAIMOND_SCALE). With needGold 9000 and gold 6000, that is 1.5 *
                    // DAIMOND_SCALE rounded up. Surplus gold gives a negative value, which is
                    // clamped to 0 below.
                    int needDaimond = Mathf.CeilToInt(1.0f * (needGold - gold) / 2000 * GameConfig.DAIMOND_SCALE);
                    if (needDaimond < 0)
                    {
                        needDaimond = 0;
                    }
                    string s = "";
                    // State -1 offers a diamond purchase. State 1 opens the panel at the player's
                    // level at once. States 2 and 3 ask first and open the panel through
                    // SureUpgrade. GetOneKeyUpgradeState never returns 0.
                    switch (GetOneKeyUpgradeState())
                    {
                        case -1:
                            TipTools.ShowDailog("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy, null, true);
                            break;
                        case 1:
                            ShowUpgrade(Singleton<PlayerData>.Instance.selfData.GetLv());
                            break;
                        case 2:
                            s = "需要消耗{0}金币，\n";
                            // When gold is 0, the current-gold clause is dropped; gold is still
                            // passed as {1} and goes unused.
                            s += gold == 0 ? "" : "当前金币{1}，";
                            s += "消耗{2}钻石？";
                            TipTools.ShowDailog(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI(s), needGold, gold, needDaimond), true, SureUpgrade, CancelUpgrade, null, true);
                            break;
                        case 3:
                            s = "需要";
                            // Each currency clause appears only when that currency is non-zero,
                            // because state 3 spends all of both. The target shown is
                            // GetAllGoldLv.
                            s += gold == 0 ? "" : "消耗{0}金币，";
                            s += daimond == 0 ? "" : "消耗{1}钻石，";
                            s += "提升到{2}级？";
                            TipTools.ShowDailog(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI(s), gold, daimond, info.GetAllGoldLv()), true, SureUpgrade, CancelUpgrade, null, true);
                            break;
                    }
                }
                break;
            case "UpgradeOKBtn":
                if (isGuide)
                {
                    NoviceGuide.ClearHightLight();
                    NoviceGuide.SetHightLight(AdvancedBtn, "点击进阶，消耗该佣兵碎片提升佣兵阶级");
                }
                // The same OK button serves both paths; isOneKey records which way the panel was
                // opened.
                if (isOneKey)
                {
                    OneKeyUpgrade();
                }
                else
                {
                    // Single-level path: UseGold deducts only when it reports success. On success,
                    // task condition 8 advances by one, the level rises by one, the view refreshes
                    // and the panel closes.
                    if (info.GetLv(false) < Singleton<PlayerData>.Instance.selfData.GetLv())
                    {
                        if (Singleton<PlayerData>.Instance.UseGold(info.GetLevupNeedGold()))
                        {
                            AudioTools.instance.GetAudioManager().PlaySE("MercenaryUpgrade");
                            TipTools.ShowTip("升级成功", 2);
                            Singleton<PlayerData>.Instance.AddTaskCondition(8, 1);
                            info.AddLv();
                            Refresh();
                            this.Upgrade.gameObject.SetActive(false);
                        }
                        else
                        {
                            TipTools.ShowTip("金币不足", 2);
                        }
                    }
                    else if (info.GetLv(false) >= Singleton<PlayerData>.Instance.selfData.GetLv())
                    {
                        TipTools.ShowTip("佣兵等级不能超过人物等级！", 2);
                    }
                }
                break;
            case "AdvancedBtn":
                if (isGuide)
                {
                    NoviceGuide.ClearHightLight();
                }
                this.Advanced.gameObject.SetActive(true);
                // Opens the advance panel for the next star.
                this.Advanced.Init(info, info.GetStarLv() + 1);
                break;
            case "AdvancedOKBtn":
                if (isGuide)
                {
                    NoviceGuide.ClearHightLight();
                    NoviceGuide.SetHightLight(BackBtn, "返回上一级菜单");
                }
                // UseChip reports whether there were enough chips. On failure, only a tip is
                // shown.
                if (info.UseChip())
                {
                    AudioTools.instance.GetAudioManager().PlaySE("MercenaryUpgrade");
                    TipTools.ShowTip("进阶成功", 2);
                    Refresh();
                    this.Advanced.gameObject.SetActive(false);
                }
                else
                {
                    TipTools.ShowTip("碎片不足", 2);
                }
                break;
            // The skill buttons index the skill list directly, so MercenarySkill3 needs a
            // mercenary with at least three skills.
            case "MercenarySkill1":
                this.MercenarySkillIntroduction.SetActive(true);
                this.MercenarySkillIntroduction.GetComponent<UIMercanarySkill>().Show(info.GetSkills()[0]);
                break;
            case "MercenarySkill2":
                this.MercenarySkillIntroduction.SetActive(true);
                this.MercenarySkillIntroduction.GetComponent<UIMercanarySkill>().Show(info.GetSkills()[1]);
                break;
            case "MercenarySkill3":
                this.MercenarySkillIntroduction.SetActive(true);
                this.MercenarySkillIntroduction.GetComponent<UIMercanarySkill>().Show(info.GetSkills()[2]);
                break;
            case "MercenarySkillIntroductionBG":
                this.MercenarySkillIntroduction.SetActive(false);
                break;
            // Closing a panel during the guide puts the highlight back on the button that opened
            // it.
            case "UpgradeClose":
                if (isGuide)
                {
                    NoviceGuide.ClearHightLight();
                    NoviceGuide.SetHightLight(UpgradeBtn, "点击升级，消耗金币提升佣兵等级");
                }
                this.Upgrade.gameObject.SetActive(false);
                break;
            case "AdvancedClose":
                if (isGuide)
                {
                    NoviceGuide.ClearHightLight();
                    NoviceGuide.SetHightLight(AdvancedBtn, "点击进阶，消耗该佣兵碎片提升佣兵阶级");
                }
                this.Advanced.gameObject.SetActive(false);
                break;
            case "MercenaryNoteIcon":
                this.MercenaryNote.SetActive(true);
                break;
            case "MercenaryNoteBG":
                this.MercenaryNote.SetActive(false);
                break;
            case "DiamondAddBtn":
                // Opens the recharge store with SetGoldLabel as its callback. That callback
                // redraws only the two currency totals, not costs or button states.
                var obj = ResourceLoader.CreateCommonObj("RechargeStorePanel", this.transform.parent);
                UIRechargeStorePanel UI = obj.GetComponent<UIRechargeStorePanel>();
                UI.Init(SetGoldLabel, true);
                break;
            case "GoldAddBtn":
                PrefabManager.instance.CreateObject("DiamondToGold", this.transform.parent).GetComponent<UIDiamondToGold>().Init(SetGoldLabel);
                Debug.Log("购买金币");
                break;
            case "AddBtn":
                PrefabManager.instance.CreateObject("ClipPathway", this.transform.parent).GetComponent<ClipPathway>().Init(info, null);
                break;
        }
    }

    /// <summary>
    /// Confirm handler of the diamond-shortage dialog; it opens the recharge store the same way
    /// DiamondAddBtn does.
    /// </summary>
    void SureBuyDaimond()
    {
        var obj = ResourceLoader.CreateCommonObj("RechargeStorePanel", this.transform.parent);
        UIRechargeStorePanel UI = obj.GetComponent<UIRechargeStorePanel>();
        UI.Init(SetGoldLabel, true);
    }

    /// <summary>
    /// Cancel handler of the diamond dialog; it does nothing.
    /// </summary>
    void CancelBuy()
    {
    }

    void SetGoldLabel()
    {
        AllGoldLabel.text = Singleton<PlayerData>.Instance.GetGold() + "";
        AllDiamondLabel.text = Singleton<PlayerData>.Instance.GetDaimond() + "";
    }

    /// <summary>
    /// Confirm handler of the state 2 and 3 dialogs. It opens the upgrade panel at GetAllGoldLv and
    /// sets isOneKey, so the OK button runs OneKeyUpgrade.
    /// </summary>
    void SureUpgrade()
    {
        Upgrade.gameObject.SetActive(true);
        this.Upgrade.Init(info, info.GetAllGoldLv());
        isOneKey = true;
    }

    /// <summary>
    /// Cancel handler of the one-key dialogs; it does nothing.
    /// </summary>
    void CancelUpgrade()
    {
    }

    /// <summary>
    /// Opens the upgrade panel at the given level in one-key mode. State 1 passes the player's
    /// level.
    /// </summary>
    void ShowUpgrade(int lv)
    {
        this.Upgrade.gameObject.SetActive(true);
        this.Upgrade.Init(info, lv);
        isOneKey = true;
    }

    /// <summary>
    /// Runs when UpgradeOKBtn is pressed in one-key mode. It re-reads the state now rather than
    /// reusing the state from the dialog, then spends by state. State 1 spends needGold; state 2
    /// spends all gold plus the computed diamonds; state 3 spends all gold and all diamonds. The
    /// target level is read before spending and then applied.
    /// </summary>
    void OneKeyUpgrade()
    {
        int daimond = Singleton<PlayerData>.Instance.GetDaimond();
        int gold = Singleton<PlayerData>.Instance.GetGold();
        int needGold = info.GetOneKeyLevupNeedGold(info.GetAllGoldLv());
        int needDaimond = Mathf.CeilToInt(1.0f * (needGold - gold) / 2000 * GameConfig.DAIMOND_SCALE);
        if (needDaimond < 0)
        {
            needDaimond = 0;
        }
        int level = info.GetAllGoldLv();
        switch (GetOneKeyUpgradeState())
        {
            case 1:
                Singleton<PlayerData>.Instance.UseGold(needGold);
                Debug.Log("金币足够");
                break;
            case 2:
                if (gold > 0)
                {
                    Singleton<PlayerData>.Instance.UseGold(gold);
                }
                Singleton<PlayerData>.Instance.UseDaimond(needDaimond);
                Debug.Log("金币不足够，但能用钻石升到和人物一样级别Gold::" + gold + "Daimond::" + needDaimond);
                break;
            case 3:
                if (gold > 0)
                {
                    Singleton<PlayerData>.Instance.UseGold(gold);
                }
                if (Singleton<PlayerData>.Instance.GetDaimond() > 0)
                {
                    Singleton<PlayerData>.Instance.UseDaimond(daimond);
                }

                Debug.Log("金币和钻石不足够，但能升到" + info.GetAllGoldLv() + "级别Gold::" + gold + "Daimond::" + daimond);
                break;
        }
        AudioTools.instance.GetAudioManager().PlaySE("MercenaryUpgrade");
        // The level gain is counted before SetLv overwrites the level, e.g. going from 10 to 15
        // adds 5 to task condition 8.
        Singleton<PlayerData>.Instance.AddTaskCondition(8, level - info.GetLv(false));
        info.SetLv(level);
        Refresh();
        TipTools.ShowTip("一键升级成功", 2);
        this.Upgrade.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns -1 when the level is already at or above GetAllGoldLv. Otherwise it returns 1 when
    /// gold covers the cost, 2 when diamonds exceed the diamond price of the shortfall, and 3 in
    /// every other case. The cost here comes from GetOneKeyLevupNeedGold(-1), the same value
    /// Refresh puts in DiamondLabel.
    /// </summary>
    int GetOneKeyUpgradeState()
    {
        int state = 0;
        int gold = Singleton<PlayerData>.Instance.GetGold();
        int daimond = Singleton<PlayerData>.Instance.GetDaimond();
        int needGold = info.GetOneKeyLevupNeedGold(-1);
        int needDaimond = Mathf.CeilToInt(1.0f * (needGold - gold) / 2000 * GameConfig.DAIMOND_SCALE);
        Debug.Log("多少钻石:" + daimond + "    多少金币:" + gold);
        Debug.Log("需要多少钻石:" + needDaimond + "    需要多少金币:" + needGold);
        if (info.GetLv(false) >= info.GetAllGoldLv())
        {
            return -1;//greatherequal
        }
        else
        {
            if (gold >= needGold)
            {
                state = 1;//金币足够
            }
            else
            {
                // The comparison is strict: with needDaimond 5 and 5 diamonds the state is 3, not
                // 2.
                if (daimond > needDaimond)
                {
                    state = 2;//金币不足够，但能用钻石升到和人物一样级别
                }
                else
                {
                    state=3;//金币和钻石不足够，但能升到
                }
            }
            return state;
        }
    }

    /// <summary>
    /// Converts the one-based AI type to a zero-based image index, clamping values of 0 or below to
    /// the first image, and shows only that image. Type 2 shows TypeImages[1]; a type past the
    /// array end leaves every image hidden.
    /// </summary>
    void ChangeType(int index)
    {
        index--;
        if (index < 0)
        {
            index = 0;
        }
        for (int i = 0; i < TypeImages.Length; i++)
        {
            TypeImages[i].SetActive(i == index);
        }
    }
    #region 新手引导
    /// <summary>
    /// Starts the guide only when PlayerData still needs the MercenaryDetail step, beginning at the
    /// upgrade button.
    /// </summary>
    public void OpenNoviceGuide()
    {
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.MercenaryDetail))
        {
            isGuide = true;
            NoviceGuide.SetHightLight(UpgradeBtn, "点击升级，消耗金币提升佣兵等级");


        }
    }
    /// <summary>
    /// Clears the highlight, hides the guide overlay and closes the MercenaryDetail step in
    /// PlayerData.
    /// </summary>
    public void EndNoviceGuide()
    {
        isGuide = false;
        NoviceGuide.ClearHightLight();
        NoviceGuide.NoviceGuideGameObject.SetActive(false);
        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.MercenaryDetail);
    }
    #endregion
}
