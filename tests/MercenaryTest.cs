// J14 mercenaries: the line-up by drag and drop (the hint's own icon), saved; a level-up refused without gold.
using Xunit;
using static Journeys;

public class MercenaryTest
{
    [Fact]
    public void AMercenaryDroppedOnASlotJoinsTheLineUpIsSavedAndALevelUpWithoutGoldIsRefused()
    {
        var data = AfterTheTutorial();
        var output = Game.Play(data, Script(Return, new[]
        {
            "click UI Root/MercenaryBtn", "wait 1",
            "drop NewGamePanel(Clone)/HightLight/MercenaryIcon NewGamePanel(Clone)/HightLight/Mercenary1",
            "show UI Root/MercenaryPanel(Clone)/MercenaryStateLabel",
            "click NewGamePanel(Clone)/HightLight/MercenaryIcon", "wait 1",
            "click NewGamePanel(Clone)/HightLight/UpgradeBtn",
            "click UI Root/MercenaryDetail(Clone)/Upgrade/UpgradeOKBtn",
            "show Tips(Clone)", "show UI Root/MercenaryDetail(Clone)/iconUI/LevelLabel",
        }));
        Assert.Contains("MercenaryStateLabel [现役佣兵 [FF7900]1[-]/3]", output);
        Assert.Contains("label [金币不足]", output);
        Assert.Contains("LevelLabel [1]", output);
        var again = Game.Play(data, Script(Return, new[] { "click UI Root/MercenaryBtn", "wait 1", "show UI Root/MercenaryPanel(Clone)/Mercenary1/NameLabel" }));
        Assert.Contains("NameLabel [女剑客]", again);
    }
}
