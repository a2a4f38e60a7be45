/*
 * Lets the player buy power through the player's power info and shows its price and remaining
 * buys; BackBtn and NoBtn only invoke the callback passed to Init.
 */
using UnityEngine;

public class UIEnergyPanel : ButtonInterface
{
    public UILabel price;
    public UILabel remaningBuyCount;
    System.Action backAction;
    public void Init(System.Action back)
    {
        this.backAction = back;

        Refresh();
    }

    void Refresh()
    {
        price.text = Singleton<PlayerData>.Instance.GetPowerInfo().GetPrice()+"";
        remaningBuyCount.text = Singleton<PlayerData>.Instance.GetPowerInfo().GetRemaningBuyCount()+"";
    }

    public override void procTouchUp(GameObject n)
    {
        switch(n.name)
        {   
            case "BackBtn":
            case "NoBtn":
                if (this.backAction != null)
                    this.backAction();
                break;
            case "OKBtn":
                if(Singleton<PlayerData>.Instance.GetPowerInfo().GetRemaningBuyCount() > 0)
                {
                    int count = Singleton<PlayerData>.Instance.GetPowerInfo().GetRemaningBuyCount();
                    Singleton<PlayerData>.Instance.GetPowerInfo().BuyPower();

                    Refresh();

                    // BuyPower returns nothing here, so success is judged by the remaining count
                    // dropping below the value read before the purchase, e.g. 3 before and 2 after
                    // shows the tip.
                    if (Singleton<PlayerData>.Instance.GetPowerInfo().GetRemaningBuyCount() < count)
                        TipTools.ShowTip("购买成功！", 2f);
                }
                else
                {
                    TipTools.ShowTip("充值VIP可以获得更多购买次数", 2f);
                }
                break;
        }
    }
}
