using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using MiniJSON;
using System;

public class Starter : MonoBehaviour {
	public GameObject CoverObj;

	public Image CoverImage;

	public Text Tip;

    public Text GameVer;


    public GameObject MessagePrefab;

	public GameObject DlgPrefab;

	public GameObject LoadingPrefab;

    public GameObject eventSystem;

    public GameObject tips;
    public GameObject login;

    public GameObject MoreGame;

    private GameObject loadingGO = null;

	public void Awake()
	{
		DontDestroyOnLoad (this);

        Singleton<Globals>.Instance.Init();
    }

	public void Start () 
	{
		Tip.DOFade (0.1f, 1f).SetLoops(-1, LoopType.Yoyo).SetEase (Ease.InCirc);
        StartCoroutine(SaveTimer());
        GameVer.text += Singleton<Globals>.Instance.MNativeProxy.GetGameVer();

        if (Singleton<Globals>.Instance.MNativeProxy.IsShowMoreGames())
        {
            MoreGame.SetActive(true);
        }
        else
        {
            MoreGame.SetActive(false);
        }
    }

    public void closeTip()
    {
        tips.SetActive(false);
    }

    public void openTip()
    {
        tips.SetActive(true);
    }

    public void showLogin()
    {
        login.SetActive(true);
        Debug.Log("12323");
        login.transform.Find("border").transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
    }

    public void OnClickCover()
    {
		Invoke ("HideCover", 0.1f);
	}

    public void OnClickMoreGame()
    {
        Singleton<Globals>.Instance.MNativeProxy.PopupMoreApps();
    }

	public void HideCover()
	{
		CoverObj.SetActive (false);
	}

	public void ShowCover()
	{
		CoverObj.SetActive (true);
	}

	public void SetEnableFlashLogo(bool _enable)
	{
		
	}

	public void OnDestroy()
	{
	}

	public void ShowMessage (string msg) 
	{
		GameObject dlg = GameObject.Instantiate (MessagePrefab) as GameObject;
        GameObject canvas = GameObject.Find("Canvas");
        if(canvas ==null)
        {
            canvas = GameObject.Find("EasyTouchControlsCanvas");
        }
        if (canvas == null)
            return;
        dlg.transform.SetParent(canvas.transform);
		dlg.transform.localPosition = Vector3.zero;
		dlg.transform.localScale = Vector3.one;

		GeneralMessage gm = dlg.GetComponent<GeneralMessage> ();
		gm.SetMessage (msg);

	}

	public void ShowYesNoDialog(string _prompt, GeneralDlg.OnClickEvent _confirmEvent=null, GeneralDlg.OnClickEvent _cancelEvent=null)
	{
		GameObject dlg = GameObject.Instantiate (DlgPrefab) as GameObject;
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas == null)
        {
            canvas = GameObject.Find("EasyTouchControlsCanvas");
        }
        if (canvas == null)
            return;
        dlg.transform.SetParent(canvas.transform);
		dlg.transform.localPosition = Vector3.zero;
		dlg.transform.localScale = Vector3.one;
		
		GeneralDlg gd = dlg.GetComponent<GeneralDlg> ();
		gd.PopupYesNoDialog (_prompt, _confirmEvent, _cancelEvent);
	}

	public void ShowConfirmNoDialog(string _prompt, GeneralDlg.OnClickEvent _confirmEvent=null)
	{
		GameObject dlg = GameObject.Instantiate (DlgPrefab) as GameObject;
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas == null)
        {
            canvas = GameObject.Find("EasyTouchControlsCanvas");
        }
        if (canvas == null)
            return;
        dlg.transform.SetParent(canvas.transform);
		dlg.transform.localPosition = Vector3.zero;
		dlg.transform.localScale = Vector3.one;
		
		GeneralDlg gd = dlg.GetComponent<GeneralDlg> ();
		gd.PopupConfirmDialog (_prompt, _confirmEvent);
	}

	public void ShowLoadingDlg()
	{
		if (loadingGO == null) {
			loadingGO = GameObject.Instantiate (LoadingPrefab) as GameObject;
		}
		GameObject canvas = GameObject.Find("Canvas");
        if (canvas == null)
        {
            canvas = GameObject.Find("EasyTouchControlsCanvas");
        }
        if (canvas == null)
            return;
        loadingGO.transform.SetParent(canvas.transform);
		loadingGO.transform.localPosition = Vector3.zero;
		loadingGO.transform.localScale = Vector3.one;
		loadingGO.SetActive (true);

	}

	public void HideLoadingDlg()
	{
		if (loadingGO != null ) {
			loadingGO.SetActive(false);
		}
	}



    public void payResult(string json)
    {
        Dictionary<string, object> jsonPay = (Dictionary<string, object>)MiniJSON.Json.Deserialize(json);
        int status= Convert.ToInt32(jsonPay["status"]);
        int orderType= Convert.ToInt32(jsonPay["code"]);
        switch (status)
        {
            case 0:
                //timeOut
                ShowConfirmNoDialog("支付超时!");
                break;
            case 1:
                //success
                payResult(orderType);
                break;
            case 2:
                //falier
                ShowConfirmNoDialog("支付失败!");
                break;
            case 3:
                //cancel
                ShowMessage("取消支付");
                break;
            default:
                ShowConfirmNoDialog("支付失败!");
                break;
        }
    }

    public void payResult(int code)
    {
        UIRechargeStorePanel store = FindObjectOfType<UIRechargeStorePanel>();
        if (store != null)
            store.PurchaseDone(code.ToString());
    }

    IEnumerator SaveTimer()
    {
        yield return new WaitForSeconds(3f);
    }
}
