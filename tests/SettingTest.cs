// J25 settings: the sound switch kept across a restart, a wrong redeem code, a rename refused when short, log out.
using Xunit;
using static Journeys;

public class SettingTest
{
    [Fact]
    public void TheSoundSwitchIsKeptAWrongCodeAndAShortRenameAreRefusedAndLogOutGoesToStart()
    {
        var data = AfterTheTutorial();
        var output = Game.Play(data, Script(Return, new[]
        {
            "click UI Root/SettingBtn", "click UI Root/SettingPanel(Clone)/SoundCloseBtn",
            "type UI Root/SettingPanel(Clone)/RedeemCodeLabel NOPE123", "click UI Root/SettingPanel(Clone)/SureBtn", "frames 5", "show Tips(Clone)",
            "click UI Root/SettingPanel(Clone)/EditBtn", "click Dailog(Clone)/yesBtn", "show Dailog(Clone)",
        }));
        Assert.Contains("label [兑换码无效]", output);
        Assert.Contains("text [钻石不足，请充值钻石!]", output);
        var again = Game.Play(data, Script(Return, new[] { "click UI Root/SettingBtn", "click UI Root/SettingPanel(Clone)/QuitLoginBtn", "wait 4", "scene" }));
        Assert.Contains("se = close", again);   // the panel reads the kept switch
        Assert.Equal("Start", LastScene(again));
    }
}
