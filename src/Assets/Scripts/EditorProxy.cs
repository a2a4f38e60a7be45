using System;
using UnityEngine;

public class EditorProxy : NativeProxy
{
    public override void Login()
    {
        GameObject s = GameObject.Find("Start");
        if (s != null)
        {
            s.GetComponent<UIStart>().StartLogin();
        }
    }

    //编辑器里没有支付，一律按支付失败返回
    public override void Purchase(string info, string originalMoney, int idx)
    {
        Debug.Log("Purchase in editor: " + info + " " + originalMoney);
        Singleton<Globals>.Instance.MStarter.payResult("{\"status\":2,\"code\":" + idx + "}");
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
        string uid = GetPlatformUid();
        return "Editor_" + uid.Substring(0, Math.Min(5, uid.Length));
    }

    public override bool Logout()
    {
        return true;
    }

    public override string GetGameVer()
    {
        return GameConst.GameVersion;
    }

    protected override void FlurryCustomEventImpl(CustomEvent _type, string _param)
    {
    }
}
