// J8 world boss: when the boss is up (Thu/Sun 12:00 UTC+8) the hub's "world" takes the player into GameSceneBoss; the
// damage dealt reaches the server, and when the fight's time (GameConfig.WORLDBOSS_IN_TIME, 300 s) is up BossGameOverScore
// shows it with the server's top list, rank and reward, and the hub's damage ranking holds it. Before the five minutes ahead
// of the boss the hub refuses entry; within them the player enters and waits for the boss.
using System.Text.RegularExpressions;
using Xunit;
using static Journeys;

public class WorldBossTest
{
    const string Score = "UI Root/BossGameOverScore(Clone)";

    [Fact]
    public void TheDamageDealtUntilTheFightsTimeIsUpIsScoredAndRanked()
    {
        var output = Game.PlayAt(AfterTheTutorial(), "2026-12-10T12:05:00+08:00", Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "show UI Root/Map/world",
            "click UI Root/Map/world", "wait 5", "scene",
        }, Taps(8), new[]
        {
            "wait 300", "show " + Score, "click " + Score + "/SureBtn", "wait 3", "scene",
            "click UI Root/RankBtn", "wait 1", "click UI Root/RankPanel(Clone)/HurtRankBtn", "show UI Root/RankPanel(Clone)/ListItems",
        }));
        Assert.Contains("TipLabel [神兽已出现]", output);
        Assert.Contains("GameSceneBoss", output);
        var damage = Regex.Match(output, @"AllAtkLabel \[(\d+)\]").Groups[1].Value;
        Assert.True(long.Parse(damage) > 0, output);
        var name = Regex.Match(output, @"TopNames0 \[(.+)\]").Groups[1].Value;   // the server's top list: this player alone
        Assert.Contains("TopNames1 [无]", output);
        Assert.Contains("RankLabel [1]", output);
        Assert.Contains("NameLabel [500钻石]", output);   // the first place's reward
        Assert.Contains("NameLabel [200000金币]", output);
        Assert.Equal("WorldMap", LastScene(output));
        // the server holds the same damage under the player's name
        Assert.Contains("NameLabel [" + name + "]", output);
        Assert.Contains("AttackLabel [" + damage + "]", output);
    }

    [Fact]
    public void EntryIsRefusedBeforeTheFiveMinutesAheadOfTheBossAndWaitsForItWithinThem()
    {
        var data = AfterTheTutorial();
        var early = Game.PlayAt(data, "2026-12-10T11:00:00+08:00", Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "show UI Root/Map/world",
            "click UI Root/Map/world", "wait 1", "show Tips(Clone)", "wait 4",
            "click UI Root/Map/world", "wait 1", "show Tips(Clone)", "scene",
        }));
        Assert.Contains("TipLabel [距离神兽出现还剩:59分", early);
        Assert.Contains("label [每周四，周日，中午12：00神兽准时刷新", early);   // the first time, the guide's words
        Assert.Contains("label [神兽出现前5分钟才可进入]", early);
        Assert.DoesNotContain("GameSceneBoss", early);
        var ahead = Game.PlayAt(data, "2026-12-10T11:58:00+08:00", Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/Map/world", "wait 2", "scene", "show UI Root/WorldBossPanel",
        }));
        Assert.Contains("GameSceneBoss", ahead);
        Assert.Matches(@"WaitTimeLabel \[距离神兽出现还剩:(1分|2分0秒)", ahead);   // two minutes, less the timer thread's real seconds
    }
}
