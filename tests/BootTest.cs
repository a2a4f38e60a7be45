// J1 Boot and J32 platform bridge: scene Start, Starter and the services Globals.Init brings up.
using System;
using UnityEngine;
using Xunit;

public class BootTest
{
    [Fact]
    public void BootBringsUpTheServicesAndTables()
    {
        Assert.Equal("Start", Game.Run("scene").Trim());
        Assert.IsType<EditorProxy>(Singleton<Globals>.Instance.MNativeProxy);
        Assert.NotNull(AudioTools.instance.GetAudioManager());
        Assert.NotNull(TipTools.dailogPrefab);
        Assert.NotNull(GameObject.Find("MainThread(Clone)").GetComponent<GameMainThread>());
        Assert.NotNull(NoviceGuide.NoviceGuideGameObject);
        Assert.NotEmpty(GameDB.GetAllNames());
        Assert.NotNull(GameDB.GetSettings());
        Assert.Contains("GameVer [" + GameConst.GameVersion + "]", Game.Run("show Starter"));
        Assert.Contains("VerLabel [" + GameConst.GameVersion + "]", Game.Run("show UI Root/Start"));
        Assert.DoesNotContain("Exception: ", Game.BootLog);
    }

    [Fact]
    public void ClickingTheCoverHidesIt()
    {
        Game.Run("show Starter/CoverObj");
        Assert.Contains("no active object", Game.Run("click Starter/CoverObj", "show Starter/CoverObj"));
    }

    [Theory]
    [InlineData(0, "支付超时!")]
    [InlineData(2, "支付失败!")]
    [InlineData(3, "取消支付")]
    [InlineData(7, "支付失败!")]
    public void PayResultShowsEachStatus(int status, string shown)
    {
        Game.Run();
        Singleton<Globals>.Instance.MStarter.payResult("{\"status\":" + status + ",\"code\":1}");
        Assert.Contains("[" + shown + "]", Game.Run("show Canvas"));
    }

    [Fact]
    public void DialogButtonsCloseTheDialogAndCallBack()
    {
        Game.Run();
        string answer = null;
        Singleton<Globals>.Instance.MStarter.ShowYesNoDialog("continue?", () => answer = "yes", () => answer = "no");
        Assert.Contains("Prompt [continue?]", Game.Run("show Canvas"));
        Game.Run("click Canvas/DlgPrefab(Clone)/NoBtn");
        Assert.Equal("no", answer);
        Assert.DoesNotContain("continue?", Game.Run("show Canvas"));
    }

    [Fact]
    public void PlatformSettingPicksTheProxyAndItsCallsReachTheDevice()
    {
        Game.Run();
        Environment.SetEnvironmentVariable("GAME_PLATFORM", GameConst.PlatformAGame);
        try
        {
            var proxy = NativeProxy.LoadPlatformProxy(new GameObject("sdk"));
            Assert.IsType<AGameProxy>(proxy);
            proxy.Login();
            Assert.Contains(AndroidJavaObject.calls, c => c.EndsWith(".Login()"));
            // the SDK answers through UnitySendMessage: the login reaches UIStart and the server
            proxy.gameObject.SendMessage("LoginCallBack", "sdk-user|token1");
            Assert.Contains("ServerPanel", Game.Run("wait 1", "show UI Root/Start"));
            Assert.Equal("sdk-user", (string)Singleton<PlayerData>.Instance.uid);
        }
        finally { Environment.SetEnvironmentVariable("GAME_PLATFORM", null); }
    }

    public class NamesConfig : ConfigBase { [Config("")] public System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>(); }

    [Fact]
    public void ConfigTableLoadsAListOfStrings()
    {
        var table = ConfigBase.GetConfigListFormData<NamesConfig>("[{\"_id\":1,\"names\":[\"a\",\"b\"]}]");
        Assert.Equal(new[] { "a", "b" }, ((NamesConfig)table[1]).names);
    }
}
