// J17 recharge store: the pay rows, and a purchase answered unpaid credits nothing.
using Xunit;
using static Journeys;

public class RechargeTest
{
    [Fact]
    public void APurchaseAnsweredUnpaidIsShownAndCreditsNothing()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/PechargeStoreBtn", "show UI Root/RechargeStorePanel(Clone)/RechargeStoreItems",
            "click UI Root/RechargeStorePanel(Clone)/RechargeStoreItems/RechargeStoreItem(Clone)/BuyBtn", "show Canvas",
            "click Canvas/DlgPrefab(Clone)/YesBtn", "click UI Root/RechargeStorePanel(Clone)/BackBtn", "show UI Root/diamond",
        }));
        Assert.Contains("BuyBtnTxtLabel [月卡 ￥30]", output);
        Assert.Contains("Prompt [支付失败!]", output);
        Assert.Contains("diamond [100]", output);
    }
}
