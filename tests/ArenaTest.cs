// J9 arena: from the hub's arena the panel shows the player's rank, tickets, the settlement countdown and three opponents
// ranked above; the weakest of them is challenged with a skill picked into the line-up, both sides fight on their own in GameSceneArena,
// the win's game-over panel shows the new rank, and back on the arena panel the server has swapped the two ranks; a second
// challenge within the cooldown is refused with its dialog, and the battle record holds the fight. Each challenge takes a
// ticket as it starts (left unfought here); with all five spent (the cooldowns paid with diamonds) the next is refused with
// the tickets-spent dialog, and its reset refused for want of diamonds. The arena-coin shop
// refuses a purchase without coins; the 21:00 settlement mails the player's coins, which buy from the shop.
using System;
using System.Text.RegularExpressions;
using Xunit;
using static Journeys;

public class ArenaTest
{
    const string Panel = "UI Root/ArenaPanel(Clone)/";
    const string Shop = Panel + "RewardShopPanel(Clone)/";
    const string Challenge = Panel + "ArenaChallengePanel(Clone)/";

    [Fact]
    public void AChallengeIsFoughtToItsEndAndTheWinSwapsTheRanks()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn",
            "click UI Root/Map/arena", "wait 1", "show " + Panel + "RankNumLabel", "show " + Panel + "CountLabel",
            "show " + Panel + "RankTimeLabel", "show " + Panel + "ArenaPlayers",
            "click " + Panel + "ArenaPlayers/ArenaPlayer#3", "wait 1", "click " + Challenge + "SkillIconBtns/ArenaSkillIconBtn", "wait 1",
            "click " + Challenge + "SelectPanel/SelectScrollView/SkillSelectIcon", "click " + Challenge + "SelectPanel/TweenBG", "wait 1",
            "show " + Challenge + "SelectPanel", "show " + Challenge + "SkillIconBtns",
            "click " + Challenge + "ArenaChallengeBtn", "wait 3", "scene", "wait 8",
            "show UI Root/GameScenePanel/AllUIPanelTA", "wait 60", "show UI Root/ArenaGameOverPanel(Clone)",
            "click UI Root/ArenaGameOverPanel(Clone)/SureBtn", "wait 3", "scene",
            "show " + Panel + "RankNumLabel", "show " + Panel + "CountLabel", "show " + Panel + "TimeBG",
            "click " + Panel + "ArenaPlayers/ArenaPlayer#3", "wait 1", "show Dailog(Clone)", "click Dailog(Clone)/noBtn",
            "show " + Challenge,
            "click " + Panel + "RecordBtn", "wait 1", "show " + Panel + "ArenaRecordPanel(Clone)/RecordList",
        }));
        Assert.Contains("RankNumLabel [6]", output);
        Assert.Contains("CountLabel [5/5]", output);
        Assert.Matches(@"RankTimeLabel \[距离结算还有：\d+时\d+分\]", output);
        Assert.Contains("no active object " + Challenge + "SelectPanel)", output);   // the picker closed
        Assert.Matches(@"NumLabel \[1\]\r?\n\s+Icon <SkillIcon3>", output);          // the skill picked into slot 1
        Assert.Contains("GameSceneArena", output);
        Assert.Matches(@"TimerLabel \[\d+ S\]", output);
        Assert.Contains("ScoreStar <ScoreWin>", output);
        Assert.Matches(@"RankLabel \[第[345]名\]", output);
        Assert.Matches(@"RankUPLabel \[上升[123]名\]", output);   // from rank 6
        Assert.Contains("EmemyHPLabel [剩余血量  0%]", output);
        Assert.Equal("WorldMap", LastScene(output));
        Assert.Matches(@"RankNumLabel \[[345]\]", output);
        Assert.Contains("CountLabel [4/5]", output);
        Assert.Matches(@"TimeLabel \[0\d:\d\d\]", output);   // the challenge's cooldown
        Assert.Matches(@"text \[距离挑战时间还有0\d:\d\d，请耐心等待！", output);
        Assert.Contains("no active object " + Challenge + ")", output);
        Assert.Matches(@"LeftLabel \[排名上升[123]名\]", output);
    }

    [Fact]
    public void WithNoTicketsLeftTheChallengeIsRefused()
    {
        // each challenge is left through the pause menu; the cooldown after the first four is paid with 50 diamonds
        string[] Challenge(bool payTheCooldown) => new[]
        {
            "click " + Panel + "ArenaPlayers/ArenaPlayer#3", "wait 1", payTheCooldown ? "click Dailog(Clone)/yesBtn" : "wait 0", "wait 1",
            "click " + ArenaTest.Challenge + "ArenaChallengeBtn", "wait 3", "click UI Root/GameScenePanel/PauseBtn",
            "click UI Root/GameScenePanel/PausePanel/ReturnToMainMenuBtn", "wait 3",
            "click UI Root/Map/arena", "wait 1", "show " + Panel + "CountLabel",
        };
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn",
        }, LevelRewards, new[] { "click UI Root/Map/arena", "wait 1" }, Challenge(false), Challenge(true), Challenge(true), Challenge(true), Challenge(true), new[]
        {
            "show UI Root/diamond", "click " + Panel + "ArenaPlayers/ArenaPlayer#3", "wait 1", "show Dailog(Clone)",
            "click Dailog(Clone)/yesBtn", "wait 1", "show Dailog(Clone)", "show " + ArenaTest.Challenge, "show UI Root/diamond",
        }));
        Assert.Contains("CountLabel [4/5]", output);                         // the ticket goes at the start, won or not
        Assert.Contains("CountLabel [0/5]", output);
        Assert.Contains("竞技场次数已用完！ \n是否花费200钻石重置次数？", output.Replace("\r", ""));
        Assert.Contains("text [钻石不足，请充值钻石!]", output);               // 350 - 4 x 50 left: short of the 200
        Assert.Equal(2, Regex.Matches(output, @"diamond \[150\]").Count);  // the refusal took nothing
        Assert.Contains("no active object " + ArenaTest.Challenge + ")", output);
    }

    [Fact]
    public void TheShopRefusesWithoutArenaCoinsAndBuysWithTheSettlementsCoins()
    {
        var data = AfterTheTutorial();
        var refused = Game.Play(data, Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn",
            "click UI Root/Map/arena", "wait 1", "click " + Panel + "RewardBtn", "wait 1", "show " + Shop + "ArenaLabel",
            "click " + Shop + "ShopItems/ShopItem", "click " + Shop + "BuyPanel/BuyBtn", "show Tips(Clone)",
        }));
        Assert.Contains("ArenaLabel [0]", refused);
        Assert.Contains("label [竞技币不足]", refused);

        // the next day after 21:00: the settlement has mailed the rank's arena coins (rank 6: 300)
        var after = DateTimeOffset.UtcNow.ToOffset(TimeSpan.FromHours(8)).Date.AddDays(1).ToString("yyyy-MM-dd") + "T21:05:00+08:00";
        const string mail = "UI Root/EmailPanel(Clone)/";
        var bought = Game.PlayAt(data, after, Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "wait 10",
            "click UI Root/EmailBtn", "wait 1", "click " + mail + "EmailItems/EmailItem#3", "click " + mail + "ReceiveBtn", "wait 1",
            "show " + mail + "EquipCompose(Clone)", "click " + mail + "EquipCompose(Clone)/EquipComposeBtn", "click " + mail + "BackBtn",
            "click UI Root/Map/arena", "wait 1", "click " + Panel + "RewardBtn", "wait 1", "show " + Shop + "ArenaLabel",
            "click " + Shop + "ShopItems/ShopItem", "click " + Shop + "BuyPanel/BuyBtn", "wait 1",
            "show " + Shop + "EquipCompose(Clone)", "click " + Shop + "EquipCompose(Clone)/EquipComposeBtn", "show " + Shop + "ArenaLabel",
        }));
        Assert.Contains("NameLabel [[0dfaff]竞技币[-] [DEDA78]X 300[-]]", bought);
        Assert.Contains("ArenaLabel [300]", bought);
        var item = Regex.Match(bought, @"NameLabel \[\[0dfaff\]技能石\[-\] \[DEDA78\]X (\d+)\[-\]\]");   // skill stones at 20 coins each
        Assert.True(item.Success, bought);
        Assert.Contains("ArenaLabel [" + (300 - 20 * int.Parse(item.Groups[1].Value)) + "]", bought);
    }
}
