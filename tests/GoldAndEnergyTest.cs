// J18 energy and gold: energy bought for diamonds within the day's count, then gold refused for want of diamonds.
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
}
