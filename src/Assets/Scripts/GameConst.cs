using System;

public static class GameConst
{
    public const string GameVersion = "1.0.16";

    public const string PlatformGeneral = "General";
    public const string PlatformGooglePlay = "GooglePlay";
    public const string PlatformBlackBerry = "BlackBerry";
    public const string PlatformQQ = "QQ";
    public const string PlatformAppStore = "AppStore";
    public const string PlatformPlayCN = "PlayCN";
    public const string PlatformAndroid = "Android";
    public const string PlatformChinaMobile = "ChinaMobile";
    public const string PlatformChinaUnicom = "ChinaUnicom";
    public const string PlatformLumi = "Lumi";
    public const string PlatformAGame = "AGame";
    public const string PlatformWideAndroid = "WideAndroid";
    public const string PlatformEJieAndroid = "EJieAndroid";

    //渠道：设置项（环境变量 GAME_PLATFORM），默认 General（EditorProxy）
    public static string Platform { get { return Environment.GetEnvironmentVariable("GAME_PLATFORM") ?? PlatformGeneral; } }
}
