/*
 * Sends server commands over HTTP one at a time, in two independent lanes. Requests that show a
 * loading mask go to the main lane and all others go to the background lane. Update has to be
 * called repeatedly: each call starts the next HttpProxy in a lane only while that lane's busy
 * flag is clear. The proxy clears the flag again through its over delegate once it succeeds, is
 * dropped or is abandoned. Each payload is JSON encoded, then Base64 encoded, and posted in the
 * form field "d". The reply is Base64 decoded and handed to the caller wrapped in a
 * ResponsePackage.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using BestHTTP;
using TinyJSON;


/// <summary>
/// Holds the queues and busy flags for both lanes. Everything happens inside Request and Update,
/// with no locking.
/// </summary>
public class HttpConnection : Singleton<HttpConnection> {
    public HttpConnection()
    {

    }
    //主线程队列
    private Queue<HttpProxy> mainQueue = new Queue<HttpProxy>();
    /// <summary>
    /// Gets one token for each main-lane request, added in Request and removed in ResetMainThread.
    /// Its count is therefore the number of main requests that are queued or still in flight. This
    /// keeps the mask up after mainQueue has already emptied.
    /// </summary>
    private Queue<string> mainCheck = new Queue<string> ();

    //后台线程队列
    private Queue<HttpProxy> backgroundQueue = new Queue<HttpProxy>();

    //主线程是否处于工作状态
    bool mainThreadIsWork = false;

    //后台线程是否处于工作状态
    bool backThreadIsWork = false;

    /// <summary>
    /// Passed as the over delegate of every main-lane proxy. Its Dequeue balances the Enqueue done
    /// in Request.
    /// </summary>
    private void ResetMainThread()
    {
        mainThreadIsWork = false;
        mainCheck.Dequeue ();
    }

    private void ResetBackThread()
    {
        backThreadIsWork = false;
    }

    public int GetMainCount()
    {
       return mainQueue.Count;
    }

    /// <summary>
    /// The payload is built right away by the HttpProxy constructor, so bad arguments throw here,
    /// before anything is queued.
    /// </summary>
    public void Request( string order, System.Action<ResponsePackage> callback,bool showLoading=true, params object[] arg)
    {
		if (showLoading) {
			mainQueue.Enqueue (new HttpProxy (order, callback, showLoading, ResetMainThread, arg));
            mainCheck.Enqueue("1");
		} else {
			backgroundQueue.Enqueue (new HttpProxy (order, callback, showLoading, ResetBackThread, arg));
		}

    }


    /// <summary>
    /// Nothing in this class calls Update, so queued requests wait until the owner pumps it.
    /// </summary>
    public void Update()
    {

        ProcessMainHttp();
        ProcessBgHttp();
    }

    private void ProcessMainHttp()
    {
        // While a main request is in flight neither branch runs, so the mask stays up.
        if(!mainThreadIsWork)
        {
            if (mainQueue.Count > 0)
            {
                mainThreadIsWork = true;
                TipTools.ShowMaskLoading();
                mainQueue.Dequeue().Request();
            }
            else if (mainQueue.Count == 0 && mainCheck.Count ==0)
            {
                TipTools.DisMaskLoading();
            }

        }
    }
    private void ProcessBgHttp()
    {
        if (backgroundQueue.Count > 0 && !backThreadIsWork )
        {
            backThreadIsWork = true;
            backgroundQueue.Dequeue().Request();
        }
    }
}

/// <summary>
/// Carries one request. The payload is built once in the constructor, so a retry sends exactly the
/// same data again.
/// </summary>
public class HttpProxy
{

    string preOrder;
    object preHsp;
    System.Action<ResponsePackage> preCallBack;
    bool needShow;
    System.Action httpOver;

    public HttpProxy( string order, System.Action<ResponsePackage> callback,bool showLoading, System.Action over,params object[] arg)
    {
        needShow = showLoading;
        preOrder = order;

        preHsp = HttpSendPackage.CreaateRequestPackage(order, arg);
        preCallBack = callback;
        httpOver = over;

    }


    public void Request()
    {
        HTTPRequest request = new HTTPRequest(new Uri(GameConfig.HTTP_URL), HTTPMethods.Post, OnRequestFinished);
        request.Cookies.Clear();
        // The identity cookies come from PlayerData and are read when the request is sent, not
        // when it is queued.
        request.Cookies.Add(new BestHTTP.Cookies.Cookie("uid", (string)Singleton<PlayerData>.Instance.uid));
        request.Cookies.Add(new BestHTTP.Cookies.Cookie("pid", (string)Singleton<PlayerData>.Instance.pids));
        request.AddField("d", encoding(preOrder, preHsp));
        request.Send();

    }

    /// <summary>
    /// For example, it produces Base64 of {"eventname":order,"args":{...fields of hsp...}}, written
    /// without TinyJSON type hints.
    /// </summary>
    public static string encoding(string eventname, object hsp)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("eventname", eventname);
        dic.Add("args", TinyJSON.JSON.ToMap(hsp));
        string data_base64 = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(TinyJSON.JSON.Dump(dic, TinyJSON.EncodeOptions.NoTypeHints)));
        return data_base64;
    }

    private void OnRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        // A reply counts as success only when a response exists, its status is 200 and the request
        // finished. The finally block releases the lane even if the callback throws.
        if (response != null && response.StatusCode == 200 && request.State == HTTPRequestStates.Finished)
        {

            try
            {
                System.Text.Encoding encode = System.Text.Encoding.UTF8;
                string resultJson = encode.GetString(System.Convert.FromBase64String(response.DataAsText));
                if (preCallBack != null)
                {
                    preCallBack(new ResponsePackage(preOrder, resultJson));
                }
            }
            finally
            {
                Cancel();
            }
        }
        else
        {
            // A failed main-lane request keeps its lane busy and shows a dialog. Retry calls
            // Request again, and the other choice goes to ServerOver. A failed background request
            // releases its lane and never invokes the callback.
            if (needShow)
            {
                TipTools.ShowDailog("服务器忙是否重试？", true, Request, ServerOver, null, true);
            }
            else
            {
                Cancel();
            }
        }
    }

    void Cancel()
    {
        if (httpOver != null)
        {
            httpOver();
        }
    }

    /// <summary>
    /// Releases the lane first, then clears the player's data, hides the guide and loads the
    /// "Start" scene.
    /// </summary>
    private void ServerOver()
    {
        Cancel();
        Singleton<PlayerData>.Instance.selfData = null;
     NoviceGuide.ClearHightLight();
     NoviceGuide.NoviceGuideGameObject.SetActive(false);
        UILoading.LoadingTo("Start");
    }


}
