/*
 * Sells gold for diamonds at a price and payout taken from a MoneyConfig chosen by how many
 * exchanges the player has already made. Init stores a callback and fills the labels through
 * Refresh. A BuyBtn touch checks the limit, spends diamonds, grants gold, saves, loads the next
 * config and then invokes the callback.
 */
using UnityEngine;

public class UIDiamondToGold : ButtonInterface
{
    public UILabel DiamondLabel;
    public UILabel GoldLabel;
    public UILabel HasGoldLabel;
    public UILabel num;

    System.Action back;
    /// <summary>
    /// Config for the next exchange; procTouchUp reads it, so Refresh must have run first, which
    /// Init ensures.
    /// </summary>
    MoneyConfig config;
    public void Init(System.Action back)
    {
        this.back = back;

        Refresh();
    }

    void Refresh()
    {
        // Count plus one selects the upcoming exchange, e.g. after 2 exchanges the config for 3 is
        // loaded.
        config = GameDB.GetMoneyConfig(Singleton<PlayerData>.Instance.GetDToMCount()+1);
        num.text = Singleton<PlayerData>.Instance.GetDtoMRemiang() + "";
        DiamondLabel.text = GameConfig.GetDaimond(config.Diamond).ToString();
        GoldLabel.text = config.Money.ToString();
        HasGoldLabel.SetText("金币总数：{0}", Singleton<PlayerData>.Instance.GetGold());
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "BuyBtn":
                if (Singleton<PlayerData>.Instance.GetDToMCount() < Singleton<PlayerData>.Instance.GetMaxDToMCount())
                {
                    if (Singleton<PlayerData>.Instance.UseDaimond((int)GameConfig.GetDaimond(config.Diamond)))
                    {
                        Singleton<PlayerData>.Instance.AddGold(config.Money);
                        // Incrementing before Refresh makes Refresh load the following exchange's
                        // config.
                        Singleton<PlayerData>.Instance.AddDToMCount();

                        Singleton<BatNet>.Instance.SavePlayerData();

                        this.Refresh();

                        if (this.back != null)
                            this.back();
                    }
                    else
                    {
                        TipTools.ShowDailog("钻石不足，请充值钻石!",true, SureBuyDaimond, CancelBuy, null, true);
                    }
                }
                else
                {
                    TipTools.ShowTip("今日点金次数已用完", 2f);
                }
                break;
            case "CloseBtn":
                GameObject.Destroy(this.gameObject);
                break;
        }
    }

    void SureBuyDaimond()
    {
        GameObject obj = ResourceLoader.CreateCommonObj("RechargeStorePanel", this.transform.parent);

        // Passing Refresh lets the labels update after recharging.
        obj.GetComponent<UIRechargeStorePanel>().Init(this.Refresh,true);
    }

    void CancelBuy()
    {

    }

}
