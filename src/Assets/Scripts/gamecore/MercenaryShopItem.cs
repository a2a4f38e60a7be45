/*
 * Shows one mercenary offer in the shop with its type, description, portrait and price, and tracks
 * a half-price special offer. Init sets isHalf when the offer is the special mercenary, the shop's
 * UseTime is still under 86400 and the item isn't already bought. FixedUpdate counts down the
 * remaining time and drops the discount when it runs out. GetPrice returns the price to charge,
 * and SetBuy marks the item as bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class MercenaryShopItem : ButtonInterface
{
    public UISprite MercenaryTypeIcon;
    public UILabel NameLabel;
    public UILabel MercenaryTypeLabel;
    public UILabel MercenaryNoteLabel;
    public UILabel PriceLabel;
    public GameObject EffectPanel;
    public Transform Mercenary;
    public Btn BuyBtn;
    public GameObject HalfIcon;
    public UILabel TimeLabel;

    MercenarInfo minfo;
    bool isHalf = false;

    /// <summary>
    /// Indexed by the mercenary type value minus one, so type 1 maps to the first name.
    /// </summary>
    string[] typeNames = new string[] { "见习佣兵", "资深佣兵", "魔兽佣兵", "BOSS佣兵", "神话佣兵" };

    public void Init(MercenarInfo info, GameObject bin, bool isBuy)
    {
        minfo = info;
        if (Singleton<PlayerData>.Instance.GetMerShop().UseTime() < 86400)
        {
            isHalf = info.GetId() == MercShopInfo.spMerId;
        }

        if (isBuy)
        {
            isHalf = false;
        }
        HalfIcon.SetActive(isHalf);
        if (isBuy)
        {
            PriceLabel.SetText("已购买 ");
            BuyBtn.gameObject.SetActive(false);
        }
        else
        {
            BuyBtn.bin = bin;
            if (isHalf)
            {
                PriceLabel.text = "[s]原价" + info.GetRMB() + "元[/s] 特价" + info.GetRMB() / 2 + "元";
            }
            else
            {
                // Outside the offer, the special mercenary is priced in yuan and all other
                // mercenaries in diamonds.
                if (info.GetId() == MercShopInfo.spMerId)
                {
                    PriceLabel.text = info.GetRMB() + "元";
                }
                else
                {
                    PriceLabel.text = info.GetRMB() + Singleton<TextTool>.Instance.LanguageForNGUI("钻石");
                }
            }
        }
        NameLabel.SetText(info.GetName());
        MercenaryTypeLabel.SetText(typeNames[(int)info.GetMercanarType() - 1]);
        MercenaryNoteLabel.SetText(info.GetDes());
        MercenaryTypeIcon.spriteName = "MercenaryTypeIcon" + ((int)info.GetMercanarType());
        MercenaryTypeIcon.MakePixelPerfect();
        // The effect panel is shown only for types above SENIOR.
        EffectPanel.SetActive((int)info.GetMercanarType() > (int)MercenarType.SENIOR);
        var mer = PrefabManager.instance.CreateMercenary(info.GetPortrait());
        mer.transform.SetParent(Mercenary, false);
        mer.GetComponent<Renderer>().sortingOrder = 3003;
    }

    private void FixedUpdate()
    {
        if (isHalf)
        {
            // Shows the time left in the offer; once UseTime reaches 86400 the discount ends and
            // the label falls back to the full price.
            TimeLabel.text = Utils.GetTimeString(86400 - Singleton<PlayerData>.Instance.GetMerShop().UseTime());
            if (Singleton<PlayerData>.Instance.GetMerShop().UseTime() >= 86400)
            {
                isHalf = false;
                HalfIcon.SetActive(isHalf);
                PriceLabel.text = minfo.GetRMB() + "元";
            }
        }
    }

    public void SetBuy()
    {
        PriceLabel.SetText("已购买 ");
        BuyBtn.gameObject.SetActive(false);
        isHalf = false;
        HalfIcon.SetActive(isHalf);
    }

    public MercenarInfo GetMercenarInfo()
    {
        return minfo;
    }
    
    public int GetPrice()
    {
        // Matches the displayed price: the halving is integer division, so 15 becomes 7 while the
        // offer runs.
        return isHalf ? minfo.GetRMB() / 2 : minfo.GetRMB();
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "Mercenary":
                TipTools.ShowMercenaryItemShow(minfo);
                break;
        }
    }
}
