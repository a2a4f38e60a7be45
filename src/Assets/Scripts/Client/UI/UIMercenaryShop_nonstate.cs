/*
 * Mercenary shop screen. Init stores the back callback and builds one row per shop entry.
 * procTouchUp then dispatches on the name of the pressed object. Buying takes two presses: BuyBtn
 * records the row in crtShopItem and opens a confirm panel, and SureBuyBtn spends diamonds, adds
 * the item to the bag and plays EquipCompose. One special mercenary skips that path and goes
 * through the native purchase instead. A manual refresh charges diamonds, regenerates the shop
 * list, saves and rebuilds the rows.
 */
using UnityEngine;

public class UIMercenaryShop : ButtonInterface
{
    public Transform MercenaryShopItems;
    public UIGrid ItemsGrid;
    public UILabel DiamondLabel;
    public ShopBuyPanel BuyPanel;
    public Transform GuideObject;

    /// <summary>
    /// Created after a successful diamond purchase and destroyed by EquipComposeBack when that view
    /// calls back.
    /// </summary>
    private EquipCompose equipCompose;

    System.Action backAction;

    /// <summary>
    /// Set by BuyBtn from the clicked row. SureBuyBtn and PurchaseDone read it, so they rely on an
    /// earlier BuyBtn press.
    /// </summary>
    MercenaryShopItem crtShopItem;

    bool isGuide = false;

    public void Init(System.Action back)
    {
        backAction = back;
        Singleton<PlayerData>.Instance.GetMerShop().LookRed();
        Refresh();
    }

    void Refresh()
    {
        DiamondLabel.text = Singleton<PlayerData>.Instance.GetDaimond().ToString();
        // Each child is detached before Destroy because Destroy only takes effect at frame end.
        // Without unparenting, childCount would not drop and this loop would not end.
        while (ItemsGrid.transform.childCount > 0)
        {
            var grid = ItemsGrid.transform.GetChild(0);
            grid.transform.parent = null;
            GameObject.Destroy(grid.gameObject);
        }
        // The shop list and the state list are read with the same index, so they must be the same
        // length.
        for (int i = 0; i < Singleton<PlayerData>.Instance.GetMerShop().GetShopList().Count; i++)
        {
            GameObject shopItem = PrefabManager.instance.CreateObject("MercenaryShopItem", MercenaryShopItems);
            MercenaryShopItem mercenaryShopItem = shopItem.GetComponent<MercenaryShopItem>();
            mercenaryShopItem.Init(new MercenarInfo(Singleton<PlayerData>.Instance.GetMerShop().GetShopList()[i], 1, 0), gameObject, Singleton<PlayerData>.Instance.GetMerShop().GetShopState()[i]);
        }
        ItemsGrid.Reposition();

        // Runs on every rebuild, including after a manual refresh.
        OpenNoviceGuide();
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "RefreshBtn":
                TipTools.ShowDailog(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("每日{0}点自动刷新，是否花费{1}钻石手动刷新？"), GameConfig.RESET_INFORCE_TIME, Singleton<PlayerData>.Instance.GetMerShop().GetRefreshShopPrice()), true, RefreshSure, CancelRefresh);
                break;
            case "BackBtn":
                if (backAction != null)
                {
                    backAction();
                }
                break;
            case "GuideObject":
                if (isGuide)
                {
                    EndNoviceGuide();
                }
                break;
            case "BuyBtn":
                crtShopItem = n.transform.parent.GetComponent<MercenaryShopItem>();
                var merInfo = crtShopItem.GetMercenarInfo();
                var chipInfo = new ItemInfo(merInfo.GetChipID());
                // This mercenary is bought through the native store instead of with diamonds. The
                // amount is the price times 100 as text, so a price of 6 sends "600", and the row
                // is not marked bought here.
                if (merInfo.GetId() == MercShopInfo.spMerId)
                {
                    string product = (string)Singleton<PlayerData>.Instance.pids + "/8";
                    string amount = (crtShopItem.GetPrice() * 100).ToString();
                    AudioTools.instance.GetNativeProxy().Purchase(product, amount, -1);
                    TipTools.ShowTip("购买成功后通过邮件发放，请及时查看邮件领取。", 3f);
                }
                else
                {
                    BuyPanel.gameObject.SetActive(true);
                    // Other rows open the confirm panel with the item derived from the mercenary's
                    // chip and the row price. SureBuyBtn or NoBuyBtn then close it.
                    BuyPanel.Init(new ItemInfo(chipInfo.GetCompId()), crtShopItem.GetPrice());
                }
                break;
            case "SureBuyBtn":
                // The confirm panel is hidden whether or not the diamonds are enough.
                BuyPanel.gameObject.SetActive(false);
                var item = new ItemInfo(crtShopItem.GetMercenarInfo().GetChipID());
                // When UseDaimond returns false nothing is bought, and the recharge prompt below
                // appears instead.
                if (Singleton<PlayerData>.Instance.UseDaimond(crtShopItem.GetPrice()))
                {
                    var comp = item.GetCompId();
                    ItemInfo newItem = Singleton<PlayerData>.Instance.selfData.bag.AddItem(new ItemInfo(comp), true);
                    equipCompose = PrefabManager.instance.CreateObject("EquipCompose", transform).GetComponent<EquipCompose>();
                    equipCompose.Init(newItem, EquipComposeBack);
                    // Records the purchase and marks the row as bought, then the label shows the
                    // reduced balance.
                    PurchaseDone();
                    DiamondLabel.text = Singleton<PlayerData>.Instance.GetDaimond().ToString();
                }
                else
                {
                    TipTools.ShowDailog("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy);
                }
                break;
            case "NoBuyBtn":
                BuyPanel.gameObject.SetActive(false);
                break;
            case "DiamondAddBtn":
                // Opens the same recharge panel as SureBuyDaimond, with RefreshDiamond as the
                // callback that redraws the balance.
                var temp = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform.parent);
                temp.GetComponent<UIRechargeStorePanel>().Init(RefreshDiamond, true);
                break;
        }
    }

    void SureBuyDaimond()
    {
        var temp = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform.parent);
        temp.GetComponent<UIRechargeStorePanel>().Init(RefreshDiamond, true);
    }

    void CancelBuy()
    {

    }

    void RefreshDiamond()
    {
        DiamondLabel.text = Singleton<PlayerData>.Instance.GetDaimond().ToString();
    }

    void EquipComposeBack()
    {
        Destroy(equipCompose.gameObject);
    }

    public void PurchaseDone()
    {
        Singleton<PlayerData>.Instance.GetMerShop().BuyMer(crtShopItem.GetMercenarInfo());
        crtShopItem.SetBuy();
    }

    void RefreshSure()
    {
        // Charges the current refresh price before AddRefreshCount, then regenerates the list,
        // saves player data and rebuilds the rows. With too few diamonds nothing changes and the
        // recharge prompt appears.
        if (Singleton<PlayerData>.Instance.UseDaimond(Singleton<PlayerData>.Instance.GetMerShop().GetRefreshShopPrice()))
        {
            Singleton<PlayerData>.Instance.GetMerShop().AddRefreshCount();
            Singleton<PlayerData>.Instance.GetMerShop().Refresh();
            Singleton<BatNet>.Instance.SavePlayerData();
            Refresh();
        }
        else
        {
            TipTools.ShowDailog("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy);
        }
    }

    void CancelRefresh()
    {
        Debug.Log("刷新取消");
    }

    public void OpenNoviceGuide()
    {
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.MercenaryShop))
        {
            isGuide = true;
            NoviceGuide.SetHightLight(GuideObject, "欢迎来到佣兵商店！\n可以在佣兵商店消耗钻石购买佣兵，每日刷新一次。", 5, true);
        }
        else
        {
            GuideObject.gameObject.SetActive(false);
        }
    }

    public void EndNoviceGuide()
    {
        // The flag is cleared first so a later GuideObject press does nothing. Then the highlight
        // is removed and the MercenaryShop guide is closed.
        isGuide = false;
        NoviceGuide.ClearHightLight();
        NoviceGuide.NoviceGuideGameObject.SetActive(false);
        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.MercenaryShop);
    }
}
