// J13 exercises: a secret book is practised and finished at once for diamonds, another's skills say when they open,
// and the first book is advanced with its chips, the next advance refused without enough of them.
using Xunit;
using static Journeys;

public class ExercisesTest
{
    const string Panel = "UI Root/Exercises(Clone)/";

    [Fact]
    public void ABookPractisedAndFinishedForADiamondRisesAndIsAdvancedWithItsChips()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "wait 3",
            "click UI Root/ExercisesBtn", "wait 1",
            "click " + Panel + "ExercisesItems/ExercisesItem/PracticeBtn", "show " + Panel + "ExercisesItems/ExercisesItem",
            "click " + Panel + "ExercisesItems/ExercisesItem/State/OneKeyPracticeBtn", "show Dailog(Clone)/text",
            "click Dailog(Clone)/yesBtn", "show Tips(Clone)", "show " + Panel + "ExercisesItems/ExercisesItem/LevelLabel", "wait 3",
            "click " + Panel + "ExercisesItems/ExercisesItem#2", "show " + Panel + "NameLabel", "show " + Panel + "SkillItems",
            "click " + Panel + "ExercisesItems/ExercisesItem", "show " + Panel + "Advanced/IconCountLabel",
            "click " + Panel + "Advanced/AdvancedBtn", "show Tips(Clone)", "show " + Panel + "Advanced/IconCountLabel",
            "wait 2", "click " + Panel + "Advanced/AdvancedBtn", "show Tips(Clone)",
            "click " + Panel + "BackBtn", "wait 1", "show UI Root/diamond",
        }));
        Assert.Matches(@"TimeLabel \[(1分0秒|0分5\d秒)\]", output);   // practising: a minute left (the timer ticks in real seconds)
        Assert.Contains("text [一键升级秘籍  需要耗费 1 钻石]", output);
        Assert.Contains("label [恭喜！基础心法升级到2级]", output);
        Assert.Contains("LevelLabel [LV2]", output);
        Assert.Contains("NameLabel [铁布衫]", output);
        Assert.Contains("LevelLabel [秘籍4级开启]", output);           // its skill opens at the book's level 4
        Assert.Contains("IconCountLabel [[DEDA78]30[-]/20]", output);
        Assert.Contains("label [秘籍进阶成功]", output);
        Assert.Contains("IconCountLabel [[FF0000]10[-]/50]", output);
        Assert.Contains("label [碎片不足]", output);                   // the next advance wants 50
        Assert.Contains("diamond [99]", output);
    }
}
