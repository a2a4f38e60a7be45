// J11 character panel: the first hint's level-up, finished at once for diamonds; the title and the stats rise.
using Xunit;
using static Journeys;

public class CharacterTest
{
    [Fact]
    public void TheGuidedLevelUpFinishedForDiamondsRaisesTheTitleAndTheStats()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/FigureBtn", "show UI Root/PlayerPanel(Clone)/proUI/hp",
            "click NewGamePanel(Clone)/HightLight/UpgradeBtn", "show UI Root/PlayerPanel(Clone)/Upgrade",
            "click NewGamePanel(Clone)/HightLight/OKBtn", "show UI Root/PlayerPanel(Clone)/DiamondLabel",
            "click UI Root/PlayerPanel(Clone)/TimeState/OneKeyPracticeBtn", "show Dailog(Clone)/text",
            "click Dailog(Clone)/yesBtn", "show Tips(Clone)", "wait 1",
            "show UI Root/PlayerPanel(Clone)/LevelLabel", "show UI Root/PlayerPanel(Clone)/proUI/hp",
        }));
        Assert.Contains("hp [4410]", output);
        Assert.Contains("nextLevelLabel [元婴一层]", output);   // the upgrade dialog's next title
        Assert.Contains("text [是否花费6钻石一键升级？]", output);
        Assert.Contains("label [晋升为元婴一层！]", output);
        Assert.Contains("LevelLabel [元婴一层]", output);
        Assert.Contains("hp [4490]", output);
    }
}
