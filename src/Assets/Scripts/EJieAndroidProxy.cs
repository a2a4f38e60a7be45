using UnityEngine;

public class EJieAndroidProxy : AndroidProxy
{
    public override void Login()
    {
        Utils.AndroidNativeCall("Login");
    }

    //SDK登录成功后回调
    public void LoginCallBack(string str)
    {
        GameObject go = GameObject.Find("Start");
        if (go != null)
        {
            go.GetComponent<UIStart>().LoginCallBack(str);
        }
    }

    public override string GetPlatformString()
    {
        return GameConst.PlatformEJieAndroid;
    }
}
