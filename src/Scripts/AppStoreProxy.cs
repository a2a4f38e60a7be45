/*
 * Implements the NativeProxy hooks for the App Store build and keeps a local record of purchase
 * receipts. VerifyProductReceiptData parses a '#'-separated string, stores the receipt, asks
 * BatNet to verify it and shows a notice that items arrive by mail. PreBuyProductFailed and
 * OnNativeMessage show a dialog and force the loading mask off. Pending receipts live as one JSON
 * object, mapping transaction ID to receipt, under the TransactionIDs key in ObscuredPrefs.
 * SaveTransaction adds to it, CompleteTransaction removes from it, HasTransaction tests it and
 * CheckMissingTransactions resends every stored entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using MiniJSON;
using CodeStage.AntiCheat.ObscuredTypes;

public class AppStoreProxy : NativeProxy
{
    public static string[] PRODUCT_ID_LIST = { "com.BraveLin.SWZJ.appstore.250","com.BraveLin.SWZJ.appstore.60", "com.BraveLin.SWZJ.appstore.300", "com.BraveLin.SWZJ.appstore.680", "com.BraveLin.SWZJ.appstore.980", "com.BraveLin.SWZJ.appstore.1980", "com.BraveLin.SWZJ.appstore.3280", "com.BraveLin.SWZJ.appstore.6480" };

    private string m_id = null;
    private string m_name = null;

    public AppStoreProxy():base(){
    }
    public override void Start()
    {
        Init();
        ClearLocalNotifications();
    }

    void Init()
    {
    }

    public override void Login()
    {
        // Login runs in Unity by starting the UIStart login flow when the Start object exists, and
        // does nothing otherwise.
        GameObject go = GameObject.Find("Start");
        if (go != null)
        {
            go.GetComponent<UIStart>().StartLogin();
        }
    }

    public override void SetServer(string serverID, string serverName, string roleID, string roleName, string lv)
    {

    }

    public override void Purchase(string info, string originalMoney, int idx)
    {
    }

    void PreBuyProductFailed(string info)
    {
        // Shows the failure text with info appended, then forces the loading mask off.
        TipTools.ShowDailog("支付失败" + info, true, null, null, BackAction, true);
        TipTools.DisMaskLoadingForce();
    }

    void VerifyProductReceiptData(string receiptData)
    {
        UnityEngine.Debug.Log("VerifyProductReceiptData: " + receiptData);
        // Expects at least three '#'-separated parts: index, transaction ID and receipt. Fewer
        // parts throw IndexOutOfRangeException, and any parts after the third are ignored. For
        // example, "2#T1#R" saves R under T1.
        string[] array = receiptData.Split('#');
        string idx = array[0];
        string transactionID = array[1];
        string receipData = array[2];
        // Saving before IapVerify keeps the receipt stored for CheckMissingTransactions until
        // CompleteTransaction removes it.
        SaveTransaction(transactionID, receipData);
        Singleton<BatNet>.Instance.IapVerify(transactionID, receipData);
        TipTools.ShowDailog("购买成功后通过邮件发放，请及时查看邮件领取。", true, null, null, BackAction, true);
        TipTools.DisMaskLoadingForce();
    }

    public void CompletedPayment(string identifierID)
    {
        Debug.Log(" completed payment, the identifier ID is  " + identifierID);
    }
    void OnNativeMessage(string _vals)
    {
        // BackAction is empty, so closing this dialog triggers nothing further.
        TipTools.ShowDailog(_vals, true, null, null, BackAction, true);
        TipTools.DisMaskLoadingForce();

        Debug.Log("!!!!!!!!! OnNativeMessage" + _vals);
        TipTools.ShowTip("购买成功后通过邮件发放，请及时查看邮件领取。",3);
    }
    void BackAction()
    {
    }

    public void SaveTransaction(string transactionID, string receipData)
    {
        Dictionary<string, object> obj;
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("TransactionIDs"))
        {
            // If the stored text is not a JSON object, the as-cast yields null.
            obj = Json.Deserialize(ObscuredPrefs.GetString("TransactionIDs")) as Dictionary<string, object>;
        }
        else
        {
            obj = new Dictionary<string, object>();
        }
        // An ID that is already present keeps its first receipt, and the prefs are not rewritten.
        if (!obj.ContainsKey(transactionID))
        {
            obj.Add(transactionID, receipData);
            ObscuredPrefs.SetString("TransactionIDs", Json.Serialize(obj));
        }
    }

    public void CompleteTransaction(string transactionID)
    {
        if (ObscuredPrefs.HasKey("TransactionIDs"))
        {
            Dictionary<string, object> obj = Json.Deserialize(ObscuredPrefs.GetString("TransactionIDs")) as Dictionary<string, object>;
            // The map is written back even when the ID was not present.
            obj.Remove(transactionID);
            ObscuredPrefs.SetString("TransactionIDs", Json.Serialize(obj));
        }
    }

    public void CheckMissingTransactions()
    {
        if (ObscuredPrefs.HasKey("TransactionIDs"))
        {
            Dictionary<string, object> obj = Json.Deserialize(ObscuredPrefs.GetString("TransactionIDs")) as Dictionary<string, object>;
            // Each stored receipt is sent again through its ToString form, and entries stay stored
            // until CompleteTransaction removes them.
            foreach (string key in obj.Keys)
            {
                Singleton<BatNet>.Instance.IapVerify(key, obj[key].ToString());
            }
        }
    }


    public bool HasTransaction(string id)
    {
        if (ObscuredPrefs.HasKey("TransactionIDs"))
        {
            Dictionary<string, object> obj = Json.Deserialize(ObscuredPrefs.GetString("TransactionIDs")) as Dictionary<string, object>;
            if (obj.ContainsKey(id))
            {
                return true;
            }
        }
        return false;
    }

    public override void AddLocalNotification(string content, string title, long id, DateTime time)
    {
        Debug.Log("AddLocalNotification :" + content);
        NotificationMessage(Singleton<TextTool>.Instance.LanguageForNGUI(content), time, false);
    }

    public void NotificationMessage(string message, int hour, bool isRepeatDay)
    {
        int _y = DateTime.Now.Year;
        int _m = DateTime.Now.Month;
        int _d = DateTime.Now.Day;
        // Builds today's date at the given whole hour, so hour 21 gives today at 21:00:00. An hour
        // outside 0–23 throws ArgumentOutOfRangeException.
        DateTime newDate = new DateTime(_y, _m, _d, hour, 0, 0);
        NotificationMessage(message, newDate, isRepeatDay);
    }
    public void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
    {
    }

    public override void ClearLocalNotifications()
    {

    }

    public override string GetNickName()
    {
        return m_name;
    }

    public override string GetPlatformUid()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public override void OpenNativeUrl(string _url)
    {
        Application.OpenURL(_url);
    }

    public override void OpenUrl(string _url)
    {
        Application.OpenURL(_url);
    }

    public override bool Logout()
    {
        return true;
    }

    public override string GetPlatformString()
    {
        return GameConst.PlatformAppStore;
    }


    protected override void FlurryCustomEventImpl(NativeProxy.CustomEvent _type, string _param)
    {

    }

    public override void RechargeGold(int _idx)
    {

    }
    public static int GetLanguageCode()
    {
        // Always returns 1.
        int res = 1;
        return res;
    }

    public override void UnlockAchievement(int _copyId)
    {

    }
}
