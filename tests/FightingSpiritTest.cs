// J29 fighting spirit: its guide's upgrade spends the points, the panel shows the buff's time; in a campaign battle the
// buff starts from the battle's button and ends when its time has run out.
using System.Linq;
using Xunit;
using static Journeys;

public class FightingSpiritTest
{
    [Fact]
    public void AnUpgradeSpendsTheFightingSpiritPoints()
    {
        const string Hud = "UI Root/GameScenePanel/";
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/FightingSpiritBtn", "wait 1", "show UI Root/FightingSpirit(Clone)",
            "click NewGamePanel(Clone)/HightLight/UpgradeBtn", "show UI Root/FightingSpirit(Clone)/SourceLabel",
            "click NewGamePanel(Clone)/HightLight/BackBtn", "wait 1",
        }, CampaignTest.ToLevel1.Skip(1), new[]
        {
            "axis Horizontal -1", "frames 2", "axis Horizontal 0", "wait 6",   // the first wave at hand: the glow hits nothing
            "click " + Hud + "FightingSpiritBtn", "wait 1", "show " + Hud + "FightingSpiritTimeLabel", "show " + Hud + "FightingSpriteAnim",
            "wait 10", "show " + Hud + "FightingSpiritTimeLabel", "show " + Hud + "FightingSpriteAnim",
        }));
        Assert.Contains("SourceLabel [[DEDA78]1000[-]/100]", output);
        Assert.Contains("KeepTimeLabel [10]", output);
        Assert.Contains("SourceLabel [[DEDA78]900[-]/", output);
        // started: the 10 s run down on the HUD, its effect shows; ended: the time at 0, the effect gone
        Assert.Matches(@"FightingSpiritTimeLabel \[[6-9]\]", output);   // on the timer thread's real seconds
        Assert.Contains("\nFightingSpriteAnim\n", output);
        Assert.Contains("FightingSpiritTimeLabel [0]", output);
        Assert.Contains("no active object " + Hud + "FightingSpriteAnim", output);
    }

    [Fact]
    public void APointRaisesAnAttributeAndIsRefusedWhenNoneIsLeft()
    {
        const string Panel = "UI Root/FightingSpirit(Clone)/";
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/FightingSpiritBtn", "wait 1",
            "click NewGamePanel(Clone)/HightLight/UpgradeBtn", "click NewGamePanel(Clone)/HightLight/BackBtn", "wait 1",
            "click UI Root/FightingSpiritBtn", "wait 1", "click " + Panel + "UpgradeBtn", "click " + Panel + "UpgradeBtn",
            "click " + Panel + "UpgradeBtn", "show " + Panel + "PointLabel", "click " + Panel + "Item3/AddBtn3", "show " + Panel + "Item3",
            "show " + Panel + "PointLabel", "click " + Panel + "Item4/AddBtn4", "show Tips(Clone)",
        }));
        Assert.Contains("PointLabel [1]", output);   // four upgrades make a level, a level a point
        Assert.Matches(@"Item3\r?\n\s+AddBtn3\r?\n\s+LevelLabel \[1\]", output);
        Assert.Contains("PointLabel [0]", output);
        Assert.Contains("label [属性点不足]", output);
    }
}
