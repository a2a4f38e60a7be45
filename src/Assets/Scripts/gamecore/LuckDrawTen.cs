/*
 * Shows the result of a ten-item lucky draw and reveals the items one by one in a grid. Init sets
 * the currency icon and the ten-draw price, then ResetItems plays the chest animation, clears the
 * previous items and starts ShowItem. ShowItem adds one item per call and schedules itself again
 * until the list is used up. TenBtn deducts the price and restarts the sequence with a freshly
 * drawn list, and SureBtn destroys the panel. LuckDrawTenItem is a small display component that
 * fills a name label and a rarity-based background.
 */
using Spine;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LuckDrawTen : ButtonInterface
{
    public Transform ItemList;
    public SkeletonAnimation GoldBox;
    public UILabel MoneyLabel;
    public UISprite icon;
    private bool isGold;
    private string targetName;
    int showItemIndex = 0;
    List<ItemInfo> showItemList;

    public void Init(bool isGold, List<ItemInfo> its)
    {
        this.isGold = isGold;
        targetName = isGold ? "baiyin" : "huang";
        if (isGold)
        {
            icon.spriteName = "Gold";
            MoneyLabel.text = GameConfig.GOLD_TENDRAW_PRICE + "";
        }
        else
        {
            icon.spriteName = "Diamond";
            MoneyLabel.text = GameConfig.GetDaimond(GameConfig.DAIMOND_TENDRAW_PRICE) + "";
        }
        icon.MakePixelPerfect();
        ResetItems(its);
    }

    void BoxEnd(Spine.AnimationState spine, int trackIndex)
    {
        GoldBox.gameObject.SetActive(false);
    }

    void ResetItems(List<ItemInfo> its)
    {
        AudioTools.instance.GetAudioManager().PlaySE("OpenChest", 0);
        GoldBox.state.ClearTracks();
        GoldBox.gameObject.SetActive(true);
        SkeletonAnimationController.SetEnd(GoldBox, BoxEnd, 0, targetName + "2", false);
        // Destroy takes effect at the end of the frame, so each child is detached first; otherwise
        // childCount would not drop and this loop would never end.
        while (ItemList.transform.childCount > 0)
        {
            Transform child = ItemList.GetChild(0);
            child.parent = null;
            Destroy(child.gameObject);
        }
        showItemIndex = 0;
        showItemList = its;
        ShowItem();
    }

    /// <summary>
    /// Adds the item at showItemIndex to the grid with a scale-in tween from 1.2 to 1, advances the
    /// index and reschedules itself 0.25 seconds later; with ten items the last appears about 2.25
    /// seconds after the first. Once the index reaches the count, it only repositions the grid.
    /// </summary>
    void ShowItem()
    {
        if (showItemIndex < showItemList.Count)
        {
            TweenScale scale;
            GameObject item = PrefabManager.instance.CreateObject("TreasureEquipItem", ItemList);
            item.SetActive(true);
            scale = item.GetComponent<TweenScale>();
            scale.from = new Vector3(1.2f, 1.2f);
            scale.to = Vector3.one;
            scale.ResetToBeginning();
            scale.PlayForward();
            // The prefab's position tween is turned off so that only the grid decides where the
            // item sits.
            item.GetComponent<TweenPosition>().enabled = false;
            item.GetComponent<TreasureEquipItem>().Init(showItemList[showItemIndex]);
            item.GetComponent<Transform>().localScale = Vector3.one;
            ItemList.GetComponent<UIGrid>().Reposition();
            showItemIndex++;
            scale = null;
            Invoke("ShowItem", 0.25f);
        }
        else
        {
            ItemList.GetComponent<UIGrid>().Reposition();
        }
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "TenBtn":
                if (isGold)
                {
                    if (Singleton<PlayerData>.Instance.GetGold() >= GameConfig.GOLD_TENDRAW_PRICE)
                    {
                        Singleton<PlayerData>.Instance.UseGold(GameConfig.GOLD_TENDRAW_PRICE);
                        ResetItems(Singleton<PlayerData>.Instance.GetLuckDraw().GoldDrawTen());
                    }
                    else
                    {
                        TipTools.ShowTip("金币不足", 2);
                    }
                }
                else
                {
                    // As in the single draw, the diamond price goes through GameConfig.GetDaimond
                    // for both the check and the deduction.
                    if (Singleton<PlayerData>.Instance.GetDaimond() >= GameConfig.GetDaimond(GameConfig.DAIMOND_TENDRAW_PRICE))
                    {
                        Singleton<PlayerData>.Instance.UseDaimond(GameConfig.GetDaimond(GameConfig.DAIMOND_TENDRAW_PRICE));
                        ResetItems(Singleton<PlayerData>.Instance.GetLuckDraw().DaimondDrawTen());
                    }
                    else
                    {
                        TipTools.ShowDailog("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy, null, true);
                    }
                }
                break;
            case "SureBtn":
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

public class LuckDrawTenItem : MonoBehaviour
{
    public UILabel NameLabel;
    public UISprite Icon;
    public UISprite IconBG;

    public void Init(ItemInfo item)
    {
        NameLabel.SetText(item.GetName());
        Icon.spriteName = "SkillBG";
        // The background sprite name is "ItemBG" followed by the rarity, for example "ItemBG3" for
        // rarity 3, while the icon always uses the same sprite.
        IconBG.spriteName = "ItemBG" + item.GetRare();
    }
}
