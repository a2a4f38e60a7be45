// J11, J13 timed: the guided level-up and a book's practice begun at one server time have finished on a start an hour
// later: the panel says so, the level-up is taken (the title and the stats rise, the next one starts), the book is a level up.
using Xunit;
using static Journeys;

public class CultivationTest
{
    const string Player = "UI Root/PlayerPanel(Clone)/";
    const string Book = "UI Root/Exercises(Clone)/ExercisesItems/ExercisesItem";

    [Fact]
    public void ALevelUpAndAPracticeBegunFinishAfterTheirTimeOnTheNextStart()
    {
        var data = AfterTheTutorial();
        var begun = Game.PlayAt(data, "2030-01-10T12:05:00+08:00", Script(Return, new[]
        {
            "click UI Root/FigureBtn", "click NewGamePanel(Clone)/HightLight/UpgradeBtn", "show " + Player + "Upgrade/timeLabel",
            "click NewGamePanel(Clone)/HightLight/OKBtn", "show " + Player + "TimeState", "click NewGamePanel(Clone)/HightLight/BackBtn", "wait 1",
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "wait 3",
            "click UI Root/ExercisesBtn", "wait 1", "click " + Book + "/PracticeBtn", "show " + Book,
            "click UI Root/Exercises(Clone)/BackBtn", "wait 1",
        }));
        Assert.Contains("timeLabel [耗时 :16分0秒]", begun);   // the level-up takes 16 minutes
        Assert.Contains("TimeState\n  OneKeyPracticeBtn", begun);   // it runs
        Assert.Contains("\n  State\n    OneKeyPracticeBtn", begun);    // the book's practice (a minute) runs

        var later = Game.PlayAt(data, "2030-01-10T13:05:00+08:00", Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "wait 2",
            "sleep 1.5",   // the timers finish on the game's timer thread, which ticks in real seconds
            "click UI Root/FigureBtn", "wait 1", "show Tips(Clone)", "show " + Player + "times",
            "click " + Player + "UpgradeBtn", "click " + Player + "Upgrade/OKBtn", "wait 1",
            "show " + Player + "LevelLabel", "show " + Player + "proUI/hp", "show " + Player + "TimeState",
            "click " + Player + "BackBtn", "wait 1",
            "click UI Root/ExercisesBtn", "wait 0.5", "show Tips(Clone)", "show " + Book + "/LevelLabel",
        }));
        Assert.Contains("label [修炼完成]", later);
        Assert.Contains("times []", later);
        Assert.Contains("LevelLabel [元婴一层]", later);
        Assert.Contains("hp [4538]", later);              // 4410, the level's 80 and the book's second level
        Assert.Contains("TimeState\n  OneKeyPracticeBtn", later);   // the next level-up runs
        Assert.Contains("label [恭喜！基础心法升级到2级]", later);
        Assert.Contains("LevelLabel [LV2]", later);
    }
}
