// J28 internal force: a new character's day has no training left, so its guide's training is refused; on a later server day
// (past the 5 o'clock reset) the day's ten trainings raise the seal's exp and level by ForceConfig until refused; the next
// date before 5 o'clock brings no new counts.
using Xunit;
using static Journeys;

public class InternalForceTest
{
    const string Panel = "UI Root/InternalForce(Clone)/";

    [Fact]
    public void TrainingIsRefusedWhenOutOfCounts()
    {
        var data = AfterTheTutorial();
        var output = Game.Play(data, Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/InternalForceBtn", "wait 1", "show UI Root/InternalForce(Clone)/levupCount",
            "click NewGamePanel(Clone)/HightLight/ResetBtn", "show Tips(Clone)", "show UI Root/InternalForce(Clone)/exp",
            "wait 2", "click NewGamePanel(Clone)/HightLight/BackBtn", "wait 1",   // the guide ends on its back button
        }));
        Assert.Contains("levupCount [0]", output);
        Assert.Contains("今天修炼次数已用完", output);
        Assert.Contains("exp [[FF0000]0[-][99792E]/50]", output);

        // a later day past the reset hour: ten counts; each training adds 10 exp, the 5th fills the 50 of seal 1 (seal 2, its time 3)
        var train = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 10; i++) train.Add("click " + Panel + "ResetBtn");
        var day = Game.PlayAt(data, "2030-01-08T06:00:00+08:00", Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/InternalForceBtn", "wait 1", "show " + Panel + "levupCount",
            "click " + Panel + "ResetBtn", "show " + Panel + "exp", "click " + Panel + "ForceBtn", "show " + Panel + "Force", "click " + Panel + "Force/ForceBG",
        }, train, new[] { "show " + Panel, "show Tips(Clone)", "click " + Panel + "BackBtn", "wait 1" }));
        Assert.Contains("levupCount [10]", day);
        Assert.Contains("exp [[FF0000]10[-][99792E]/50]", day);
        Assert.Contains("ForceBG", day);
        Assert.Contains("levupCount [0]", day);
        Assert.Contains("exp [[FF0000]50[-][99792E]/100]", day);
        Assert.Contains("ForceIcon <ForceIcon2>", day);
        Assert.Contains("lockTime [3]", day);
        Assert.Contains("今天修炼次数已用完", day);

        // the next date, but before 5 o'clock: a new day, the counts not yet back
        var early = Game.PlayAt(data, "2030-01-09T04:00:00+08:00", Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/InternalForceBtn", "wait 1", "show " + Panel + "levupCount",
        }));
        Assert.Contains("新的一天", early);
        Assert.Contains("levupCount [0]", early);
    }
}
