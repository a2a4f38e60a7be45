// J6 campaign map and J7 stage battle: from the hub's Battle button (its guide leads to map 1, level 1, challenge) into
// GameScene2D, fought with the joystick and the attack button, to the win or lose panel; refusals; the three-star sweep.
using System.Linq;
using Xunit;
using static Journeys;

public class CampaignTest
{
    const string Panel = "UI Root/BattlePanel(Clone)/";

    /// <summary>The guided way from the hub to level 1-1's challenge.</summary>
    internal static readonly string[] ToLevel1 =
    {
        "click UI Root/SevenDaySignPanel(Clone)/BackBtn",
        "click UI Root/Battle", "wait 1",
        "click NewGamePanel(Clone)/HightLight/Map1",
        "click NewGamePanel(Clone)/HightLight/Level1",
        "click NewGamePanel(Clone)/HightLight/ChallengesBtn", "wait 1",
    };

    internal static readonly string[] Won = { "click UI Root/GameOverScore(Clone)/MerPuzzlePanel/Close", "show UI Root/GameOverScore(Clone)" };

    [Fact]
    public void ALevelEnteredFromTheCampaignMapIsWonAndItsStarsAndRewardsAreSaved()
    {
        var data = AfterTheTutorial();
        var output = Game.Play(data, Script(Return, ToLevel1, new[] { "scene" }, Fight(8), Won,
            new[] { "click UI Root/GameOverScore(Clone)/SureBtn", "wait 3", "scene" }));
        Assert.Contains("GameScene2D", output);
        Assert.Contains("ScoreStar <ScoreStar3>", output);
        Assert.Contains("GetGoldLabel [600]", output);
        Assert.Contains("KillsCountsLabel [4]", output);
        Assert.Equal("WorldMap", LastScene(output));
        // saved on the server: logging in again shows the gold, the level's three stars and the energy spent
        var again = Game.Play(data, Script(Return, new[] { "show UI Root/gold", "show UI Root/power",
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/Battle", "wait 1", "click " + Panel + "Map1",
            "show " + Panel + "MapLevelBtns/Map1Levels/Level1" }));
        Assert.Contains("gold [600]", again);
        Assert.Contains("power [114]", again);
        Assert.Contains("MyStars2", again);
    }

    [Fact]
    public void OnAutoFromItsStartTheLevelIsWonAndPausesThrowNothing()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[] { "pause", "resume" }, ToLevel1,
            new[] { "click UI Root/GameScenePanel/AutoBtn", "pause", "resume", "wait 40", "show UI Root/GameOverScore(Clone)" }));
        Assert.Contains("自动战斗", output);
        Assert.Contains("GetGoldLabel [600]", output);   // the player walked on to each group and won
    }

    [Fact]
    public void WhenTimeRunsOutThePlayerLosesAndRevives()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, ToLevel1, new[]
        {
            "wait 185", "show UI Root/GameLose(Clone)",
            "show NewGamePanel(Clone)", "click NewGamePanel(Clone)/HightLight/ReviveBtn", "show Tips(Clone)", "show UI Root/GameScenePanel/MapTimeLabel",
        }));
        Assert.Contains("GameLose(Clone)", output);
        Assert.Contains("DiamondLabel [0 (免费复活3次)]", output);
        Assert.Contains("tipLabel [点击复活", output);   // the revive guide
        Assert.Contains("英雄满血复活，当前还可以复活2次", output);
        Assert.Contains("MapTimeLabel [第1-1关  ", output);   // the clock starts again
        Assert.DoesNotContain("MapTimeLabel [第1-1关  0分0秒]", output);
    }

    [Fact]
    public void ALockedLevelAndALevelWithoutEnergyAreRefused()
    {
        // a win (6 energy), ten sweeps (the ten tickets), then again and again until the 120 energy are spent
        var replays = Enumerable.Range(0, 9).SelectMany(_ => new[] { "click UI Root/GameOverScore(Clone)/AgainBtn", "wait 1" }.Concat(Fight(8)).Concat(new[] { "click UI Root/GameOverScore(Clone)/MerPuzzlePanel/Close" }));
        var sweeps = Enumerable.Range(0, 10).SelectMany(_ => new[] { "click " + Panel + "MapShows/ThreeStarsBtn", "click " + Panel + "mopup/SureBtn" });
        var output = Game.Play(AfterTheTutorial(), Script(Return, ToLevel1, Fight(8), Won,
            new[] { "click UI Root/GameOverScore(Clone)/SureBtn", "wait 3", "click " + Panel + "MapLevelBtns/Map1Levels/Level3", "show Tips(Clone)", "wait 3",
                "click " + Panel + "MapLevelBtns/Map1Levels/Level1" },
            sweeps, new[] { "click " + Panel + "MapShows/ChallengesBtn", "wait 1" }, Fight(8), new[] { "click UI Root/GameOverScore(Clone)/MerPuzzlePanel/Close" }, replays,
            new[] { "click UI Root/GameOverScore(Clone)/SureBtn", "wait 3", "click " + Panel + "MapLevelBtns/Map1Levels/Level1",
                "show " + Panel + "MapShows/EnergyLabel", "click " + Panel + "MapShows/ChallengesBtn", "show Tips(Clone)", "scene" }));
        Assert.Contains("label [无法挑战，请挑战当前关卡。]", output);
        Assert.Contains("EnergyLabel [[FF0000]0[-][DEDA78]/6]", output);
        Assert.Contains("label [体力不足。]", output);
        Assert.Equal("WorldMap", LastScene(output));
    }

    [Fact]
    public void AThreeStarLevelsSweepPaysOut()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, ToLevel1, Fight(8), Won, new[]
        {
            "click UI Root/GameOverScore(Clone)/SureBtn", "wait 3", "click " + Panel + "MapLevelBtns/Map1Levels/Level1",
            "show " + Panel + "MapShows/mopUpTickt", "click " + Panel + "MapShows/ThreeStarsBtn", "wait 1", "show " + Panel + "mopup",
            "click " + Panel + "mopup/SureBtn", "show " + Panel + "MapShows", "click " + Panel + "MapShows/MapShowsBackBtn", "show " + Panel + "GoldLabel",
        }));
        Assert.Contains("mopUpTickt [10]", output);
        Assert.Contains("goldNum [600]", output);
        Assert.Contains("mopUpTickt [9]", output);
        Assert.Contains("EnergyLabel [[DEDA78]108[-][DEDA78]/6]", output);
        Assert.Contains("GoldLabel [1200]", output);
    }

    [Fact]
    public void AMercenaryInTheLineUpFightsBesideThePlayer()
    {
        // the mercenary hint's drop puts 女剑客 (2Woman) in the line-up; in level 1-1, while the player stands still, she runs at
        // the first wave (flower sticks only) and attacks it: her attack effect shows
        var watch = Enumerable.Range(0, 12).SelectMany(_ => new[] { "wait 1", "show SceneManager/2Woman_Attack1(Clone)" });
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/MercenaryBtn", "wait 1",
            "drop NewGamePanel(Clone)/HightLight/MercenaryIcon NewGamePanel(Clone)/HightLight/Mercenary1",
            "click UI Root/MercenaryPanel(Clone)/BackBtn", "wait 1",
        }, ToLevel1, new[] { "show UI Root/GameScenePanel/MercenaryIcons" }, watch));
        Assert.Contains("Icon <2Woman>", output);   // her HUD icon
        Assert.Contains("\n2Woman_Attack1(Clone) @", output);
    }

    [Fact]
    public void AChipsSourceGoesToTheLevelThatDropsIt()
    {
        const string Equip = "UI Root/EquipPanel(Clone)/";
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/ExquipmentBtn", "wait 1",
            "click " + Equip + "Weapon", "click " + Equip + "AdvancedBtn", "click " + Equip + "Advanced/ChipAddBtn", "wait 1",
            "show " + Equip + "ClipPathway(Clone)", "click " + Equip + "ClipPathway(Clone)/ClipPathwayItems/ClipPathwayItem(Clone)#1/GoBtn", "wait 1",
            "show " + Equip + "BattlePanel(Clone)/MapShows",
        }));
        Assert.Contains("TitleLabel [青铜武器碎片]", output);
        Assert.Contains("NameLabel [精英1-7（精英关卡）]", output);
        Assert.Contains("TitleLabel [1-1]", output);   // the level's page, its drops: the chip
        Assert.Contains("NameLabel [[b9ff00]青铜武器碎片[-]]", output);
    }
}
