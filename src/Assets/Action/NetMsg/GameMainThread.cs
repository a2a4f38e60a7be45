/*
 * Keeps one object alive across scene loads that drives periodic polling for the logged-in player.
 * Awake schedules repeating main-thread invokes: an HTTP pump every 0.1 s, broadcast fetch and
 * display, duplicate-login and server-status checks every 8 s, and a reflog every 30 s. It also
 * starts a worker thread that calls RunTimer once per second. Most polls run only while
 * PlayerData.selfData is non-null, so the callbacks that clear it also stop them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;

public class GameMainThread : MonoBehaviour {

    private BroadcastMsg broadcast;
    private Thread ts;
    private bool runThread;
    /// <summary>
    /// Server timestamps gathered by DefaultTimeStamp; only the last two entries are compared.
    /// </summary>
    private List<long> times;
    private int timerCount = 0;
    private int timeInterval = 10;//和服务器通信的时间间隔
    private bool isPause = false;
    /// <summary>
    /// Only ever incremented here, so after the third short gap every later response triggers the
    /// warning again.
    /// </summary>
    private int errorCount = 0;
    private long timePaused = 0;

    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(gameObject);
        broadcast = new BroadcastMsg();
        InvokeRepeating("RunHttp", 0.1f, 0.1f);
        InvokeRepeating("GetBroadcast", 2, 10);
        InvokeRepeating("ShowBroadcast", 5, 5);
        InvokeRepeating("RepeatEquipment", 1, 8);
        InvokeRepeating("GetSvrStatus", 1, 8);
        InvokeRepeating("SendReflog", 30.0f, 30.0f);
        Invoke("GetSeverTime", timeInterval);
        times = new List<long>();
        ts = new Thread(Run);
        runThread = true;
        ts.Start();
    }

    private void GetSvrStatus()
    {
        if (Singleton<PlayerData>.Instance.selfData != null)
        {
            Singleton<BatNet>.Instance.SvrStatus(StatusBack);
        }
    }

    private void StatusBack(ResponsePackage rp)
    {
        SvrStatus data = rp.GetResData<SvrStatus>();
        // Acts only when the reply is for the current server and its status prints as "3", then
        // returns the player to the Start scene in Maintain mode.
        if (data.svrName == Singleton<PlayerData>.Instance.serverData.svrName && data.status.ToString() == "3")
        {
            UIStart.StartType = ServerType.Maintain;
            // Clearing selfData before the scene load halts every poll guarded by the selfData
            // check.
            Singleton<PlayerData>.Instance.selfData = null;
            NoviceGuide.ClearHightLight();
            NoviceGuide.NoviceGuideGameObject.SetActive(false);
            UILoading.LoadingTo("Start", 0, null);
        }
    }
    private void RepeatEquipment()
    {
        if (Singleton<PlayerData>.Instance.selfData != null)
        {
            Singleton<BatNet>.Instance.RepeatEquipment(RepeatBack);
        }
    }

    private void RepeatBack(ResponsePackage rp)
    {
        // onUnique needs no action; only onRepeat logs the player out, with EquipmentSign as the
        // start type.
        if (rp.eventname == "onUnique")
        {

        }
        else if (rp.eventname == "onRepeat")
        {
            Singleton<PlayerData>.Instance.selfData = null;
            UIStart.StartType = ServerType.EquipmentSign;
            NoviceGuide.ClearHightLight();
            NoviceGuide.NoviceGuideGameObject.SetActive(false);
            UILoading.LoadingTo("Start", 0, null);
        }
    }

    void onQuit()
    {
        Application.Quit();
    }

    public void SendReflog()
    {
        if (Singleton<PlayerData>.Instance.selfData != null)
        {
            Singleton<BatNet>.Instance.SendReflog();
        }
    }
    /// <summary>
    /// 时间戳线程运行
    /// </summary>
    private void Run()
    {
        try
        {
            while (runThread)
            {
                // Sleeping before the call puts the first tick one second after Awake, and
                // RunTimer runs on this worker thread rather than Unity's main thread.
                Thread.Sleep(1000);
                RunTimer();
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("thread  error ==========  trackt " + e.StackTrace);
        }
        // Reached both after a normal stop, when runThread goes false, and after a caught
        // exception.
        UnityEngine.Debug.Log("thread is cournet...");
    }

    private void GetSeverTime()
    {
    }

    private void DefaultTimeStamp(ResponsePackage rp)
    {
        // Rescheduling first keeps the request chain alive even if reading the response throws.
        Invoke("GetSeverTime", timeInterval);
        TimeStamp rd = rp.GetResData<TimeStamp>();
        times.Add(rd.timestamp);
        if (times.Count > 1)
        {
            // With timeInterval 10, timestamps 1000 then 1008 give a gap of 8, which is below 10,
            // so the gap counts as an error.
            if (times[times.Count - 1] - times[times.Count - 2] < timeInterval)
            {
                errorCount++;
            }

            if (errorCount > 2)
            {
                UnityEngine.Debug.Log("作弊了");
                ShowACTWaring();
            }
        }
    }

    /// <summary>
    /// 作弊的提示内容
    /// </summary>
    private void ShowACTWaring()
    {

    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    private void QuitApp()
    {
        Application.Quit();
    }

    public void GetBroadcast()
    {
        if (Singleton<PlayerData>.Instance.selfData != null)
        {
            broadcast.GetBroadcast();
        }
    }

    public void ShowBroadcast()
    {
        if (Singleton<PlayerData>.Instance.selfData != null)
        {
            broadcast.ShowBroadcast();
        }
    }

    public void RunHttp()
    {
        Singleton<HttpConnection>.Instance.Update();
        Singleton<PlayerData>.Instance.UpdateFight();
        Singleton<PlayerData>.Instance.CheckResetTime();
    }

    public void RunTimer()
    {
        if (Singleton<PlayerData>.Instance.selfData != null)
        {
            Singleton<PlayerData>.Instance.UpdateTimes();
        }
    }

    public void OnApplicationFocus(bool b)
    {

    }

    public void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            // Emptying the list on pause keeps the time spent paused from being compared as a gap
            // after resume.
            times.Clear();
            CancelInvoke("GetSeverTime");
        }
        else
        {
            Invoke("GetSeverTime", timeInterval);
        }
    }

    public void OnApplicationQuit()
    {
        UnityEngine.Debug.Log("1111111111111111111111111111111 quit");
        // The native quit notice is sent only when the proxy is an AGameProxy.
        if (AudioTools.instance.GetNativeProxy() is AGameProxy)
        {
            AGameProxy ap1 = AudioTools.instance.GetNativeProxy() as AGameProxy;
            ap1.OutInGame("3");
        }

        GotyeManager.Instance.QuitRoom();
        // The worker thread sees this on its next loop check, up to a second later.
        runThread = false;
    }
}
