/*
 * Drives one chest slot. Init stores the chest data, the Transform that popups are created under
 * and a diamond-refresh callback. Refresh then picks the icon, the background and which of the
 * NotOpen, Opening and Open views to show, from the chest's type and state. Taps are routed by
 * state: state 5 starts unlocking, state 3 offers an immediate paid open, and state 2 opens the
 * chest. Opening spawns a TreasureOpen panel whose completion callback removes the chest and
 * empties the slot. While the OpenBox novice guide applies, the immediate open skips the diamond
 * charge.
 */
using UnityEngine;
using DG.Tweening;
using System;
using Spine.Unity;

public class TreasureItem : ButtonInterface {

    public UISprite TreasureIcon;
    public UISprite TreasureBG;

    public TweenPosition TreasureTP;

    public GameObject NoTreasure;

    public GameObject Treasure;
    public GameObject NotOpen;
    public GameObject Opening;
    public GameObject Open;

    public UILabel NeedTimeLabel;

    public UILabel TimeLabel;

    public UILabel DiamondLabel;

    public UILabel NameLabel;

    /// <summary>
    /// Null means an empty slot: Refresh then shows NoTreasure, and procTouchUp ignores taps.
    /// </summary>
    private TreasureInfo info;

    /// <summary>
    /// The tip panel and the TreasureOpen panel are created under this Transform, which Init
    /// supplies.
    /// </summary>
    private Transform parent;

    /// <summary>
    /// Optional callback, run only after OpenNow has charged diamonds.
    /// </summary>
    private Action RefreshDiamond;

    /// <summary>
    /// Created on the first tap in state 3, then reused by hiding it and calling Init again.
    /// </summary>
    private UITreasureTipPanel treasureTip;

    /// <summary>
    /// Set while a TreasureOpen panel is showing, so repeated taps or OpenNow calls do not spawn a
    /// second one. ShowBoxItemBack clears it.
    /// </summary>
    private bool isShowBoxItem = false;

    private string[] treasureName = { "", "SilverBox", "GoldBox", "PurpleBox" };

    private string[] boxNames = { "", "白银宝箱", "黄金宝箱", "神奇宝箱" };

    /// <summary>
    /// True while the OpenBox guide applies to this slot. It makes OpenNow free and makes
    /// ShowBoxItemBack call WorldMapView.SetNextPanel.
    /// </summary>
    private bool isGuide = false;

    /// <summary>
    /// Must run before any tap, since procTouchUp and OpenNow read info and parent.
    /// </summary>
    public void Init(TreasureInfo inf, Transform tf, Action refreshDiamond) {

        parent = tf;
        info = inf;
        RefreshDiamond = refreshDiamond;
        Refresh();

    }

    public override void procTouchUp(GameObject n) {

        if (info != null) {

            switch (info.GetState()) {

                case 5:
                    Debug.Log("proctourcup......................");
                    // If PlayerData reports a chest already unlocking, this one does not start.
                    // The dialog instead offers OpenNow at the TimeToDiamond price, or Cancel.
                    if (Singleton<PlayerData>.Instance.HasUpgradeChestBox()) {//正在解锁宝箱
                        TipTools.ShowDailog(string.Format((Singleton<TextTool>.Instance.LanguageForNGUI("另一个解锁正在进行! 花费{0}钻石立即打开宝箱")), info.TimeToDiamond()), true, OpenNow, Cancel, null, true);
                    } else {
                        // Any earlier highlight is cleared before OpenBoxNoviceGuide may set a new
                        // one on this slot and set isGuide. StartOpen then advances the chest, and
                        // Refresh redraws it.
                        NoviceGuide.ClearHightLight();
                        OpenBoxNoviceGuide();
                        info.StartOpen();
                        Refresh();
                    }
                    break;
                case 2:
                    ShowBoxItem();
                    break;
                case 3:

                    // isGuide may already be true from the state-5 tap; otherwise PlayerData is
                    // asked again.
                    if(isGuide == false) {
                        isGuide = Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.OpenBox);
                    }

                    if(isGuide) {
                        NoviceGuide.ClearHightLight();
                        // In guide mode the dialog offers the free unlock, and OpenNow takes its
                        // guide branch without charging diamonds.
                        TipTools.ShowDailog(Singleton<TextTool>.Instance.LanguageForNGUI("消耗钻石可立刻解锁，本次解锁免费。"), 
                                            true, null, null, OpenNow, true);
                    }else{
                        // The tip panel is created lazily once; Init re-binds it to the current
                        // chest on every tap.
                        if(treasureTip == null) {
                            treasureTip = PrefabManager.instance.CreateObject("TreasureTipPanel", parent).GetComponent<UITreasureTipPanel>();                            
                        }
                        treasureTip.gameObject.SetActive(true);
                        treasureTip.Init(info,OpenNow,Cancel);
                    }
                    
                    break;

            }
        }

    }

    private void ShowBoxItem() {

        // Re-entry guard: a second call while the open panel is up does nothing.
        if (isShowBoxItem) {

            return;

        }

        isShowBoxItem = true;
        AudioTools.instance.GetAudioManager().PlaySE("OpenChest", 0);
        GameObject node = PrefabManager.instance.CreateObject("TreasureOpen", parent);
        node.GetComponent<TreasureOpen>().Init(info, ShowBoxItemBack);

    }

    private void ShowBoxItemBack() {

        // Called by TreasureOpen after every drawn reward has been shown. The chest is removed
        // from PlayerData and the slot is redrawn empty before the guard is released.
        Singleton<PlayerData>.Instance.RemoveChestBox(info);
        info = null;
        Refresh();
        isShowBoxItem = false;
        // The guide ends here once the free chest has been fully opened.
        if(isGuide) {
            isGuide = false;
            WorldMapView.SetNextPanel(Transition.None);
        }

    }

    private void OpenNow() {

        // Guide path: closes the guide and opens the chest without touching diamonds.
        if (isGuide) {
            EndNoviceGuide();
            ShowBoxItem();
        }else{
            // UseDaimond reports whether the price could be paid. Only then is the tip hidden, the
            // chest opened and the caller's diamond display refreshed.
            if (Singleton<PlayerData>.Instance.UseDaimond(info.TimeToDiamond())) {

                if (treasureTip != null) {
                    treasureTip.gameObject.SetActive(false);
                }
                ShowBoxItem();

                if (RefreshDiamond != null) {
                    RefreshDiamond();
                }

            } else {//钻石不足 需充值
                TipTools.ShowDailog("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy, null, true);

            }
        }
        
    }

    private void SureBuyDaimond() {
        // The recharge store is attached two levels above this item, not under parent.
        GameObject go = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform.parent.parent);
        go.GetComponent<UIRechargeStorePanel>().Init(null, true);
    }

    private void CancelBuy() {

    }

    private void Cancel() {

        // Declining still ends the guide, so the highlight and guide object go away and the
        // OpenBox guide is closed.
        if (isGuide) {
            EndNoviceGuide();
        }
        if (treasureTip != null) {
            treasureTip.gameObject.SetActive(false);
        }

    }

    public void Refresh() {


        // Empty slot: plain background, no tween, no icon, and only the NoTreasure view visible.
        if (info == null) {

            TreasureBG.spriteName = "TreasureBG1";
            TreasureBG.MakePixelPerfect();
            TreasureTP.enabled = false;
            TreasureIcon.spriteName = "";
            NotOpen.SetActive(false);
            Opening.SetActive(false);
            Open.SetActive(false);
            NoTreasure.SetActive(true);

        } else {

            NoTreasure.SetActive(false);

            switch (info.GetType()) {

                case 1:
                    TreasureIcon.spriteName = "SilverBox";
                    break;

                case 2:
                    TreasureIcon.spriteName = "GoldBox";
                    break;

                case 3:
                    TreasureIcon.spriteName = "PurpleBox";
                    break;
            }

            // boxNames is indexed directly by type and covers 0 to 3. The name is set before the
            // type-0 check below.
            NameLabel.SetText(boxNames[info.GetType()]);
            TreasureTP.enabled = false;
            TreasureBG.spriteName = "TreasureBG1";
            TreasureBG.MakePixelPerfect();

            // A type-0 chest is logged, and the three state views are left as they were.
            if (info.GetType() == 0) {
                Debug.LogError("chest box type is error  the type = 0");
                return;
            }

            // Only states 5, 3 and 2 have views; any other state leaves the three views unchanged.
            switch (info.GetState()) {

                case 5:
                    NotOpen.SetActive(true);
                    Opening.SetActive(false);
                    Open.SetActive(false);
                    NeedTimeLabel.SetText("{0}小时", info.GetOpenNeedHours());
                    break;
                case 3:
                    NotOpen.SetActive(false);
                    Opening.SetActive(true);
                    Open.SetActive(false);
                    // Price and remaining time are snapshots; they change only when Refresh runs
                    // again.
                    DiamondLabel.text = info.TimeToDiamond() + "";
                    TimeLabel.text = Utils.GetTimeString(info.GetRemainigTimes());
                    break;
                case 2:
                    NotOpen.SetActive(false);
                    Opening.SetActive(false);
                    Open.SetActive(true);
                    // The Open state enables the position tween and switches to the second
                    // background.
                    TreasureTP.enabled = true;
                    TreasureBG.spriteName = "TreasureBG2";
                    TreasureBG.MakePixelPerfect();
                    break;
            }

        }

    }

    public TreasureInfo GetInfo() {

        return info;

    }

    public void PlayJump() {
        if(TreasureIcon == null) {
            return;
        }
        // DOTween punch: squashes X by 0.2 and stretches Y by 0.25 over 1 second with 4
        // vibrations, then settles back to the starting scale.
        TreasureIcon.transform.DOPunchScale(new Vector3(-0.2f, 0.25f, 0), 1, 4);
    }

    #region NoviceGuide
    /// <summary>
    /// Sets isGuide and highlights this slot only while PlayerData says the OpenBox guide is
    /// needed.
    /// </summary>
    public void OpenBoxNoviceGuide() {

        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.OpenBox)) {

            isGuide = true;
            NoviceGuide.SetHightLight(transform, "消耗钻石可立刻解锁，本次解锁免费。",-1,true);

        }

    }

    /// <summary>
    /// Clears the highlight, hides the guide object and marks the OpenBox guide closed in
    /// PlayerData. isGuide itself is reset by ShowBoxItemBack, not here.
    /// </summary>
    public void EndNoviceGuide() {

        NoviceGuide.ClearHightLight();
        NoviceGuide.NoviceGuideGameObject.SetActive(false);
        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.OpenBox);

    }
    #endregion

}
