/*
 * Implements the NativeProxy platform hooks for one Android build. Login, messaging, analytics and
 * local-notification calls go to Java through Utils.AndroidNativeCall, and the remaining hooks are
 * handled in Unity. Start runs InitGame and then clears pending notifications. OutInGame reads the
 * current player from Singleton<PlayerData> and sends it as a JSON string built from UserInfo, but
 * only once selfData is set. ReLogin clears selfData before returning to the Start scene, and
 * login results come back through LoginCallBack to the UIStart component on the Start object.
 */
using System;
using MiniJSON;
using UnityEngine;
using DG.Tweening;
using TinyJSON;

public class AGameProxy : NativeProxy
{
    /// <summary>
    /// Both public static arrays hold eight entries, and entries in this array and PRODUCT_LIST
    /// line up by position.
    /// </summary>
    public static string[] AMOUNT_LIST = { "25", "6", "30", "68", "98", "198", "328", "648" };
    public static string[] PRODUCT_LIST = { "超值月卡", "60钻石", "300钻石", "680钻石", "980钻石", "1980钻石", "3280钻石", "6480钻石" };


    public AGameProxy():base()
    {
    }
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

    public override void Login()
    {
        Utils.AndroidNativeCall("Login");
    }

    public override void ReLogin(string str)
    {
        // Clearing selfData also stops OutInGame from reporting until a player is loaded again.
        Singleton<PlayerData>.Instance.selfData = null;
        NoviceGuide.ClearHightLight();
        NoviceGuide.NoviceGuideGameObject.SetActive(false);
        UILoading.LoadingTo("Start", 0, null);
    }
    /// <summary>
    /// 登录排行 
    /// </summary>
    /// <param name="rank"></param>
    public override void LoginRank(string rank)
    {
    }
    //---用户数据埋点
    public void OutInGame(string sceneValue)
    {
        // Reporting is skipped entirely when no player is loaded, because most fields below read
        // from selfData.
        if (Singleton<PlayerData>.Instance.selfData != null)
        {
            string au = "";
            // Every value is turned into a string before serialization, so the native side
            // receives only string fields. roleSex and careerId both branch on IsMan.
            au = JSON.Dump(new UserInfo
            {
                sceneValue = "0",
                roleCTime = Singleton<PlayerData>.Instance.selfData.svr_createtimestamp.ToString(),
                ingot = Singleton<PlayerData>.Instance.GetDaimond().ToString(),
                playerId = Singleton<PlayerData>.Instance.uid.ToString(),
                vipLevel = Singleton<PlayerData>.Instance.GetVip().ToString(),
                serverId = Singleton<PlayerData>.Instance.serverData._id,
                playerLevel = Singleton<PlayerData>.Instance.selfData.GetLv().ToString(),
                serverName = Singleton<PlayerData>.Instance.serverData.svrName,
                playerName = Singleton<PlayerData>.Instance.GetNickName(),
                roleSex = Singleton<PlayerData>.Instance.selfData.IsMan() ? "0 " : "1",
                careerId = Singleton<PlayerData>.Instance.selfData.IsMan() ? GameConfig.MAN_PLAYER.ToString() : GameConfig.WOMAN_PLAYER.ToString(),
                experience = "",
                coin = Singleton<PlayerData>.Instance.GetGold().ToString(),
                payment = "0",
            }, EncodeOptions.None);
            // Cuts everything up to and including the first comma, which drops the first
            // serialized member, and the next line puts the opening brace back. For example,
            // {"a":"1","b":"2"} becomes {"b":"2"}.
            au = au.Substring((au.IndexOf(",") + 1));
            au = "{" + au;
        
            Utils.AndroidNativeCall("OutInGame", au);
        }
    }
    public override void SetServer(string serverID, string serverName, string roleID, string roleName, string lv)
    {
    }

    public override void Purchase(string info, string originalMoney, int idx)
    {
        // Every call only shows a three-second tip, whatever info, originalMoney and idx are
        // passed.
        TipTools.ShowTip("删档测试期间无法使用充值功能。",3);
    }

    private void ShowTip()
    {
        TipTools.ShowTip("购买成功后通过邮件发放，请及时查看邮件领取。", 3f);
    }

    private string GetTimeStamp()
    {
        // Counts seconds since the Unix epoch from local DateTime.Now rather than UTC, so the
        // value includes the device's time-zone offset. Convert.ToInt64 rounds to the nearest
        // second and sends halves to even, so 12.5 gives 12 and 13.5 gives 14.
        TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        Int64 cc = Convert.ToInt64(ts.TotalSeconds);
        return cc.ToString();
    }

    public void LoginCallBack(string str)
    {
        // Finds the Start scene's object by name; if it is not present, the login result is
        // dropped without any other handling.
        GameObject go = GameObject.Find("Start");
        if (go != null)
        {
            go.GetComponent<UIStart>().LoginCallBack(str);
        }
    }

    public override void AddLocalNotification(string content, string title, long id, DateTime time)
    {
        Debug.Log("本地通知");
        // The content is localized before sending and the title is sent as is. The time is passed
        // as DateTime.Ticks, in 100-nanosecond units since DateTime.MinValue, rather than as a
        // DateTime.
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
        // Takes the first five characters of the device identifier; an identifier shorter than
        // five characters makes Substring throw.
        return "Editor_" + GetPlatformUid().Substring(0, 5);
    }

    public override bool Logout()
    {
        return true;
    }

    public override void RechargeGold(int _idx)
    {
        // Hands the index straight to the starter's payResult instead of calling native payment
        // code.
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

    protected override void FlurryCustomEventImpl(NativeProxy.CustomEvent _type, string _param)
    {
    }
}

/// <summary>
/// TinyJSON uses these field names as the JSON keys that OutInGame sends. factionName and campId
/// start as empty strings because OutInGame does not set them.
/// </summary>
public class UserInfo
{/// <summary>
 /// 元宝
 /// </summary>
    public string ingot;
    /// <summary>
    /// 创建时间
    /// </summary>
    public string roleCTime;
    public string playerId;
    public string vipLevel;
    public string serverName;
    public string playerLevel;
    public string serverId;
    public string playerName;
    public string roleSex;
    public string careerId;
    public string experience;
    public string coin;
    public string payment;
    public string sceneValue;
    public string factionName = "";
    public string campId = "";
}
