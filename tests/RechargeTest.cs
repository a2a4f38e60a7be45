// J17 recharge store: the pay rows, a purchase answered unpaid credits nothing, and a paid answer set by the test's own call
// (in-process) credits the diamonds, the first-recharge bonus once, the month card and the VIP exp.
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

    static string BuyAnsweredPaid(int row)
    {
        const string rows = "UI Root/RechargeStorePanel(Clone)/RechargeStoreItems/RechargeStoreItem(Clone)#";
        var output = Game.Run("click " + rows + (row + 1) + "/BuyBtn", "click Canvas/DlgPrefab(Clone)/YesBtn");
        Singleton<Globals>.Instance.MStarter.payResult("{\"status\":1,\"code\":" + row + "}");   // the test's own paid answer
        return output + Game.Run("show Tips(Clone)", "wait 3");
    }

    [Fact]
    public void APaidAnswerSetByTheTestCreditsTheDiamondsTheFirstBonusOnceTheMonthCardAndTheVip()
    {
        string output;
        Game.Restart();   // the in-process game: Journeys' player is on its server; log in (Start, its notice), on to the hub
        try
        {
            Game.Run(Script(new[] { "wait 3" }, LogIn("secret1"), new[] { "click UI Root/Start/StartGame", "click UI Root/Start/StartGame", "wait 3" }));
            Game.Run("click UI Root/PechargeStoreBtn");
            output = BuyAnsweredPaid(1) + BuyAnsweredPaid(1) + BuyAnsweredPaid(0)
                + Game.Run("click UI Root/RechargeStorePanel(Clone)/BackBtn", "show UI Root/diamond", "show UI Root/VIPLabel",
                    "click UI Root/TaskBtn", "wait 1", "show UI Root/TaskPanel(Clone)/DailyTask/TaskItems");
        }
        finally
        {
            // log out in settings (no remembered login left) and scene Start again, as the other in-process tests expect
            Game.Run("click UI Root/TaskPanel(Clone)/BackBtn", "click UI Root/SettingBtn", "click UI Root/SettingPanel(Clone)/QuitLoginBtn", "wait 4");
            Game.Restart();
        }
        Assert.Contains("label [成功购买了60钻石。首冲赠送60]", output);
        Assert.Contains("label [成功购买了60钻石]", output);
        Assert.Contains("diamond [280]", output);                                   // 100 + 60 + 60 bonus + 60
        Assert.Contains("VIPLabel [2]", output);                                    // 180 VIP exp: past VipConfig 0's 10 and 1's 100
        Assert.Matches(@"NameLabel \[月卡\]\s+DescLabel \[月卡每日领取钻石\]\s+RewardLabel \[钻石X120  剩余\d+天\]", output);
    }
}
