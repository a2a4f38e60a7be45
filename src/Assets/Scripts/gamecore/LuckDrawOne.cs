/*
 * Shows the result of a single lucky draw paid in gold or diamonds and lets the player draw again
 * from the same panel. Init records the currency and the close callback, shows the per-draw price
 * and reveals the first item through ResetItem. Each OneBtn press checks the balance, deducts the
 * price, asks the player's LuckDraw for a new item and replays the chest opening through
 * ResetItem. SureBtn passes the currency flag back to the caller and destroys the panel.
 */
using Spine;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LuckDrawOne : ButtonInterface
{
    public TreasureEquipItem EquipItem;
    public UILabel MoneyLabel;
    public SkeletonAnimation GoldBox;
    public UISprite icon;
    private string targetName;
    private bool isGold;
    private Action<bool> back;

    public void Init(bool isGold, ItemInfo item, Action<bool> back)
    {
        this.isGold = isGold;
        this.back = back;
        // ResetItem plays the animation named by this prefix plus "2", so gold and diamond panels
        // play different chest animations.
        targetName = isGold ? "baiyin" : "huang";
        ResetItem(item);
        if (isGold)
        {
            icon.spriteName = "Gold";
            MoneyLabel.text = GameConfig.GOLD_ONEDRAW_PRICE + "";
        }
        else
        {
            icon.spriteName = "Diamond";
            // The diamond price goes through GameConfig.GetDaimond here and in procTouchUp, so the
            // shown price is the same one that is checked and deducted.
            MoneyLabel.text = GameConfig.GetDaimond(GameConfig.DAIMOND_ONEDRAW_PRICE) + "";
        }
        icon.MakePixelPerfect();
    }

    void BoxEnd(Spine.AnimationState spine, int trackIndex)
    {
        GoldBox.gameObject.SetActive(false);
    }

    void ResetItem(ItemInfo item)
    {
        AudioTools.instance.GetAudioManager().PlaySE("OpenChest", 0);
        // Clearing the tracks and reactivating the box lets the opening animation replay on every
        // redraw, after BoxEnd hid the box at the end of the previous one.
        GoldBox.state.ClearTracks();
        GoldBox.gameObject.SetActive(true);
        SkeletonAnimationController.SetEnd(GoldBox, BoxEnd, 0, targetName + "2", false);
        EquipItem.Init(item);
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "OneBtn":
                Debug.Log("再抽一次");
                if (isGold)
                {
                    if (Singleton<PlayerData>.Instance.GetGold() >= GameConfig.GOLD_ONEDRAW_PRICE)
                    {
                        Singleton<PlayerData>.Instance.UseGold(GameConfig.GOLD_ONEDRAW_PRICE);
                        ResetItem(Singleton<PlayerData>.Instance.GetLuckDraw().DrawOne(true));
                    }
                    else
                    {
                        TipTools.ShowTip("金币不足", 2);
                    }
                }
                else
                {
                    if (Singleton<PlayerData>.Instance.GetDaimond() >= GameConfig.GetDaimond(GameConfig.DAIMOND_ONEDRAW_PRICE))
                    {
                        Singleton<PlayerData>.Instance.UseDaimond(GameConfig.GetDaimond(GameConfig.DAIMOND_ONEDRAW_PRICE));
                        ResetItem(Singleton<PlayerData>.Instance.GetLuckDraw().DrawOne(false));
                    }
                    else
                    {
                        TipTools.ShowDailog("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy, null, true);
                    }
                }
                break;
            case "SureBtn":
                if (back != null)
                {
                    back(isGold);
                }
                Destroy(gameObject);
                break;
        }
    }

    private void SureBuyDaimond()
    {
        var rechargeobj = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform.parent);
        rechargeobj.GetComponent<UIRechargeStorePanel>().Init(null, true);
    }

    private void CancelBuy() { }
}
