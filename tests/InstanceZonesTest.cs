// J31 team dungeons: the server's EctypeConfig opens two of the four on each weekday; a won challenge counts down the day's
// three counts; a three-star difficulty sweeps through MopupUI and pays its gold until the counts are out, then the sweep and
// the challenge are refused; the next day opens the other two with their counts.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Journeys;

public class InstanceZonesTest
{
    const string Panel = "UI Root/InstanceZones(Clone)/", Player = "UI Root/PlayerPanel(Clone)/";
    const string Chest = "UI Root/TreasurePanel/Items/TreasureItem(Clone)", Open = "UI Root/TreasurePanel/TreasureOpen(Clone)";

    /// <summary>The character guide's level-up and four more, each finished at once for diamonds: level 35 opens the dungeon sweeps.</summary>
    static IEnumerable<string> ToLevel35()
    {
        var steps = new List<string> { "click UI Root/FigureBtn", "click NewGamePanel(Clone)/HightLight/UpgradeBtn" };
        for (int i = 0; i < 5; i++)
        {
            if (i > 0) steps.Add("click " + Player + "UpgradeBtn");
            steps.AddRange(new[] { "click NewGamePanel(Clone)/HightLight/OKBtn", "click " + Player + "TimeState/OneKeyPracticeBtn", "click Dailog(Clone)/yesBtn", "wait 1" });
        }
        steps.AddRange(new[] { "show " + Player + "LevelLabel", "click NewGamePanel(Clone)/HightLight/BackBtn", "wait 1" });
        return steps;
    }

    [Fact]
    public void AChallengeAndSweepsUseTheDaysCountsThenTheyAreRefused()
    {
        var data = AfterTheTutorial();
        // a Monday: dungeons 201 and 202 open; the guides before the hub is free: the level-ups, campaign 1-1, its chest
        var sweep = new[] { "click " + Panel + "SelectionDifficulty/Item2/ThreeStarsBtn", "wait 1", "show " + Panel + "Mopup", "click " + Panel + "Mopup/SureBtn", "wait 1",
            "show " + Panel + "SelectionDifficulty/CountLabel" };
        var output = Game.PlayAt(data, "2030-01-07T12:00:00+08:00", Script(Return, new[] { "click UI Root/SevenDaySignPanel(Clone)/BackBtn" }, ToLevel35(),
            new[] { "click UI Root/Battle", "wait 1", "click NewGamePanel(Clone)/HightLight/Battle", "wait 1" }, CampaignTest.ToLevel1.Skip(2), Fight(8), new[]
            {
                "click UI Root/GameOverScore(Clone)/MerPuzzlePanel/Close", "click UI Root/GameOverScore(Clone)/SureBtn", "wait 3", "click UI Root/BattlePanel(Clone)/BackBtn", "wait 1",
                "click " + Chest, "wait 1", "click NewGamePanel(Clone)/HightLight/TreasureItem(Clone)", "click Dailog(Clone)/sureBtn", "wait 2",
                "click " + Open + "/TreasureOpenBtn", "click " + Open + "/TreasureOpenBtn", "click " + Open + "/TreasureOpenBtn", "wait 1",
                "click UI Root/Map/raids", "wait 2", "show " + Panel + "MapStateLabels0", "show " + Panel + "MapStateLabels2",
                "click " + Panel + "ChallengesBtn1", "click " + Panel + "SelectionDifficulty/Item2", "wait 1", "scene",
                "click UI Root/GameScenePanel/AutoBtn", "wait 90",   // won on auto
                "show UI Root/GameOverScore(Clone)/ScoreStar", "click UI Root/GameOverScore(Clone)/SureBtn", "wait 3",   // back to the dungeons
                "show UI Root/gold", "show " + Panel + "MapStateLabels0", "click " + Panel + "ChallengesBtn1", "show " + Panel + "SelectionDifficulty/Item2",
            }, sweep, sweep, new[]
            {
                "click " + Panel + "SelectionDifficulty/Item2/ThreeStarsBtn", "show Tips(Clone)", "show " + Panel + "Mopup", "show " + Panel + "SelectionDifficulty/CountLabel",
                "click " + Panel + "SelectionDifficulty/SelectionDifficultyBG", "click " + Panel + "ChallengesBtn1", "show Tips(Clone)",
                "click " + Panel + "BackBtn", "wait 1", "show UI Root/gold",
            }));
        Assert.Contains("LevelLabel [元婴五层]", output);
        Assert.Contains("MapStateLabels0 [挑战次数[ff0000]3[-]/3]", output);
        Assert.Contains("MapStateLabels2 [二、四、六、日开启]", output);
        Assert.Contains("GameScene2D", output);
        Assert.Contains("ScoreStar <ScoreStar3>", output);
        Assert.Contains("MapStateLabels0 [挑战次数[ff0000]2[-]/3]", output);   // one win, one count
        Assert.Contains("Item2\n  ThreeStarsBtn", output);   // its sweep button shows once it has three stars
        Assert.Contains("goldNum [2000]", output);
        Assert.Contains("CountLabel [今日挑战次数：[DC5F17FF]1[-] 次]", output);
        Assert.Contains("CountLabel [今日挑战次数：[DC5F17FF]0[-] 次]", output);
        Assert.Contains("label [已达到每日最高挑战次数]", output);
        Assert.Contains("no active object " + Panel + "Mopup", output);   // refused: no sweep
        Assert.DoesNotContain("[DC5F17FF]-1", output);
        Assert.Equal(2, output.Split("label [已达到每日最高挑战次数]").Length - 1);   // the sweep's and the challenge's
        var gold = Regex.Matches(output, @"gold \[(\d+)\]");   // the two sweeps' gold reaches the purse
        Assert.Equal(4000, int.Parse(gold[gold.Count - 1].Groups[1].Value) - int.Parse(gold[gold.Count - 2].Groups[1].Value));

        // Tuesday: 203 and 204 open with their three counts, 201 and 202 closed
        var tuesday = Game.PlayAt(data, "2030-01-08T12:00:00+08:00", Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/Map/raids", "wait 2", "show " + Panel + "MapStateLabels0", "show " + Panel + "MapStateLabels2",
        }));
        Assert.Contains("MapStateLabels0 [一、三、五、日开启]", tuesday);
        Assert.Contains("MapStateLabels2 [挑战次数[ff0000]3[-]/3]", tuesday);
    }
}
