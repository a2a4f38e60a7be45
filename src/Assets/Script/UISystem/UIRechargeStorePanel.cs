/*
 * Lists one purchase item per pay config and sends a tap to the platform purchase through the
 * native proxy. PayDaimond remembers the chosen index in payIndex, and PurchaseDone reads that
 * index back to grant diamonds and VIP experience and record the first purchase. A PurchaseDone
 * therefore belongs to the most recent PayDaimond call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRechargeStorePanel : ButtonInterface
{
    public Transform RechargeStoreItems;
    public UIGrid RechargeStoreItemsGrid;
    public GameObject TitleGameObject;

    private Action backAction;
    /// <summary>
    /// True when opened from a diamond top-up elsewhere; the back button then also destroys this
    /// panel.
    /// </summary>
    private bool isDel;
    private List<PayConfig> pays;
    private int payIndex;

    public void Init(Action back, bool bFromBuyDaimond = false)
    {
        // The title shows only when GetFrlist returns false.
        TitleGameObject.SetActive(Singleton<PlayerData>.Instance.GetFrlist() ? false : true);
        backAction = back;
        this.isDel = bFromBuyDaimond;
        pays = GameDB.GetPayConfigs();

        for (int i = 0; i < pays.Count; i++)
        {
            var o = ResourceLoader.CreateCommonObj("RechargeStoreItem", RechargeStoreItems);
            o.SetActive(true);
            // Each item is bound to its config index, which PayDaimond later receives.
            o.GetComponent<RechargeStoreItem>().SetBuyBtnBin(i, pays[i], PayDaimond);
        }

        RechargeStoreItemsGrid.Reposition();
    }

    public void PayDaimond(int index)
    {
        Debug.Log("多少钱：" + pays[index].MoneyDia);
        int num = pays[index].PayDia + pays[index].DonateDia;
        if (Singleton<PlayerData>.Instance.GetFirstPay(index) && index != 0)
        {
            num += pays[index].FirstDonateDia;
        }

        payIndex = index;

        // Index 0 is tagged differently from all other packs in the payload sent with the
        // purchase.
        string id = index == 0 ? "MCAR" : "RCAR";
        string payload = Singleton<PlayerData>.Instance.pids + "/" + id;

        string amount = pays[index].MoneyDia.ToString();
        AudioTools.instance.GetNativeProxy().Purchase(payload, amount, index);
    }

    public void PurchaseDone(string info)
    {
        AudioTools.instance.GetAudioManager().PlaySE("PurchaseSuccess");

        // Uses the index from the last PayDaimond call, not one passed with the result.
        int payIdx = payIndex;
        int addDiamond = 0;
        if (payIdx == 0) //月卡不给任何钻石
        {
            Singleton<PlayerData>.Instance.SetFirstPay(payIdx);
        }
        else if (Singleton<PlayerData>.Instance.GetFirstPay(payIdx))
        {
            TipTools.ShowTip(
                string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("成功购买了{0}钻石。首冲赠送{1}"),
                    pays[payIdx].PayDia + pays[payIdx].DonateDia, pays[payIdx].FirstDonateDia), 2f);
            Singleton<PlayerData>.Instance.SetFirstPay(payIdx);
            // First purchase of a pack adds its bonus; for example 60 paid, 6 donated and 60 first
            // bonus gives 126. SetFirstPay runs first, so later buys take the plain branch.
            addDiamond = pays[payIdx].PayDia + pays[payIdx].DonateDia + pays[payIdx].FirstDonateDia;
        }
        else
        {
            TipTools.ShowTip(
                string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("成功购买了{0}钻石"),
                    pays[payIdx].PayDia + pays[payIdx].DonateDia), 2f);
            addDiamond = pays[payIdx].PayDia + pays[payIdx].DonateDia;
        }

        Singleton<PlayerData>.Instance.AddDaimond(addDiamond);
        // VIP experience equals the diamonds added, so pack 0 adds none.
        Singleton<PlayerData>.Instance.AddVipExp(addDiamond);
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

                // The callback runs before the destroy, so the opener can refresh its labels.
                if (isDel)
                {
                    Destroy(gameObject);
                }

                break;
        }
    }
}
