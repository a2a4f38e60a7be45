/*
 * Runs the arena shop, where items cost arena currency (GetVSMoney) and the stock can be rerolled
 * for diamonds. Init rebuilds the ShopItem rows from the player's arena shop list, and a row tap
 * opens BuyPanel. BuyBtn then calls BuyItem, which buys the whole remaining stack of the
 * remembered buyItem, adds it to the bag and shows an EquipCompose popup until its callback.
 * Diamond top-ups open a UIRechargeStorePanel that calls SetDiamondLabel when closed.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRewardShop : ButtonInterface
{
    public GameObject RefreshPanel;
    public ShopBuyPanel BuyPanel;
    public Transform ShopItems;
    public UIGrid ShopItemsGrid;
    public UIScrollView ShopItemsScrollView;
    public UILabel RefreshLabel;
    public UILabel ArenaLabel;
    public UILabel DiamondLabel;

    /// <summary>
    /// Set on a ShopItem tap and read by BuyItem, so BuyBtn relies on a row having been tapped
    /// first.
    /// </summary>
    private ShopItem buyItem;
    private EquipCompose equipCompose;

    public void Init()
    {
        List<ItemInfo> l = Singleton<PlayerData>.Instance.GetArenaShopItemList();

        // Clears the old rows first, so calling Init again after a reroll does not duplicate them.
        ClearShopItems();

        for (int i = 0; i < l.Count; i++)
        {
            GameObject o = PrefabManager.instance.CreateObject("ShopItem", ShopItems);
            o.SetActive(true);
            o.name = "ShopItem";
            o.GetComponent<ShopItem>().Init(l[i], gameObject, true);
        }

        ShopItemsGrid.Reposition();
        // Scrolls back to the start of the list after each rebuild.
        ShopItemsScrollView.SetDragAmount(0, 0, false);
        ArenaLabel.text = Singleton<PlayerData>.Instance.GetVSMoney().ToString();
        DiamondLabel.text = Singleton<PlayerData>.Instance.GetDaimond().ToString();
    }

    private void ClearShopItems()
    {
        var items = ShopItems.GetComponentsInChildren<ShopItem>(true);
        for (int i = 0; i < items.Length; i++)
        {
            // Rows are reparented before the deferred Destroy so the grid does not lay them out
            // again.
            items[i].transform.parent = transform;
            Destroy(items[i].gameObject);
        }
    }

    private void SetDiamondLabel()
    {
        DiamondLabel.text = Singleton<PlayerData>.Instance.GetDaimond().ToString();
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "DiamondAddBtn":
                // Passing true makes the store destroy itself on back, after updating the diamond
                // label here.
                GameObject o = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform.parent);
                o.GetComponent<UIRechargeStorePanel>().Init(SetDiamondLabel, true);
                break;

            case "BackBtn":
                Destroy(gameObject);
                break;

            case "ShopItem":
                buyItem = n.GetComponent<ShopItem>();
                // A stack of zero or less is sold out and opens no buy panel.
                if (buyItem.GetInfo().GetNum() <= 0)
                {
                    TipTools.ShowTip("该道具已售罄", 2);
                }
                else
                {
                    BuyPanel.InitArena(buyItem.GetInfo());
                    BuyPanel.gameObject.SetActive(true);
                }

                break;

            case "NoBuyBtn":
                BuyPanel.gameObject.SetActive(false);
                break;

            case "BuyBtn":
                BuyItem();
                break;

            case "RefreshBtn":
                // The text is formatted with the current reroll price.
                RefreshPanel.transform.Find("Sprite/Label").GetComponent<UILabel>().SetText("刷新需要耗费{0}钻石",
                    Singleton<PlayerData>.Instance.GetArenaRefreshShopPrice());
                RefreshPanel.SetActive(true);
                break;

            case "SureBtn":

                // On success the list is rerolled for the role, the reroll count is raised and
                // saved, and Init rebuilds the rows. On failure a top-up dialog opens.
                if (Singleton<PlayerData>.Instance.UseDaimond(Singleton<PlayerData>.Instance.GetArenaRefreshShopPrice()))
                {
                    Singleton<PlayerData>.Instance.RefreshArenaShopItem(Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId());
                    Singleton<PlayerData>.Instance.AddArenaShopRefreshCount();
                    Singleton<BatNet>.Instance.SaveArenaShopItem();
                    SetDiamondLabel();
                    Init();
                    RefreshPanel.SetActive(false);
                }
                else
                {
                    TipTools.ShowDailog("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy);
                }

                break;

            case "ChannelBtn":
                RefreshPanel.SetActive(false);
                break;
        }
    }

    private void SureBuyDaimond()
    {
        GameObject o = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform.parent);
        o.GetComponent<UIRechargeStorePanel>().Init(SetDiamondLabel, true);
    }

    private void CancelBuy()
    {
    }

    /// <summary>
    /// Charges price times stack, for example 20 per unit with 3 left costs 60, and buys all units
    /// in one go.
    /// </summary>
    public void BuyItem()
    {
        if (Singleton<PlayerData>.Instance.UseVSMoney(buyItem.GetInfo().GetJinjiGold() * buyItem.GetInfo().GetNum()))
        {
            ItemInfo item = new ItemInfo(buyItem.GetInfo().GetId(), buyItem.GetInfo().GetNum(), true, true);

            ItemInfo itemNew = Singleton<PlayerData>.Instance.selfData.bag.AddItem(item, true, false);
            equipCompose = PrefabManager.instance.CreateObject("EquipCompose", transform).GetComponent<EquipCompose>();
            equipCompose.Init(itemNew, EquipComposeBack);

            BuyPanel.gameObject.SetActive(false);
            // Emptying the stack makes the next tap on this row show sold out.
            buyItem.GetInfo().Del(buyItem.GetInfo().GetNum());
            buyItem.Refresh();

            Singleton<BatNet>.Instance.SaveArenaShopItem();
        }
        else
        {
            TipTools.ShowTip("竞技币不足", 2);
        }
    }

    /// <summary>
    /// The arena currency label is refreshed only here, after the compose popup closes.
    /// </summary>
    private void EquipComposeBack()
    {
        Destroy(equipCompose.gameObject);
        ArenaLabel.text = Singleton<PlayerData>.Instance.GetVSMoney().ToString();
    }

    public void Cancel()
    {
    }
}
