// J19 lucky draw: a free silver draw, then none until its timer is up; a diamond ten-draw (2570) refused when short
// (a new player earns only 250 diamonds on day one, from the launch event; the rest takes days and starred campaign maps).
using Xunit;
using static Journeys;

public class LuckDrawTest
{
    [Fact]
    public void AFreeDrawGivesAnItemThenWaitsForItsTimerAndATenDrawWithoutDiamondsIsRefused()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/Map/Forging house", "wait 1",
            "click NewGamePanel(Clone)/HightLight/freeGoldBtn", "wait 2",
            "show UI Root/LuckDrawOne(Clone)/EquipItem", "click UI Root/LuckDrawOne(Clone)/SureBtn",
            "show UI Root/LuckDraw(Clone)/SliverBox", "click UI Root/LuckDraw(Clone)/SliverBox/freeGoldBtn",
            "click UI Root/LuckDraw(Clone)/GoldBox/GoldTenBtn", "show Dailog(Clone)",
        }));
        Assert.Contains("EquipItem\n", output);
        Assert.Matches("NameLabel \\[\\[\\w+\\]\\S+\\[-\\]\\]", output);
        Assert.Contains("TimeLabel [10分0秒后免费]", output);
        Assert.Contains("no active object UI Root/LuckDraw(Clone)/SliverBox/freeGoldBtn", output);
        Assert.Contains("text [钻石不足，请充值钻石!]", output);
    }
}
