/*
 * Platform proxy for an Android build that forwards chat, local notifications and other native
 * calls to the Android side, and settles payments inside the game. Reminders from the base class's
 * pause handling arrive in AddLocalNotification. It localizes the text and sends the time as
 * DateTime ticks.
 */
using System;
using UnityEngine;

public class WideAndroidProxy : NativeProxy 
{
	/// <summary>
	/// This override replaces the base Start, so it repeats the base's clearing after InitGame.
	/// </summary>
	public override void Start()
	{
        
		InitGame();
        ClearLocalNotifications();
	}

    public override void GotyeLogin(string nickName, string password, long id)
    {
        Debug.Log("GotyeLogin");
        Utils.AndroidNativeCall("GotyeLogin", nickName, password, id);
    }

    public override void SendMessage(string str)
    {
        Debug.Log("SendMessage");
        Utils.AndroidNativeCall("SendMessage", str);
    }

    /// <summary>
    /// Starts login through the UIStart component on the scene object named Start; if that object
    /// is not in the scene, nothing happens.
    /// </summary>
    public override void Login()
    {
        GameObject s = GameObject.Find("Start");
        if (s != null)
        {
            s.GetComponent<UIStart>().StartLogin();
        }
    }

    public override void SetServer(string serverID, string serverName, string roleID, string roleName, string lv)
    {
    }

    /// <summary>
    /// Shows a contact dialog instead of starting a store purchase.
    /// </summary>
    public override void Purchase(string info, string originalMoney, int idx)
    {
        TipTools.ShowDailog("充值请联系QQ：12345678 或关注微信公众号：DEMOACCT", true, null, null, null, true);
    }

    public override void AddLocalNotification(string content, string title, long id, DateTime time)
    {
        Debug.Log("本地通知");
        // Ticks count 100-nanosecond steps since DateTime.MinValue with no time zone attached, so
        // the native side has to convert them before scheduling.
        Utils.AndroidNativeCall("AddLocalNotification", Singleton<TextTool>.Instance.LanguageForNGUI(content), title, id, time.Ticks);
    }

    public override void RemoveLocalNotification(long id)
    {
        Debug.Log("删除本地通知" + id);
        Utils.AndroidNativeCall("RemoveLocalNotification", id);
    }

    public override void ClearLocalNotifications()
    {
        Debug.Log("清空所以本地通知");
        Utils.AndroidNativeCall("ClearLocalNotifications");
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
        return GameConst.PlatformGeneral;
    }

    public override string GetPlatformUid()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public override string GetNickName()
    {
        // Takes the first five characters of the device id, so the id must have at least five
        // characters.
        return "Editor_" + GetPlatformUid().Substring(0, 5);
    }

    public override bool Logout()
    {
        return true;
    }

    public override void RechargeGold(int _idx)
    {
        // Sends the payment result for this index straight to the game's starter object, with no
        // native store step.
        Singleton<Globals>.Instance.MStarter.payResult(_idx);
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
