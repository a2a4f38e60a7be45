using System;
using UnityEngine;

public class TW7725Proxy : NativeProxy {

	/// <summary>
	/// Does not call base Start, so reminders are not cleared on launch.
	/// </summary>
	public override void Start () {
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
        return GameConst.PlatformAppStore;
    }

    public override string GetPlatformUid()
    {
        return "1";
    }

    public override string GetNickName()
    {
        string uid = GetPlatformUid();
        // Math.Min keeps Substring in range for ids shorter than five characters; with uid "1" the
        // name is Editor_1.
        return "Editor_" + uid.Substring(0, Math.Min(5, uid.Length));
    }

    public override bool Logout()
    {
        return true;
    }

    /// <summary>
    /// The chosen index is not passed on; the native call always receives an empty string and 1.
    /// </summary>
    public override void RechargeGold(int _idx)
    {
        Utils.AndroidNativeCall("Pay", "" , 1);
    }

    public override bool HasMoreAppsFunc()
    {
        return true;
    }
    
    public override void PopupMoreApps()
    {
        Debug.Log("Show More apps button clicked!");
    }

    protected override void FlurryCustomEventImpl(CustomEvent _type, string _param)
    {
    }
}
