// J26 rankings: the power ranking lists the server's stored players in order, the player's own row among them.
using System.Text.RegularExpressions;
using Xunit;
using static Journeys;

public class RankTest
{
    [Fact]
    public void ThePowerRankingListsTheStoredPlayersInOrder()
    {
        // leaving a panel (here the skills guide's) sends the player's power to the server
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[] { "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "show UI Root/nickName" }, SkillsGuide, new[]
        {
            "click UI Root/RankBtn", "wait 1", "show UI Root/RankPanel(Clone)/ListItems",
            "click UI Root/RankPanel(Clone)/HurtRankBtn", "show UI Root/RankPanel(Clone)/RankLabel",
        }));
        int first = output.IndexOf("NameLabel [铁山]");
        int second = output.IndexOf("NameLabel [紫萱]");
        Assert.True(first >= 0 && second > first, output);
        Assert.Contains("AttackLabel [9800]", output);
        Assert.Contains("AttackLabel [8100]", output);
        Assert.Contains("RankLabel [无排名]", output);   // no world-boss damage yet
        var name = Regex.Match(output, @"nickName \[(.+)\]").Groups[1].Value;
        Assert.Matches(@"RankLabel \[1\]\r?\n\s+NameLabel \[" + Regex.Escape(name) + @"\]", output);   // the player's power leads the seeded ones
    }
}
