// J22 achievements: a reached achievement pays its gold once.
using Xunit;
using static Journeys;

public class AchievementTest
{
    [Fact]
    public void AReachedAchievementPaysOnce()
    {
        const string list = "UI Root/GameAchievement(Clone)/AchievementItems";
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/AchievementBtn", "wait 1", "click " + list + "/AchievementItem(Clone)/OKBtn", "wait 1",
            "click " + list + "/AchievementItem(Clone)/OKBtn", "show " + list, "click UI Root/GameAchievement(Clone)/BackBtn", "wait 1", "show UI Root/gold",
        }));
        Assert.Contains("StateLabel [已领取]", output);
        Assert.Contains("no active object " + list + "/AchievementItem(Clone)/OKBtn", output);
        Assert.Contains("gold [10000]", output);   // 集齐青铜套装, paid once
    }
}
