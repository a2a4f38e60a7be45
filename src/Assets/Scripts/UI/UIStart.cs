/*
 * Drives the title screen from launch to entering a server. Awake restores remembered login fields
 * and the daily notice flag. Start shows any pending device-login or maintenance message, plays
 * the intro CG on first run and asks for the server version. When the cover or CG ends, native
 * login opens; its result returns through LoginCallBack or the login buttons to a proc handler,
 * which fetches the server list on success. StartGame shows the day's notice, checks the chosen
 * server and requests the account's characters. CreateAfterStart and SynServerTimeEnd then start
 * character creation or load the map.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Spine.Unity.Examples;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text.RegularExpressions;

public class UIStart : ButtonInterface
{
    public GameObject Login;

    public GameObject createAva;

    public Transform StartGame;

    public GameObject ClickLabel;

    //封面动画
    public SkeletonAnimation CoverAnim;

    public UIInput username;

    public UIInput password;

    public UIToggle rememberAccountToggle;

    private UIPlotPanel PlotPanel;

    /// <summary>
    /// Set by procRequestAvata when the account has no saved characters. SynServerTimeEnd then
    /// takes the creation path.
    /// </summary>
    private bool isNewAccount = false;//是否是新帐号

    /// <summary>
    /// Read once in Start and reset to None, so its message shows only on the first Start after it
    /// is set.
    /// </summary>
    public static ServerType StartType;

    public static bool IsStart;

    public GameObject ServerPanel;
    //CG
    public SkeletonAnimation CGAnim;

    private int cgIndex = 0;

    /// <summary>
    /// Seconds each CG caption stays up. Entry i pairs with cgTexts[i] and sound CG{i+1}, so both
    /// arrays must keep the same length.
    /// </summary>
    private float[] cgTimes = new float[] { 5.5f, 6.5f, 4f, 4f, 7f };

    private string[] cgTexts = new string[] {
        "在圣武大陆的一个村落，人们过着幸福快乐的生活",
        "初心终不悔，一见误终身",
         "然而一天，邪恶的公主派出恶魔大军毁灭了村庄",
         "勇士们为了报仇，加入了传说中守夜者佣兵团",
         "正义？邪恶？胜者为王！" };

    public GameObject CGGameObject;

    public UILabel CGText;

    public UILabel VerLabel;

    //公告
    public GameObject Notice;

    public UILabel NoticeLabel;

    /// <summary>
    /// Set by every successful login handler. StartGame, SkipLogin and LoginCallBack branch on it.
    /// </summary>
    private bool isLogin;

    public GameObject Server;

    /// <summary>
    /// True once the notice has been shown today; Awake restores it from the NoticeTime date.
    /// StartGame uses it so the notice appears at most once a day before entering.
    /// </summary>
    private bool isNoticeShow;

    private bool isCGPlay;

    public GameObject NextBtn;

    public GameObject RulePanel;

    public UIScrollBar ScrollBar;

    private Regist regist;

    private string downloadUrl;

    /// <summary>
    /// Set when the notice was opened with NoticeBtn; closing it then only hides it and does not
    /// enter the game.
    /// </summary>
    private bool isBtnOpenNotice;

    /// <summary>
    /// Character package kept from CreateAfterStart until the time sync finishes, and reused for
    /// the world map load.
    /// </summary>
    private PlayerPackage_R2 registPR;

    /// <summary>
    /// Marks the notice text as already fetched. Changing server clears it, so the next open asks
    /// again.
    /// </summary>
    private bool isLoadNotice;

    /// <summary>
    /// Ensures the CG end callback is registered only on the first play.
    /// </summary>
    private bool isSetCGEnd;

    private static Dictionary<string, int> hk;


    void Awake()
    {
        // Starts this scene with no character loaded.
        Singleton<PlayerData>.Instance.selfData = null;
        VerLabel.text = GameConst.GameVersion;
        // The fields are filled only when the Remember key exists, although LoginButton saves the
        // account and password on every attempt.
        if (FileDB.HasKey("Remember"))
        {
            rememberAccountToggle.value = true;
            username.value = FileDB.Loads("RememberAccount");
            password.value = FileDB.Loads("RememberPassword");
        }

        string date = "";
        if (FileDB.HasKey("NoticeTime"))
        {
            date = FileDB.Loads("NoticeTime");
        }
        // Compares the short date string saved by ShowNoticePanel with today's; a match means the
        // notice was already shown today.
        if (DateTime.Now.ToShortDateString() == date)
        {
            isNoticeShow = true;
        }
        // CreateAva gets CreateAfterStart as its callback, so a newly created character enters the
        // same start-up path as an existing one.
        createAva.GetComponent<CreateAva>().init(CreateAfterStart);
        ClickLabel.SetActive(false);
        Notice.SetActive(false);
    }

    private void GetSerList(ResponsePackage res)
    {
        List<ServerListData> datas = res.GetResData<List<ServerListData>>();
        ServerPanel.GetComponent<UIServer>().Init(datas);
    }

    void Start()
    {
        isLogin = false;
        if (StartType == ServerType.EquipmentSign)
        {
            StartType = ServerType.None;
            TipTools.ShowDailog("该帐号已在其它设备上登录。",true,null,null,RepeatSure, true);
        }
        if (StartType == ServerType.Maintain)
        {
            StartType = ServerType.None;
            TipTools.ShowTip("服务器正在维护中", 5);
        }
        // On first run there is no CGPlay key: it is saved at once and the CG plays. Later runs
        // only play the GameStart sound.
        if (FileDB.HasKey("CGPlay"))
        {
            AudioTools.instance.GetAudioManager().PlaySE("GameStart");
        }
        else
        {
            FileDB.Save("CGPlay", "true");
            PlayCGAnim();
            isCGPlay = true;
        }
        IsStart = true;
        // When the cover's first animation ends, CoverAnimEnd queues the looping one and, if no CG
        // is playing, opens native login.
        SkeletonAnimationController.SetEnd(CoverAnim, CoverAnimEnd, 0, "1", false);

        //检查版本
        Singleton<BatNet>.Instance.GetVersion(CheckVersion);

    }

    public void StartLogin()
    {
        // proc saves LoginSuccess only for a non-quick login, and procELogin saves it on success.
        // With the key present, the login panel is skipped and the remembered account is sent
        // straight away.
        if (FileDB.HasKey("LoginSuccess"))
        {
            Login.SetActive(false);
            Singleton<BatNet>.Instance.Login(proc, FileDB.Loads("RememberAccount"), FileDB.Loads("RememberPassword"));
        }
        else
        {
            Login.SetActive(true);
        }
    }

    /// <summary>
    /// 是否确定从其它设备登录
    /// </summary>
    void RepeatSure()
    {
    }

    void CheckVersion(ResponsePackage rp)
    {
        VersionData vd = rp.GetResData<VersionData>();
        downloadUrl = vd.downloadUri;
        Debug.LogError("versionStr.versionStr:::" + vd.versionStr);
        Debug.LogError("GameConst.GameVersion:::" + GameConst.GameVersion);
        // Versions are split on dots and parsed as integers, so both strings need numeric major
        // and minor parts, plus a third part when those match. Example: server 2.0.0 against
        // client 1.4.3 gives vBig 2 > 1 and the first dialog. Server 1.4.5 against 1.4.3 has equal
        // major and minor, so patch 5 > 3 raises the second dialog with DownLoad and Cancel. Equal
        // versions raise none.
        int vBig = int.Parse(vd.versionStr.Split('.')[0]);
        int oldVbig = int.Parse(GameConst.GameVersion.Split('.')[0]);

        int vSmall = int.Parse(vd.versionStr.Split('.')[1]);
        int oldVSmall = int.Parse(GameConst.GameVersion.Split('.')[1]);

        if (vBig > oldVbig || vSmall > oldVSmall)
        {
            TipTools.ShowDailog("需要下载新版本", true, null, null, DownLoad);
        }
        else if (vBig == oldVbig && vSmall == oldVSmall)
        {
            int v = int.Parse(vd.versionStr.Split('.')[2]);
            int oldV = int.Parse(GameConst.GameVersion.Split('.')[2]);
            if (v > oldV)
            {
                TipTools.ShowDailog("检测到新的版本，是否立即更新", true, DownLoad, Cancel);
            }
        }
    }

    void Cancel()
    {

    }

    void DownLoad()
    {
        Application.OpenURL(downloadUrl);
    }

    void CoverAnimEnd(Spine.AnimationState aState, int trackIndex)
    {
        // Queues animation 2 to loop on the next track up after the intro animation ends.
        CoverAnim.state.AddAnimation(trackIndex + 1, "2", true, 0f);
        // While a CG plays, login waits until CGEnd or SkipBtn calls SkipLogin.
        if (!isCGPlay)
        {
            AudioTools.instance.GetNativeProxy().Login();
        }
    }

    public void CreateAfterStart(PlayerPackage_R2 pr)
    {
        Singleton<BatNet>.Instance.SynServerTime(SynServerTimeEnd);
        registPR = pr;
    }

    public void SynServerTimeEnd()
    {
        // PlayerData must be built from the kept package first, because every native call below
        // reads its server, uid, nickname and level.
        Singleton<PlayerData>.Instance.Init(registPR);

        Singleton<BatNet>.Instance.BindEquipment();

        Singleton<BatNet>.Instance.OnWorldMap();


        // A new account sends creation data, receives two welcome mails and sees the plot for its
        // chosen role; the plot's end callback, StartTotorial, loads the tutorial. Other accounts
        // send entry data and go to StartWorldMap.
        if (isNewAccount)
        {
            AudioTools.instance.GetNativeProxy().SetCreateData(Singleton<PlayerData>.Instance.serverData._id,
                Singleton<PlayerData>.Instance.serverData.svrName,
                (string)Singleton<PlayerData>.Instance.uid,
                Singleton<PlayerData>.Instance.GetNickName(),
                Singleton<PlayerData>.Instance.selfData.GetLv().ToString());
            Singleton<PlayerData>.Instance.AddMails(new MailRaw(Singleton<TextTool>.Instance.LanguageForNGUI("欢迎"), Singleton<TextTool>.Instance.LanguageForNGUI("欢迎进入游戏"), "", ""));
            Singleton<PlayerData>.Instance.AddMails(new MailRaw(Singleton<TextTool>.Instance.LanguageForNGUI("获取道具"), Singleton<TextTool>.Instance.LanguageForNGUI("恭喜获得道具"), "1", "5"));

            PlotPanel = ResourceLoader.CreateCommonObj("PlotPanel").GetComponent<UIPlotPanel>();
            PlotPanel.Init(
                createAva.GetComponent<CreateAva>().GetRoleID() == GameConfig.MAN_PLAYER ? GameConfig.MAN_PLOT : GameConfig.WOMAN_PLOT,
                StartTotorial, false);
            PlotPanel.SetBG(true);
        }
        else
        {
            AudioTools.instance.GetNativeProxy().SetEnterData(Singleton<PlayerData>.Instance.serverData._id,
                Singleton<PlayerData>.Instance.serverData.svrName,
                (string)Singleton<PlayerData>.Instance.uid,
                Singleton<PlayerData>.Instance.GetNickName(),
                Singleton<PlayerData>.Instance.selfData.GetLv().ToString());
            StartWorldMap();
        }
        AudioTools.instance.GetNativeProxy().SetServer(Singleton<PlayerData>.Instance.serverData._id,
               Singleton<PlayerData>.Instance.serverData.svrName,
               (string)Singleton<PlayerData>.Instance.uid,
               Singleton<PlayerData>.Instance.GetNickName(),
               Singleton<PlayerData>.Instance.selfData.GetLv().ToString());

        if (AudioTools.instance.GetNativeProxy() is AppStoreProxy)
        {
            (AudioTools.instance.GetNativeProxy() as AppStoreProxy).CheckMissingTransactions();
        }
    }

    private void GetTime()
    {
        StartWorldMap();
    }

    private void GetNotice(ResponsePackage rp)
    {
        isLoadNotice = true;
        NoticeData nd = rp.GetResData<NoticeData>();
        NoticeLabel.text = nd.notice;
        ShowNoticePanel();
    }

    private void ShowNoticePanel()
    {
        Notice.SetActive(true);
        // Scrolls back to the top and stores today's date, which Awake compares on later launches.
        ScrollBar.value = 0;
        isNoticeShow = true;
        FileDB.Save("NoticeTime", DateTime.Now.ToShortDateString());
    }

    void StartWorldMap()
    {
        AGameProxy agame = null;
        if (AudioTools.instance.GetNativeProxy() is AGameProxy)
        {
            agame = AudioTools.instance.GetNativeProxy() as AGameProxy;
        }

        // Tutorial players load GameSceneTutorial at level 0; others load WorldMap with the kept
        // package.
        if (Singleton<PlayerData>.Instance.isTutoria)
        {
            Singleton<GameManager>.Instance.SetLvlID(0);
            if (agame != null)
            {
                agame.OutInGame("1");
            }
            UILoading.LoadingTo("GameSceneTutorial", 0);
        }
        else
        {
            UILoading.LoadingTo("WorldMap", 3, registPR);
        }

        if (agame != null)
        {
            agame.OutInGame("0");
        }
    }

    void StartTotorial()
    {
        Singleton<GameManager>.Instance.SetLvlID(0);
        UILoading.LoadingTo("GameSceneTutorial", 0);
    }

    void procRequestAvata(ResponsePackage obj)
    {
        LoadSaveDataPackage p = obj.GetResData<LoadSaveDataPackage>();
        // An empty character list marks a new account and opens CreateAva. Otherwise only the
        // first entry is used.
        if (p.list.Count <= 0)
        {
            isNewAccount = true;
            Login.gameObject.SetActive(false);
            createAva.SetActive(true);
            AudioTools.instance.GetAudioManager().PlayBGM("MapBG");
        }
        else
        {
            // A positive close timestamp means the account is closed: the dialog shows the time
            // and the start-up path stops here.
            if (p.list[0].svr_closeTimestamp > 0)
            {
                string time = GameTimer.GetDifTimeToString(p.list[0].svr_closeTimestamp);
                TipTools.ShowDailog(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("你的帐号异常，于 {0} 被封停，请咨询客服！"), time), true, null, null, CloseDailog, true);
            }
            else
            {
                Singleton<PlayerData>.Instance.pids = p.list[0].pid;
                CreateAfterStart(p.list[0]);
            }
        }
    }

    void CloseDailog()
    {
    }

    public void proc(ResponsePackage obj)
    {
        if (obj.eventname == "onLoginSuccess")
        {
            // A quick login has already saved eid, which stops LoginSuccess from being saved, so
            // StartLogin will not auto-login later. The remaining success steps match procLumi.
            if (!FileDB.HasKey("eid"))
            {
                FileDB.Save("LoginSuccess", "true");
            }
            isLogin = true;
            Login.SetActive(false);
            Singleton<PlayerData>.Instance.uid = obj.GetResData<LoginR>().id;
            // The list reply goes to GetSerList, which rebuilds UIServer. Through SetShowItem,
            // that also sets the PlayerData.serverData that StartGame checks.
            Singleton<BatNet>.Instance.GetSvrList(GetSerList);
            ServerPanel.SetActive(true);
            ClickLabel.SetActive(true);
        }
        else
        {
            TipTools.ShowTip("用户名密码错误！！", 2);
        }
    }

    public void procLumi(ResponsePackage obj)
    {
        if (obj.eventname == "onLumiSignSuccess")
        {
            isLogin = true;
            Login.SetActive(false);
            Singleton<PlayerData>.Instance.uid = obj.GetResData<LoginR>().uid;
            Singleton<BatNet>.Instance.GetSvrList(GetSerList);
            ServerPanel.SetActive(true);
            ClickLabel.SetActive(true);
        }
        else
        {
            TipTools.ShowTip("用户名密码错误！！", 2);
        }
    }

    public void procAGame(ResponsePackage obj)
    {
        Debug.Log(obj.eventname);
        // Only onAsdkLogin is handled, and success is code "0". Any other code shows the reply's
        // message.
        if (obj.eventname == "onAsdkLogin")
        {
            ASdkLoginData signDate = obj.GetResData<ASdkLoginData>();
            if (signDate.code == "0")
            {
                isLogin = true;
                Login.SetActive(false);
                Singleton<BatNet>.Instance.GetSvrList(GetSerList);
                ServerPanel.SetActive(true);
                ClickLabel.SetActive(true);
            }
            else
            {
                TipTools.ShowTip(signDate.msg, 3);
            }
        }
    }

    public void procELogin(ResponsePackage obj)
    {
        ASdkLoginData signDate = obj.GetResData<ASdkLoginData>();
        Debug.LogError("procELogin Code:" + signDate.code);
        // A nonzero code leaves the screen as it was and shows no tip.
        if (signDate.code == "0")
        {
            FileDB.Save("LoginSuccess", "true");

            isLogin = true;
            Login.SetActive(false);
            Singleton<BatNet>.Instance.GetSvrList(GetSerList);
            ServerPanel.SetActive(true);
            ClickLabel.SetActive(true);
        }
    }

    /// <summary>
    /// 登录返回账号密码
    /// </summary>
    /// <param name="str"></param>
    public void LoginCallBack(string str)
    {
        // The native string is split on '|' and its field order depends on the platform.
        // PlatformLumi sends six fields: uid, account name, app id, timestamp, token and sign.
        // PlatformAGame sends uid and token. PlatformEJieAndroid sends uid, username, token and
        // timestamp. A string with fewer fields than a branch reads throws on the array index.
        if (GameConst.Platform == GameConst.PlatformLumi)
        {
            string[] strs = str.Split('|');
            string uid = strs[0];
            string accountName = strs[1];
            string appId = strs[2];
            string timestamp = strs[3];
            string token = strs[4];
            string sign = strs[5];
            Debug.Log("登录成功,去服务器验签：：：" + strs);
            Singleton<BatNet>.Instance.LoginLumi(procLumi, uid, accountName, appId, timestamp, token, sign);
        }
        else if (GameConst.Platform.StartsWith(GameConst.PlatformAGame) && !isLogin)
        {
            string[] strs = str.Split('|');
            string uid = strs[0];
            string token = strs[1];
            Singleton<PlayerData>.Instance.uid = uid;
            Debug.Log("登录成功,去服务器验签：：：" + uid);
            Singleton<BatNet>.Instance.LoginAGame(procAGame, uid, token);
        }
        else if (GameConst.Platform.StartsWith(GameConst.PlatformEJieAndroid) && !isLogin)
        {
            string[] strs = str.Split('|');
            string uid = strs[0];
            string username = strs[1];
            string token = strs[2];
            string timestamp = strs[3];
            // This branch stores the token, not the uid, as PlayerData.uid.
            Singleton<PlayerData>.Instance.uid = token;
            Debug.Log("登录成功,去服务器验签：：：" + uid + "---" + username + "---" + timestamp);
            Singleton<BatNet>.Instance.LoginEJie(procELogin, uid, username, token, timestamp);
        }
    }

    private void SkipLogin()
    {
        // Both SkipBtn and CGEnd schedule this method. Cancelling the remaining invokes makes it
        // run once even if both fired.
        CancelInvoke("SkipLogin");
        if (!isLogin)
        {
            AudioTools.instance.GetNativeProxy().Login();
        }
    }

    private void ShowNotice()
    {
        // Reuses the fetched text if present. Otherwise GetNotice fills and shows it once the
        // reply arrives.
        if (isLoadNotice)
        {
            ShowNoticePanel();
        }
        else
        {
            Singleton<BatNet>.Instance.GetNotice(GetNotice);
        }
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "NextBtn":
                ShowNotice();
                break;

            case "NoticeBack":
                // Closing a notice that StartGame opened continues into the game with the same
                // checks as StartGame. Closing one opened by NoticeBtn only hides it.
                if (!isBtnOpenNotice)
                {
                    //进入游戏：
                    if (Singleton<PlayerData>.Instance.serverData.status == 3)
                    {
                        TipTools.ShowTip("服务器正在维护中", 3);
                        Singleton<BatNet>.Instance.GetSvrList(GetSerList);
                    }
                    else
                    {
                        if (GameTimer.getTime() > Singleton<PlayerData>.Instance.serverData.releaseTime)
                        {
                            GotyeManager.Instance.GotyeLogin();
                            Singleton<BatNet>.Instance.ReqAvata(procRequestAvata);
                        }
                        else
                        {
                            TipTools.ShowTip(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("服务器未开启，服务器将于{0}开启"), GameTimer.GetDifTimeToString(Singleton<PlayerData>.Instance.serverData.releaseTime)), 3);
                        }
                    }
                }
                Notice.SetActive(false);
                break;

            case "SkipBtn":
                CancelInvoke("PlayCGSoundAndText");
                AudioTools.instance.GetAudioManager().StopSE();
                AudioTools.instance.GetAudioManager().PlaySE("GameStart");
                CGGameObject.gameObject.SetActive(false);
                Invoke("SkipLogin", 0.5f);
                break;

            case "AgreeUserProtocol":
                Debug.Log("显示用户协议");
                break;

            case "NoticeBtn":
                isBtnOpenNotice = true;
                ShowNotice();
                break;

            case "StartGame":
                if (isLogin)
                {
                    // Before entering, the day's notice is shown once. isBtnOpenNotice is cleared
                    // so that closing the notice with NoticeBack goes on to enter.
                    if (!isNoticeShow)
                    {
                        isBtnOpenNotice = false;
                        ShowNotice();
                    }
                    else
                    {
                        //进入游戏：
                        if (Singleton<PlayerData>.Instance.serverData.status == 3)
                        {
                            // Status 3 is treated as maintenance: a tip shows and the server list
                            // is fetched again so the status can refresh.
                            TipTools.ShowTip("服务器正在维护中", 3);
                            Singleton<BatNet>.Instance.GetSvrList(GetSerList);
                        }
                        else
                        {
                            // Entry is allowed only after the server's releaseTime by
                            // GameTimer.getTime(). GotyeManager then logs in and the account's
                            // characters are requested, continuing in procRequestAvata.
                            if (GameTimer.getTime() > Singleton<PlayerData>.Instance.serverData.releaseTime)
                            {
                                GotyeManager.Instance.GotyeLogin();
                                Singleton<BatNet>.Instance.ReqAvata(procRequestAvata);
                            }
                            else
                            {
                                TipTools.ShowTip(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("服务器未开启，服务器将于{0}开启"), GameTimer.GetDifTimeToString(Singleton<PlayerData>.Instance.serverData.releaseTime)), 3);
                            }
                        }
                    }
                }
                else
                {
                    // If not logged in yet, the touch opens native login.
                    AudioTools.instance.GetNativeProxy().Login();
                }

                break;

            case "ServerBtn":
                Singleton<BatNet>.Instance.GetSvrList(GetSerList);
                Server.SetActive(true);
                break;

            case "SeverBack":
            // Closing the server list reloads the saved choice into showItem and PlayerData
            // through SetShowItem. It also drops the cached notice so the next one is fetched
            // anew.
            case "SeverSelectBtn":
                Server.SetActive(false);
                isLoadNotice = false;
                ServerPanel.GetComponent<UIServer>().SetShowItem();
                break;

            case "CloseBtn":
                Login.SetActive(false);
                ClickLabel.SetActive(true);
                break;

            case "LoginButton":
                // Account and password are saved before every login attempt, whatever the remember
                // toggle says.
                FileDB.Save("RememberAccount", username.value);
                FileDB.Save("RememberPassword", password.value);
                Singleton<BatNet>.Instance.Login(proc, username.value, password.value);
                break;

            case "RegistButton":
                regist = ResourceLoader.CreateCommonObj("registBorder", GameObject.Find("UI Root").transform).GetComponent<Regist>();
                regist.SetCallBack(registDone);
                break;

            case "QuickLoginButton":
                // Quick login sends empty credentials and saves the device id under eid, which
                // proc checks.
                FileDB.Save("eid", SystemInfo.deviceUniqueIdentifier);
                Singleton<BatNet>.Instance.Login(proc, "", "");
                break;

            case "DisplayPassWordToggle":
                // A checked toggle masks the input; UpdateLabel redraws the existing text in the
                // new mode.
                password.inputType = n.GetComponent<UIToggle>().value ? UIInput.InputType.Password : UIInput.InputType.Standard;
                password.UpdateLabel();
                break;

            case "AgreeUserProtocolToggle":
                n.GetComponent<UIToggle>().value = true;
                bool isAgree = n.GetComponent<UIToggle>().value;
                break;

            case "RememberAccountToggle":
                // Saves Remember when the toggle reads false at this point and deletes it
                // otherwise. Awake restores the fields only while the key exists.
                if (!rememberAccountToggle.value)
                {
                    FileDB.Save("Remember", "true");
                }
                else
                {
                    FileDB.DeleteKey("Remember");
                }
                break;

            case "StartCGBtn":
                PlayCGAnim();
                break;

            case "RuleBtn":
                RulePanel.SetActive(true);
                break;

            case "RuleCloseBtn":
                RulePanel.SetActive(false);
                break;

            case "ResetPassWordBtn":
                //正则表达式验证是否邮箱
                Regex reg = new Regex(@"^\s*([A-Za-z0-9_-]+(\.\w+)*@(\w+\.)+\w{2,5})\s*$");
                if (reg.IsMatch(username.value))
                {
                    Debug.Log("重置密码");
                    Singleton<BatNet>.Instance.UpdatePass(updatePassBack, username.value);
                }
                else
                {
                    TipTools.ShowTip("帐号不是一个有效的邮箱", 2);
                }
                break;
        }
    }

    private void updatePassBack(ResponsePackage obj)
    {
        if (obj.eventname == "onUpdatePass")
        {
            UpdatePassData upData = obj.GetResData<UpdatePassData>();
            TipTools.ShowTip(upData.msg, 5);
        }
    }

    private void PlayCGAnim()
    {
        AudioTools.instance.GetAudioManager().StopSE();
        cgIndex = 0;
        CGGameObject.gameObject.SetActive(true);
        // Clears the tracks so a replay from StartCGBtn starts from the beginning; cgIndex is
        // reset above for the same reason.
        CGAnim.state.ClearTracks();
        // SetEnd is called only on the first play. Replays queue the animation on track 1 and rely
        // on the handler set then.
        if (!isSetCGEnd)
        {
            isSetCGEnd = true;
            SkeletonAnimationController.SetEnd(CGAnim, CGEnd, 1, "CG animation", false);
        }
        else
        {
            CGAnim.state.AddAnimation(1, "CG animation", false, 0f);
        }
        PlayCGSoundAndText();
    }

    private void PlayCGSoundAndText()
    {
        // Cancels any pending call so a replay does not leave two caption timers running.
        CancelInvoke("PlayCGSoundAndText");
        AudioTools.instance.GetAudioManager().PlaySE("CG" + (cgIndex + 1));
        CGText.text = Singleton<TextTool>.Instance.LanguageForNGUI(cgTexts[cgIndex]);
        CGText.GetComponent<TypewriterEffect>().ResetToBeginning();
        // Typing speed is set so each caption finishes in half its slot: characters / seconds * 2,
        // truncated. Example: a 20-character line with 4 seconds gives 20 / 4 * 2 = 10 characters
        // per second, done in 2 seconds.
        CGText.GetComponent<TypewriterEffect>().charsPerSecond = (int)(Singleton<TextTool>.Instance.LanguageForNGUI(cgTexts[cgIndex]).Length / cgTimes[cgIndex] * 2.0f);
        // The last caption schedules nothing and stays up until CGEnd or SkipBtn. Earlier captions
        // call this method again after their slot, e.g. 5.5 seconds after the first.
        if (cgIndex >= cgTexts.Length - 1)
        {
            return;
        }
        Invoke("PlayCGSoundAndText", cgTimes[cgIndex]);
        cgIndex++;
    }

    private void CGEnd(Spine.AnimationState state, int trackIndex)
    {
        AudioTools.instance.GetAudioManager().StopSE();
        AudioTools.instance.GetAudioManager().PlaySE("GameStart");
        CGGameObject.gameObject.SetActive(false);
        // Login starts half a second later through SkipLogin, the same path SkipBtn uses.
        Invoke("SkipLogin", 0.5f);
    }

    private void registDone()
    {
        // Refills the login inputs from RememberAccount and RememberPassword when that key exists.
        if (FileDB.HasKey("RememberAccount"))
        {
            username.value = FileDB.Loads("RememberAccount");
            password.value = FileDB.Loads("RememberPassword");
        }
    }
}
