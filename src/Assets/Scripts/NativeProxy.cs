/*
 * Abstract Unity component that each platform build subclasses to reach native features such as
 * login, payment, ads, URLs and local notifications. LoadPlatformProxy picks the concrete subclass
 * from the configured platform string and attaches it to a GameObject. The base class turns app
 * pause and resume into reminder handling: pausing calls SendNotification, which reads player
 * state from the PlayerData singleton and schedules reminders for several game systems, and
 * resuming clears them once the player is in game. Custom events are flattened into a key=value
 * string before they reach the subclass. Receipts are kept as one small file per integer timestamp
 * under the persistent data path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;


public abstract class NativeProxy : MonoBehaviour
{

    bool m_hasBeenInit = false;

    /// <summary>
    /// Clears reminders left from an earlier session; a subclass that overrides Start without
    /// calling base skips this.
    /// </summary>
    public virtual void Start()
    {
        ClearLocalNotifications();
    }

    /// <summary>
    /// Unity calls this with true when the app goes to the background and false when it returns, so
    /// reminders are scheduled on the way out and cleared on the way back.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {

            Debug.Log("!!!!!!!!!!! OnApplicationPause paused ");
            SendNotification();
        }
        else
        {
            Debug.Log("!!!!!!!!!!! OnApplicationPause start ");
            // Clearing is skipped until the player data is loaded, which is the same condition
            // SendNotification checks before it schedules anything.
            if (Singleton<PlayerData>.Instance.selfData != null)
            {
                ClearLocalNotifications();
            }
        }
    }

    /// <summary>
    /// The store and SDK hooks from here down are empty, so calling one on a platform that does not
    /// override it has no effect.
    /// </summary>
    public virtual void GotyeLogin(string nickName, string password, long id)
    {
        
    }
    public virtual void SendMessage(string str)
    {
        
    }

    public virtual void Login()
    {
        
    }

    public virtual void ReLogin(string str)
    {
       
    }

    public virtual void LoginRank(string rank)
    {
        
    }

    public virtual void SetServer(string serverID, string serverName, string roleID, string roleName, string lv)
    {
        
    }

    public virtual void SetCreateData(string roleID, string roleName, string lv, string serverID, string serverName)
    {
        
    }

    public virtual void SetLevelUpData(string roleID, string roleName, string lv, string serverID, string serverName)
    {
        
    }

    public virtual void SetEnterData(string roleID, string roleName, string lv, string serverID, string serverName)
    {
        
    }

    public virtual void Purchase(string info, string originalMoney, int idx)
    {
        
    }

    /// <summary>
    /// time is an absolute local DateTime, and id separates reminder kinds; SendNotification passes
    /// a different GameConfig id for each kind.
    /// </summary>
    public virtual void AddLocalNotification(string content, string title, long id, DateTime time)
    {
        
    }

    public virtual void RemoveLocalNotification(long id)
    {
        
    }

    public virtual void ClearLocalNotifications()
    {
        
    }

    /// <summary>
    /// Schedules reminders through the proxy returned by AudioTools.instance.GetNativeProxy(), each
    /// under its own GameConfig id, with every delay counted from DateTime.Now at the moment of the
    /// call. Nothing is scheduled before the player has entered the game.
    /// </summary>
    void SendNotification()
    {
        if(Singleton<PlayerData>.Instance.selfData == null)
        {
            Debug.Log("还没有进入游戏");
            return;
        }

        DateTime time = DateTime.Now;
        string content = "";
        string title = "";




        // A role that is already upgrading is reminded when its remaining time runs out; a role
        // below the level cap that is not upgrading gets a nudge 60 seconds later.
        if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetState() == RoleState.StartUpgrade)
        {
            content = "洪荒之力再一次爆发！你可以升级了！";
            time = time.AddSeconds(Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRemainigTimes());
        }
        else if (Singleton<PlayerData>.Instance.selfData.GetLv() < GameConfig.ROLE_MAX_LV)
        {
            content = "你是不是忘了升级呢？我滴个乖乖！";
            time = time.AddSeconds(60);
        }
        AudioTools.instance.GetNativeProxy().AddLocalNotification(content, title, GameConfig.ROLE_NOTIFICATION_ID, time);

        // Technique reminders start only after the related guide step is finished. With no
        // technique in progress the nudge comes after 60 seconds; otherwise it comes when the
        // current one completes.
        if (!Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Exercises))
        {
            time = DateTime.Now;
            ExerciseInfo exe = Singleton<PlayerData>.Instance.GetUpgradeExciseInfo();
            if (exe == null)
            {
                content = "是不是没有秘籍在修炼呢？";
                time = time.AddSeconds(60);
            }
            else
            {
                content = "秘籍已经修炼完成了！继续修炼吧！";
                time = time.AddSeconds(exe.GetRemainigTimes());
            }
            AudioTools.instance.GetNativeProxy().AddLocalNotification(content, title, GameConfig.EXE_NOTIFICATION_ID, time);
        }

        time = DateTime.Now;
        TreasureInfo inTime = null;
        TreasureInfo unlocking = null;
        int havengoldCount = 0;
        List<TreasureInfo> treasureList = Singleton<PlayerData>.Instance.GetTreasureList();
        // Null entries are empty slots and are not counted. If several boxes share a state, the
        // one later in the list wins.
        for (int i = 0; i < treasureList.Count; i++)
        {
            if(treasureList[i] == null)
            {
                continue;
            }
            else
            {
                havengoldCount++;
            }

            if(treasureList[i].GetState() == 2)
            {
                inTime = treasureList[i];
                continue;
            }

            if (treasureList[i].GetState() == 3)
            {
                unlocking = treasureList[i];
                continue;
            }
        }

        // Both delays can add up: a box in state 2 together with a box in state 3 fires 60 seconds
        // after the unlocking box's remaining time.
        if (inTime != null)
        {
            time = time.AddSeconds(60);
        }
        if (unlocking != null)
        {
            time = time.AddSeconds(unlocking.GetRemainigTimes());
        }
        content = "快看看宝箱里面都装了什么！";

        if(unlocking == null && inTime == null)
        {
            content = "What？宝箱怎么没有开启！";
            time = time.AddSeconds(60);
        }

        // An empty list also leaves both boxes null, so the earlier 60 seconds is added as well
        // and this reminder fires 120 seconds out.
        if (havengoldCount == 0)
        {
            content = "快去战斗获取宝箱吧！";
            time = time.AddSeconds(60);
        }

        AudioTools.instance.GetNativeProxy().AddLocalNotification(content, title, GameConfig.BOX_NOTIFICATION_ID, time);



        // The arena reminder targets 20:30 local time. Before 20:00 it is set for 20:30 today;
        // from 21:00 on (Hour > 20) it is set for 20:30 tomorrow.
        if (!Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Arena))
        {
            time =  DateTime.Now.Date;
            if(DateTime.Now.Hour > 20)
            {
                time = time.AddDays(1);
                time = time.AddHours(20);
                time = time.AddMinutes(30);
            }
            else if(DateTime.Now.Hour == 20)
            {
                if(DateTime.Now.Minute > 30)
                {
                    time = time.AddSeconds(60);
                }
                else
                {
                    time = time.AddHours(20);
                    time = time.AddMinutes(30);
                }
            }
            else
            {
                time = time.AddHours(20);
                time = time.AddMinutes(30);
            }
            content = "竞技场将要结算！还没打完的小伙伴赶紧来战！";
            AudioTools.instance.GetNativeProxy().AddLocalNotification(content, title, GameConfig.ARENA_NOTIFICATION_ID, time);
        }


        time = DateTime.Now;
        PowerInfo pInfo = Singleton<PlayerData>.Instance.GetPowerInfo();
        if (pInfo.IsMaxPower())
        {
            time = time.AddSeconds(60);
        }
        else
        {
            // Time to a full bar is the remaining time of the point now refilling plus one full
            // interval for each other missing point. For example, with max 10, power 7,
            // RE_POWER_TIME 300 and 120 seconds left, the delay is (10-7-1)*300+120 = 720 seconds.
            int needTime = (pInfo.GetMaxPower() - pInfo.GetPower() - 1) * (int)GameConfig.RE_POWER_TIME + pInfo.GetRemainigTimes();
            time = time.AddSeconds(needTime);
        }
        content = "感觉身体被掏空了？No！No！No！你的体力已经满了！";
        AudioTools.instance.GetNativeProxy().AddLocalNotification(content, title, GameConfig.POWER_NOTIFICATION_ID, time);


        if (Singleton<PlayerData>.Instance.boss != null)
        {
            int bossTime = Singleton<PlayerData>.Instance.boss.GetBossTime();
            if (!Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.WorldBOSS))
            {
                time = DateTime.Now;
                // Under 30 minutes, the message shows whole minutes plus one and fires on arrival:
                // 125 seconds shows 3 and fires in 125 seconds. From 30 minutes on, it shows 30
                // and fires when 30 minutes remain: 4000 seconds fires in 2200 seconds.
                if (bossTime > 0)
                {
                    content = string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("神兽还有{0}分钟到达战场，快来消灭它！"), (bossTime < 60 * 30) ? bossTime / 60 + 1 : 30);
                    time = time.AddSeconds((bossTime < 60 * 30) ? bossTime : bossTime - 60 * 30);//30分钟战斗计时开始，然后30分钟后真正开始
                }
                else if (bossTime == 0)
                {
                    content = "神兽已经到达战场，快来消灭它！";
                    time = time.AddSeconds(60);

                }
                AudioTools.instance.GetNativeProxy().AddLocalNotification(content, title, GameConfig.BOSS_NOTIFICATION_ID, time);
            }
        }
    }

    protected void InitGame()
    {
        if (m_hasBeenInit) return;
    }

    /// <summary>
    /// The defaults below report no feature (false or null), leave music on, and return the update
    /// URL unchanged.
    /// </summary>
    public virtual void RechargeGold(int _idx)
    {
    }

    public virtual string GetEmail()
    {
        return null;
    }

    public virtual void QuitGame()
    {
    }

    public virtual void UnlockAchievement(int _copyId)
    {
    }

    public virtual void ShowUserCenter()
    {
    }

    public virtual void DisplayInterstitial()
    {
    }
    public virtual void SetAdViewVisible(bool _visible, bool _topOrBottom)
    {
    }
    public virtual bool HasMoreAppsFunc()
    {
        return false;
    }
    
    public virtual bool HasFacebook()
    {
        return false;
    }

    public virtual void ShowAd() { }

    public virtual bool IsShowMoreGames()
    {
        return false;
    }

    public virtual void PopupMoreApps()
    {
    }

    public virtual bool isMusicEnabled()
    {
        return true;
    }

    public virtual string ParseUpdateUrl(string _url)
    {
        return _url;
    }

    public virtual string GetGameVer()
    {
        return null;
    }
    /// <summary>
    /// Adds the platform subclass as a component on _attachObj and returns it. The editor always
    /// gets EditorProxy, whatever GameConst.Platform says. Otherwise the branches are tested in
    /// order with StartsWith, so the first constant that prefixes the platform string wins, and an
    /// unmatched platform falls back to EditorProxy.
    /// </summary>
    static public NativeProxy LoadPlatformProxy(GameObject _attachObj)
    {
        NativeProxy proxy;
        if (Application.isEditor)
        {
            proxy = _attachObj.AddComponent<EditorProxy>();
            return proxy;
        }
        string platform = GameConst.Platform;
        if (platform.StartsWith(GameConst.PlatformGooglePlay))
        {
            proxy = _attachObj.AddComponent<GooglePlayProxy>();
        }
        else if (platform.StartsWith(GameConst.PlatformBlackBerry))
        {
            proxy = _attachObj.AddComponent<BlackberryProxy>();
        }
        else if (platform.StartsWith(GameConst.PlatformQQ))
        {
            proxy = _attachObj.AddComponent<QQProxy>();
        }
        else if(platform.StartsWith(GameConst.PlatformAppStore))
        {
            proxy = _attachObj.AddComponent<AppStoreProxy>();
        }
        else if (platform.StartsWith(GameConst.PlatformPlayCN))
        {
            proxy = _attachObj.AddComponent<PlayCNProxy>();
        }
        else if (platform.StartsWith(GameConst.PlatformAndroid))
        {
            proxy = _attachObj.AddComponent<AndroidProxy>();
        }
        else if (platform.StartsWith(GameConst.PlatformChinaMobile))
        {
            proxy = _attachObj.AddComponent<ChinaMobileProxy>();
        }
        else if (platform.StartsWith(GameConst.PlatformChinaUnicom))
        {
            proxy = _attachObj.AddComponent<ChinaUnicomProxy>();
        }
        else if (platform.StartsWith(GameConst.PlatformLumi))
        {
            proxy = _attachObj.AddComponent<LumiProxy>();
        }
        else if (platform.StartsWith(GameConst.PlatformAGame))
        {
            proxy = _attachObj.AddComponent<AGameProxy>();
        }
        else if (platform.StartsWith(GameConst.PlatformWideAndroid))
        {
            proxy = _attachObj.AddComponent<WideAndroidProxy>();
        }
        else if (platform.StartsWith(GameConst.PlatformEJieAndroid))
        {
            proxy = _attachObj.AddComponent<EJieAndroidProxy>();
        }
        else
        {
            proxy = _attachObj.AddComponent<EditorProxy>();    
        }
        return proxy;
    }

    /// <summary>
    /// Appended to the integer timestamp to name each receipt file, so 12345 becomes 12345.receipt.
    /// </summary>
    static readonly string ReceiptFileSuffix = ".receipt";
    
    /// <summary>
    /// Event kinds for the custom-event call; the subclass receives the enum value unchanged.
    /// </summary>
    public enum CustomEvent
    {
        Levels = 0,
    }

    /// <summary>
    /// Arguments alternate key and value. Each one is turned into a string and the pairs are joined
    /// as key=value with &amp; between them, so ("level", 3, "mode", "hard") gives
    /// level=3&amp;mode=hard. Nothing is escaped, so an &amp; or = inside a value lands in the
    /// string as it is.
    /// </summary>
    public void FlurryCustomEvent(CustomEvent _type, params object[] args)
    {
        // Any failure here is logged and the event is dropped instead of being thrown to the
        // caller. That includes an odd argument count, a null key or value, and a repeated key
        // rejected by Dictionary.Add.
        try
        {
			if (args != null && args.Length%2 != 0)
                throw new Exception("Tween Error: Hash requires an even number of arguments!");

            // The odd-count check runs before this line, so the editor still reports bad
            // arguments, but the editor and EditorProxy never send events.
            if (Application.isEditor || this is EditorProxy)
                return;

            Dictionary<string, System.Object> argsMap = new Dictionary<string, object>();
			if (args != null) {
                for (int i = 0; i < args.Length - 1; i += 2)
                {
                    argsMap.Add(args[i].ToString(), args[i + 1].ToString());
                }
			}
            StringBuilder paramBuilder = new StringBuilder();
            foreach (string key in argsMap.Keys)
            {
                if (paramBuilder.Length != 0)
                    paramBuilder.Append("&");

                System.Object val = argsMap[key];
                paramBuilder.Append(key + "=" + val.ToString());
            }

            FlurryCustomEventImpl(_type, paramBuilder.ToString());
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    /// <summary>
    /// Every concrete platform must implement these; the rest of the class has defaults.
    /// </summary>
    public abstract string GetPlatformString();
	public abstract void OpenNativeUrl(string _url);
    public abstract void OpenUrl(string _url);
    public abstract string GetPlatformUid();
    public abstract string GetNickName();
    public abstract bool Logout();
    protected abstract void FlurryCustomEventImpl(CustomEvent _type, string _param);

    protected void PurchaseDone(string _sku, string _orderId = null, string _receiptId = null)
    {
    }

    public void ResendReceipt()
    {
        StartCoroutine(IResendReceipt());
    }




    IEnumerator IResendReceipt()
    {
        yield return null;
    }
        
    /// <summary>
    /// Writes the receipt as a single line to persistentDataPath/&lt;_time&gt;.receipt, and
    /// FileMode.Create replaces an existing file with the same timestamp. Errors are logged and
    /// swallowed, so the caller cannot tell whether the write succeeded.
    /// </summary>
    protected void WriteReceiptFile(int _time, string _receipt)
    {
        try
        {
            using (FileStream fs = new FileStream(Application.persistentDataPath + "/" + _time + ReceiptFileSuffix, FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    sw.WriteLine(_receipt);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Write receipt file failed, Exception:" + e.Message);
        }
    }
    
    /// <summary>
    /// Returns only the first line, which matches the single line WriteReceiptFile writes. An empty
    /// file gives null, and so does a missing or unreadable file, after the error is logged.
    /// </summary>
    protected string ReadReceiptFile(string _filepath)
    {
        try
        {
            using (FileStream fs = new FileStream(_filepath, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader sr = new StreamReader(fs))
                {
                    return sr.ReadLine();
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Read receipt file failed, Exception:" + e.Message);
            return null;
        }
    }
    
    /// <summary>
    /// Builds the same path WriteReceiptFile uses for this timestamp.
    /// </summary>
    protected void DelReceiptFile(int _time)
    {
        DelReceiptFile(Application.persistentDataPath + "/" + _time + ".receipt");
    }
    
    /// <summary>
    /// Existence is checked first, so deleting a receipt that is not there does nothing; an
    /// exception from Delete itself is not caught here.
    /// </summary>
    protected void DelReceiptFile(string _filepath)
    {
        FileInfo receiptFile = new FileInfo(_filepath);
        if (receiptFile.Exists)
            receiptFile.Delete();
    }
}
