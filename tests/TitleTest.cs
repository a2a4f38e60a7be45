// J2 login, J3 new character and story, J33 save and reload: the title screen in scene Start, with the server stand-in.
using System.IO;
using Xunit;
using static Journeys;

public class TitleTest
{
    [Fact]
    public void RegisterThenLogInShowsTheServerList()
    {
        var output = Game.Play(Game.NewDataFolder(), Script(Register, LogIn("secret1"), new[] { "show UI Root/Start/ServerPanel" }));
        Assert.Contains("[注册成功，请登录！！]", output);
        Assert.Contains("ServerName [圣武大陆]", output);
    }

    [Fact]
    public void AccountMistakesAreRefusedWithTheirTips()
    {
        var output = Game.Play(Game.NewDataFolder(), Script(
            new[] { "wait 3", "click UI Root/Start/Login/RegistButton", "click UI Root/registBorder(Clone)/RegistButton", "show" },
            new[] { "click UI Root/registBorder(Clone)/CloseBtn" }, Register,
            new[] { "click UI Root/Start/Login/RegistButton" }, Register[2..],
            LogIn("wrong"), new[] { "show", "scene" }));
        Assert.Contains("[请输入正确的用户名和密码]", output);
        Assert.Contains("[注册失败！！]", output);
        Assert.Contains("[用户名密码错误！！]", output);
        Assert.DoesNotContain("ServerName", output);
    }

    [Fact]
    public void NewCharacterWatchesTheStoryThenTheTutorialStarts()
    {
        var output = Game.Play(Game.NewDataFolder(), Script(Register, LogIn("secret1"), NewCharacter,
            new[] { "wait 3", "show PlotPanel(Clone)" }, ReadStory(), new[] { "scene" }));
        Assert.Contains("[角色名不能小于3个字符]", output);
        Assert.Contains("[千年之前，妖魔横行人间。]", output);
        Assert.Equal("GameSceneTutorial", LastScene(output));
    }

    [Fact]
    public void TheSavedCharacterIsLoadedWhenTheClientStartsAgain()
    {
        var data = Game.NewDataFolder();
        Game.Play(data, Script(Register, LogIn("secret1"), NewCharacter, ReadStory()));
        var again = Game.Play(data, "wait 3", "click UI Root/Start/StartGame", "click UI Root/Start/Notice/NoticeBack", "wait 2", "scene");
        Assert.DoesNotContain("createAva", again);
        Assert.Equal("GameSceneTutorial", LastScene(again));
    }

    [Fact]
    public void RewardsAndPurchasesAreThereAtTheNextLoginOnThisClientAndAFreshOne()
    {
        var data = AfterTheTutorial();
        Game.Play(data, Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/Items/SevenDaySignItem(Clone)/ReceiveBtn",   // 20000 gold, 5 skill stones, 10 strengthen stones
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/Map/Shop", "wait 1",
            "click UI Root/ShopPanel(Clone)/ShopItems/ShopItem", "click UI Root/ShopPanel(Clone)/BuyPanel/BuyBtn",   // 8 skill stones, 16000 gold
            "click UI Root/ShopPanel(Clone)/EquipCompose(Clone)/EquipComposeBtn",
        }, SpendHundredDiamonds, new[]
        {
            "click UI Root/ActivityBtn", "wait 1", "click UI Root/OpenServiceAward(Clone)/AwardBtn7",
            "click UI Root/OpenServiceAward(Clone)/Page7/Items/TotalUseDiamondItem(Clone)/ReceiveBtn",   // the 100 tier: 20000 gold, chips
        }));
        var again = Game.Play(data, Script(Return, new[] { "show UI Root/gold" }));
        Directory.Delete(Path.Combine(data, "client"), true);
        var fresh = Game.Play(data, Script(new[] { "wait 3" }, LogIn("secret1"), new[]
        {
            "click UI Root/Start/StartGame", "click UI Root/Start/Notice/NoticeBack", "wait 3", "show UI Root/gold",
            "click UI Root/ForgeBtn", "wait 1", "click UI Root/ForgePanel(Clone)/item#2", "show UI Root/ForgePanel(Clone)/Strengthen/strengthItem/num",
            "click UI Root/ForgePanel(Clone)/BackBtn", "wait 1", "click UI Root/SkillBtn", "wait 1", "show UI Root/SkillsPanel(Clone)/MoneyLabel",
        }));
        Assert.Contains("gold [24000]", again);
        Assert.Contains("gold [24000]", fresh);
        Assert.Contains("num [50]", fresh);                       // 40 + the seven-day's 10
        Assert.Contains("MoneyLabel [[DEDA78]23[-]/1]", fresh);   // 10 + the seven-day's 5 + the shop's 8
    }

    [Fact]
    public void AServerThatDoesNotAnswerOffersARetry()
    {
        var output = Game.PlayWithServer(Game.NewDataFolder(), "http://127.0.0.1:9/", new[] { "wait 3", "show Dailog(Clone)" });
        Assert.Contains("text [服务器忙是否重试？]", output);
    }
}
