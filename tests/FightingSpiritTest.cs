// J29 fighting spirit: its guide's upgrade spends the points, the panel shows the buff's time.
using Xunit;
using static Journeys;

public class FightingSpiritTest
{
    [Fact]
    public void AnUpgradeSpendsTheFightingSpiritPoints()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/FightingSpiritBtn", "wait 1", "show UI Root/FightingSpirit(Clone)",
            "click NewGamePanel(Clone)/HightLight/UpgradeBtn", "show UI Root/FightingSpirit(Clone)/SourceLabel",
        }));
        Assert.Contains("SourceLabel [[DEDA78]1000[-]/100]", output);
        Assert.Contains("KeepTimeLabel [10]", output);
        Assert.Contains("SourceLabel [[DEDA78]900[-]/", output);
    }
}
