// J28 internal force: a new character's day has no training left, so its guide's training is refused.
using Xunit;
using static Journeys;

public class InternalForceTest
{
    [Fact]
    public void TrainingIsRefusedWhenOutOfCounts()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/InternalForceBtn", "wait 1", "show UI Root/InternalForce(Clone)/levupCount",
            "click NewGamePanel(Clone)/HightLight/ResetBtn", "show Tips(Clone)", "show UI Root/InternalForce(Clone)/exp",
        }));
        Assert.Contains("levupCount [0]", output);
        Assert.Contains("今天修炼次数已用完", output);
        Assert.Contains("exp [[FF0000]0[-][99792E]/50]", output);
    }
}
