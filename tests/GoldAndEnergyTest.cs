// J18 energy and gold: energy bought for diamonds within the day's count, then gold refused for want of diamonds; gold
// traded until the day's count is out, then energy refused for want of diamonds.
using Xunit;
using static Journeys;

public class GoldAndEnergyTest
{
    [Fact]
    public void EnergyIsBoughtUntilTheCountIsOutAndGoldIsRefusedWhenShort()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/EnergyAddBtn", "show UI Root/EnergyPanel(Clone)",
            "click UI Root/EnergyPanel(Clone)/OKBtn", "show Tips(Clone)", "click UI Root/EnergyPanel(Clone)/OKBtn", "wait 3",
            "click UI Root/EnergyPanel(Clone)/OKBtn", "show Tips(Clone)", "click UI Root/EnergyPanel(Clone)/BackBtn",
            "show UI Root/power", "show UI Root/diamond",
            "click UI Root/GoldAddBtn", "show UI Root/DiamondToGold(Clone)", "click UI Root/DiamondToGold(Clone)/BuyBtn", "show Dailog(Clone)",
        }));
        Assert.Contains("price [50]", output);
        Assert.Contains("label [购买成功！]", output);
        Assert.Contains("label [充值VIP可以获得更多购买次数]", output);
        Assert.Contains("power [360]", output);
        Assert.Contains("diamond [0]", output);
        Assert.Contains("GoldLabel [10000]", output);
        Assert.Contains("text [钻石不足，请充值钻石!]", output);
    }

    [Fact]
    public void GoldIsBoughtUntilTheDaysCountIsOutAndEnergyIsRefusedWhenShort()
    {
        const string gold = "UI Root/DiamondToGold(Clone)";
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/GoldAddBtn", "click " + gold + "/BuyBtn", "show " + gold,
            "click " + gold + "/BuyBtn", "click " + gold + "/BuyBtn", "click " + gold + "/BuyBtn", "click " + gold + "/BuyBtn", "wait 3",
            "show " + gold, "click " + gold + "/BuyBtn", "show Tips(Clone)", "click " + gold + "/CloseBtn", "wait 3",
            "show UI Root/gold", "show UI Root/diamond",
            "click UI Root/EnergyAddBtn", "click UI Root/EnergyPanel(Clone)/OKBtn", "show Tips(Clone)", "show UI Root/EnergyPanel(Clone)",
            "click UI Root/EnergyPanel(Clone)/NoBtn", "show UI Root/power",
        }));
        Assert.Contains("HasGoldLabel [金币总数：10000]", output);     // the first trade: 10 diamonds for 10000 gold
        Assert.Contains("num [4]", output);
        Assert.Contains("HasGoldLabel [金币总数：70000]", output);     // five trades by MoneyConfig: 10000 + 12000 + ... + 18000
        Assert.Contains("num [0]", output);
        Assert.Contains("label [今日点金次数已用完]", output);
        Assert.Contains("gold [70000]", output);
        Assert.Contains("diamond [10]", output);                       // 100 - (10 + 10 + 20 + 20 + 30)
        Assert.Contains("label [钻石不足，请充值钻石!]", output);
        Assert.Contains("remaningBuyCount [2]", output);               // the refused purchase took no count
        Assert.Contains("power [120]", output);
    }
}
