/*
 * Implements the NativeProxy hooks for an Android build where most queries and actions go to Java
 * through Utils.AndroidNativeCall and its typed generic form. These cover the platform name,
 * payment, the more-games check and popup, the music setting, quitting and the version name.
 * Opening URLs and reading the device identifier stay on the Unity side, and Start only runs
 * InitGame.
 */
using System.Collections.Generic;
using UnityEngine;

public class AndroidProxy : NativeProxy
{

    /// <summary>
    /// Holds eight amounts that line up by position with the eight labels in PRODUCT_LIST; the
    /// amounts differ from those in AGameProxy.
    /// </summary>
    public static string[] AMOUNT_LIST = { "30", "6", "98", "198", "298", "598", "898", "1998" };
    public static string[] PRODUCT_LIST = { "超值月卡", "60钻石", "300钻石", "680钻石", "980钻石", "1980钻石", "3280钻石", "6480钻石" };


    public AndroidProxy():base()
    {
    }

    public override void Start()
    {
        InitGame();
    }

    #region NATIVE

    public override void OpenUrl(string _url)
    {
        Application.OpenURL(_url);
    }

    public override void OpenNativeUrl(string _url)
    {
        Application.OpenURL(_url);
    }

    public override string GetPlatformString()
    {
        return Utils.AndroidNativeCall<string>("platformName");
    }

    public override string GetPlatformUid()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public override string GetNickName()
    {
        // Keeps the last five characters of the device identifier, because Remove drops the first
        // Length - 5. For example, "abcd12345" gives "Player12345".
        return "Player" + GetPlatformUid().Remove(0, GetPlatformUid().Length - 5);
    }

    public override bool Logout()
    {
        return true;
    }

    public override void RechargeGold(int _idx)
    {
        // Payment is handed entirely to Java by product index, and no result is handled here.
        Utils.AndroidNativeCall("pay", _idx);
    }

    public override bool HasMoreAppsFunc()
    {
        return true;
    }
    public override bool IsShowMoreGames()
    {
        return Utils.AndroidNativeCall<bool>("isOpenMoreGames");
    }

    public override void PopupMoreApps()
    {
        Utils.AndroidNativeCall("viewMoreGames");
    }

    public override bool isMusicEnabled()
    {
        return Utils.AndroidNativeCall<bool>("isMusicEnabled");
    }

    public override void QuitGame()
    {
        Utils.AndroidNativeCall("exitGame");
    }

    public override string GetGameVer()
    {
        return Utils.AndroidNativeCall<string>("getVName");
    }

    public override void ShowAd()
    {
        // Whether the ad call fires depends on the native platform name: it runs only when that
        // name contains a specific substring, and otherwise nothing happens.
        string platformName = GetPlatformString();
        if (platformName.Contains("酷狗"))
        {
            Utils.AndroidNativeCall("KGAdInfo");
        }
    }

    protected override void FlurryCustomEventImpl(NativeProxy.CustomEvent _type, string _param)
    {
    }
    #endregion

}
