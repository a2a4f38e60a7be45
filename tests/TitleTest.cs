// J2 login, J3 new character and story, J33 save and reload: the title screen in scene Start, with the server stand-in.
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
    public void AServerThatDoesNotAnswerOffersARetry()
    {
        var output = Game.PlayWithServer(Game.NewDataFolder(), "http://127.0.0.1:9/", new[] { "wait 3", "show Dailog(Clone)" });
        Assert.Contains("text [服务器忙是否重试？]", output);
    }
}
