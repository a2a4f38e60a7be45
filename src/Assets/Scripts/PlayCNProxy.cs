/*
 * Platform proxy for an Android store build: URLs open through Unity, while payment, the
 * more-games screen, the music setting and exiting are forwarded to native calls, and custom
 * events stop here.
 */
using UnityEngine;

public class PlayCNProxy : NativeProxy 
{
	/// <summary>
	/// Replaces the base Start, so stored reminders are not cleared on launch.
	/// </summary>
	public override void Start() 
	{
        InitGame();
	}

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
        return GameConst.PlatformPlayCN;
    }

    public override string GetPlatformUid()
    {
       return SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// Keeps the last five characters of the device id, so abcdef1234 gives Playerf1234; the id
    /// must have at least five characters.
    /// </summary>
    public override string GetNickName()
    {
        return "Player" + GetPlatformUid().Remove(0, GetPlatformUid().Length - 5);
    }

    public override bool Logout()
    {
        return true;
    }

    public override void RechargeGold(int _idx)
    {
        Utils.AndroidNativeCall("pay", _idx);
    }

    public override bool HasMoreAppsFunc()
    {
        return true;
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

    protected override void FlurryCustomEventImpl(CustomEvent _type, string _param)
    {
    }
}
