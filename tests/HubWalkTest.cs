// After the tutorial a fresh player follows the hub's hints (the character's level-up, the Battle button to
// level 1-1 and its win, the chest the win gave), then every hub button opens its panel and the panel's back button
// brings the hub back. VIPBtn has no panel in the code (the FSM has no VIP state) and is not walked.
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Journeys;

public class HubWalkTest
{
    /// <summary>The hints in the order they come: each highlighted button is clicked where the hint lifted it.</summary>
    static readonly string[] Hints =
    {
        "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "wait 3",
        // PlayerGuide: the character panel's level-up, finished at once for diamonds, then back
        "click UI Root/FigureBtn",
        "click NewGamePanel(Clone)/HightLight/UpgradeBtn",
        "click NewGamePanel(Clone)/HightLight/OKBtn",
        "click UI Root/PlayerPanel(Clone)/TimeState/OneKeyPracticeBtn", "click Dailog(Clone)/yesBtn", "wait 1",
        "click NewGamePanel(Clone)/HightLight/BackBtn", "wait 3",
        // Battle: the campaign's first level, won
        "click NewGamePanel(Clone)/HightLight/Battle", "wait 1",
        "click NewGamePanel(Clone)/HightLight/Map1",
        "click NewGamePanel(Clone)/HightLight/Level1",
        "click NewGamePanel(Clone)/HightLight/ChallengesBtn", "wait 1",
    };

    /// <summary>OpenBox: the win's chest is tapped away, the hub lifts the chest, a tap starts it, a second opens it free.</summary>
    static readonly string[] Chest =
    {
        "click UI Root/GameOverScore(Clone)/MerPuzzlePanel/Close",
        "click UI Root/GameOverScore(Clone)/BoxPanel", "wait 6",
        "show NewGamePanel(Clone)/UIRoot",
        "click NewGamePanel(Clone)/HightLight/TreasureItem(Clone)",
        "click NewGamePanel(Clone)/HightLight/TreasureItem(Clone)",
        "click Dailog(Clone)/sureBtn", "wait 1",
        "click UI Root/TreasurePanel/TreasureOpen(Clone)/TreasureOpenBtn",
        "click UI Root/TreasurePanel/TreasureOpen(Clone)/TreasureOpenBtn",
        "click UI Root/TreasurePanel/TreasureOpen(Clone)/TreasureOpenBtn", "wait 3",
    };

    /// <summary>Each hub button, the panel it opens and the button that closes it.</summary>
    static readonly string[][] Walk =
    {
        new[] { "ActivityBtn", "OpenServiceAward", "BackBtn" },
        new[] { "DiamondAddBtn", "RechargeStorePanel", "BackBtn" },
        new[] { "GoldAddBtn", "DiamondToGold", "CloseBtn" },
        new[] { "RankBtn", "RankPanel", "BackBtn" },
        new[] { "FruitBtn", "FruitLuckDraw", "BackBtn" },
        new[] { "ExercisesBtn", "Exercises", "BackBtn" },
        new[] { "FigureBtn", "PlayerPanel", "BackBtn" },
        new[] { "PlayerIcon", "PlayerPanel", "BackBtn" },
        new[] { "SkillBtn", "SkillsPanel", "BackBtn" },
        new[] { "ExquipmentBtn", "EquipPanel", "BackBtn" },
        new[] { "MercenaryBtn", "MercenaryPanel", "BackBtn" },
        new[] { "FightingSpiritBtn", "FightingSpirit", "BackBtn" },
        new[] { "InternalForceBtn", "InternalForce", "BackBtn" },
        new[] { "ForgeBtn", "ForgePanel", "BackBtn" },
        new[] { "AchievementBtn", "GameAchievement", "BackBtn" },
        new[] { "TaskBtn", "TaskPanel", "BackBtn" },
        new[] { "MercenaryShopBtn", "MercenaryShop", "BackBtn" },
        new[] { "EnergyAddBtn", "EnergyPanel", "BackBtn" },
        new[] { "Map/Shop", "ShopPanel", "BackBtn" },
        new[] { "SettingBtn", "SettingPanel", "BackBtn" },
        new[] { "EmailBtn", "EmailPanel", "BackBtn" },
        new[] { "PechargeStoreBtn", "RechargeStorePanel", "BackBtn" },
        new[] { "Map/raids", "InstanceZones", "BackBtn" },
        new[] { "Battle", "BattlePanel", "BackBtn" },
        new[] { "Map/Forging house", "LuckDraw", "BackBtn" },
        new[] { "Map/arena", "ArenaPanel", "BackBtn" },
        new[] { "SignRewardBtn", "SignRewardPanel", "BackBtn" },
    };

    static IEnumerable<string> Buttons()
    {
        foreach (var w in Walk)
        {
            var panel = "UI Root/" + w[1] + "(Clone)";
            foreach (var c in new[] { "click UI Root/" + w[0], "wait 1", "show " + panel + "/" + w[2], "click " + panel + "/" + w[2], "wait 1", "show " + panel })
                yield return c;
        }
    }

    [Fact]
    public void AfterTheHintsEveryHubButtonOpensItsPanelAndItsBackButtonBringsTheHubBack()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, Hints, Fight(8), Chest, Buttons(), new[] { "show UI Root/FigureBtn" }));
        Assert.Contains("tipLabel [点击后，一段时间后可开启宝箱。", output);   // the chest's hint came after the win
        int at = 0;
        foreach (var w in Walk)
        {
            // the panel's back button showed (the panel was open), then the panel was gone
            at = output.IndexOf("\n" + w[2] + "\n", at);
            Assert.True(at >= 0, w[0] + " did not open " + w[1]);
            at = output.IndexOf("(no active object UI Root/" + w[1] + "(Clone))", at);
            Assert.True(at >= 0, w[1] + " did not close");
        }
        Assert.Contains("\nFigureBtn\n", output.Substring(at));   // the hub is there at the end
        Assert.DoesNotContain("bad command: click", output);
    }
}
