// J9 arena: from the hub's arena the panel shows the player's rank, tickets, the settlement countdown and three opponents
// ranked above; the weakest of them is challenged with the saved line-up, both sides fight on their own in GameSceneArena,
// the win's game-over panel shows the new rank, and back on the arena panel the server has swapped the two ranks.
using Xunit;
using static Journeys;

public class ArenaTest
{
    const string Panel = "UI Root/ArenaPanel(Clone)/";

    [Fact]
    public void AChallengeIsFoughtToItsEndAndTheWinSwapsTheRanks()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn",
            "click UI Root/Map/arena", "wait 1", "show " + Panel + "RankNumLabel", "show " + Panel + "CountLabel",
            "show " + Panel + "RankTimeLabel", "show " + Panel + "ArenaPlayers",
            "click " + Panel + "ArenaPlayers/ArenaPlayer#3", "wait 1", "show " + Panel + "ArenaChallengePanel(Clone)/SkillIconBtns",
            "click " + Panel + "ArenaChallengePanel(Clone)/ArenaChallengeBtn", "wait 3", "scene", "wait 8",
            "show UI Root/GameScenePanel/AllUIPanelTA", "wait 60", "show UI Root/ArenaGameOverPanel(Clone)",
            "click UI Root/ArenaGameOverPanel(Clone)/SureBtn", "wait 3", "scene",
            "show " + Panel + "RankNumLabel", "show " + Panel + "CountLabel", "show " + Panel + "TimeBG",
        }));
        Assert.Contains("RankNumLabel [6]", output);
        Assert.Contains("CountLabel [5/5]", output);
        Assert.Matches(@"RankTimeLabel \[距离结算还有：\d+时\d+分\]", output);
        Assert.Contains("GameSceneArena", output);
        Assert.Matches(@"TimerLabel \[\d+ S\]", output);
        Assert.Contains("ScoreStar <ScoreWin>", output);
        Assert.Matches(@"RankLabel \[第[345]名\]", output);
        Assert.Contains("EmemyHPLabel [剩余血量  0%]", output);
        Assert.Equal("WorldMap", LastScene(output));
        Assert.Matches(@"RankNumLabel \[[345]\]", output);
        Assert.Contains("CountLabel [4/5]", output);
        Assert.Matches(@"TimeLabel \[0\d:\d\d\]", output);   // the challenge's cooldown
    }
}
