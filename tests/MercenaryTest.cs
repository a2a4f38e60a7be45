// J14 mercenaries: the line-up by drag and drop (the hint's own icon), saved; a level-up refused without gold, then paid
// with the gold won in level 1-1.
using Xunit;
using static Journeys;

public class MercenaryTest
{
    const string Detail = "UI Root/MercenaryDetail(Clone)/";

    /// <summary>The mercenary hint: 女剑客 dropped on the first slot, her detail opened, its level-up tried.</summary>
    static readonly string[] HintedLevelUp =
    {
        "click UI Root/MercenaryBtn", "wait 1",
        "drop NewGamePanel(Clone)/HightLight/MercenaryIcon NewGamePanel(Clone)/HightLight/Mercenary1",
        "show UI Root/MercenaryPanel(Clone)/MercenaryStateLabel",
        "click NewGamePanel(Clone)/HightLight/MercenaryIcon", "wait 1",
        "click NewGamePanel(Clone)/HightLight/UpgradeBtn", "show " + Detail + "Upgrade/NeedLabel",
        "click " + Detail + "Upgrade/UpgradeOKBtn",
        "show Tips(Clone)", "show " + Detail + "iconUI/LevelLabel", "show " + Detail + "AllGoldLabel",
    };

    [Fact]
    public void AMercenaryDroppedOnASlotJoinsTheLineUpAndIsSaved()
    {
        var data = AfterTheTutorial();
        var output = Game.Play(data, Script(Return, HintedLevelUp));
        Assert.Contains("MercenaryStateLabel [现役佣兵 [FF7900]1[-]/3]", output);
        var again = Game.Play(data, Script(Return, new[] { "click UI Root/MercenaryBtn", "wait 1", "show UI Root/MercenaryPanel(Clone)/Mercenary1/NameLabel" }));
        Assert.Contains("NameLabel [女剑客]", again);
    }

    [Fact]
    public void ALevelUpIsRefusedWithoutGoldAndSpendsTheGoldWonInBattle()
    {
        var data = AfterTheTutorial();
        // a fresh player has no gold: the hint's level-up (500 gold) is refused
        var refused = Game.Play(data, Script(Return, HintedLevelUp));
        Assert.Contains("NeedLabel [500]", refused);
        Assert.Contains("label [金币不足]", refused);
        Assert.Contains("LevelLabel [1]", refused);
        Assert.Contains("AllGoldLabel [0]", refused);
        // level 1-1 won pays 600 gold; her level-up then takes 500 of it
        var paid = Game.Play(data, Script(Return, CampaignTest.ToLevel1, Fight(8), CampaignTest.Won, new[]
        {
            "click UI Root/GameOverScore(Clone)/SureBtn", "wait 3", "click UI Root/BattlePanel(Clone)/BackBtn", "wait 1",
            // her detail, opened from the line-up list; the unfinished mercenary hint still lifts its UpgradeBtn
            "click UI Root/MercenaryBtn", "wait 1", "click UI Root/MercenaryPanel(Clone)/MercenaryGrid/MercenaryIcon", "wait 1",
            "show " + Detail + "AllGoldLabel", "show " + Detail + "iconUI/LevelLabel",
            "click NewGamePanel(Clone)/HightLight/UpgradeBtn", "click " + Detail + "Upgrade/UpgradeOKBtn",
            "show Tips(Clone)", "show " + Detail + "AllGoldLabel", "show " + Detail + "iconUI/LevelLabel",
            "click " + Detail + "BackBtn", "wait 1", "click UI Root/MercenaryPanel(Clone)/BackBtn", "wait 1", "show UI Root/gold",
        }));
        Assert.Contains("GetGoldLabel [600]", paid);
        Assert.Contains("AllGoldLabel [600]", paid);
        Assert.Contains("label [升级成功]", paid);
        Assert.Contains("AllGoldLabel [100]", paid);
        Assert.Contains("LevelLabel [2]", paid);
        Assert.Contains("gold [100]", paid);
        var again = Game.Play(data, Script(Return, new[] { "show UI Root/gold", "click UI Root/MercenaryBtn", "wait 1", "show UI Root/MercenaryPanel(Clone)/Mercenary1/LevelLabel" }));
        Assert.Contains("gold [100]", again);
        Assert.Contains("LevelLabel [2]", again);
    }
}
