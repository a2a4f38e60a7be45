// J20 fruit machine: the bet is 200 diamonds; a new player's 100 can't start it.
using Xunit;
using static Journeys;

public class FruitMachineTest
{
    [Fact]
    public void TheFruitMachineShowsItsRingAndRefusesASpinWithoutTheBet()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/FruitBtn", "wait 1", "show UI Root/FruitLuckDraw(Clone)/BetCountLabel",
            "click UI Root/FruitLuckDraw(Clone)/StartBtn", "show Dailog(Clone)", "show UI Root/FruitLuckDraw(Clone)/DaimondLabel",
        }));
        Assert.Contains("BetCountLabel [200]", output);
        Assert.Contains("text [钻石不足，请充值钻石!]", output);
        Assert.Contains("DaimondLabel [100]", output);
    }
}
