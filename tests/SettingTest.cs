// J25 settings: the sound switch kept across a restart, a redeem code paid once and a wrong one refused, a rename refused
// when short, log out.
using Xunit;
using static Journeys;

public class SettingTest
{
    [Fact]
    public void TheSoundSwitchIsKeptACodePaysOnceAShortRenameIsRefusedAndLogOutGoesToStart()
    {
        var data = AfterTheTutorial();
        var output = Game.Play(data, Script(Return, new[]
        {
            "click UI Root/SettingBtn", "click UI Root/SettingPanel(Clone)/SoundCloseBtn",
            "type UI Root/SettingPanel(Clone)/RedeemCodeLabel NOPE123", "click UI Root/SettingPanel(Clone)/SureBtn", "frames 5", "show Tips(Clone)",
            "wait 2", "type UI Root/SettingPanel(Clone)/RedeemCodeLabel WELCOME", "click UI Root/SettingPanel(Clone)/SureBtn", "frames 5", "show Tips(Clone)",
            "wait 2", "click UI Root/SettingPanel(Clone)/SureBtn", "frames 5", "show Tips(Clone)",
            "click UI Root/SettingPanel(Clone)/EditBtn", "click Dailog(Clone)/yesBtn", "show Dailog(Clone)",
        }));
        Assert.Contains("label [兑换码无效]", output);
        Assert.Contains("label [兑换成功，道具将会通过邮件发送！]", output);   // the server's gift code pays once
        Assert.Contains("label [此礼包兑换码已经使用过]", output);
        Assert.Contains("text [钻石不足，请充值钻石!]", output);
        var again = Game.Play(data, Script(Return, new[] { "click UI Root/SettingBtn", "click UI Root/SettingPanel(Clone)/QuitLoginBtn", "wait 4", "scene" }));
        Assert.Contains("se = close", again);   // the panel reads the kept switch
        Assert.Equal("Start", LastScene(again));
    }
}
