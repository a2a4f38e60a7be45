using UnityEngine;
using System;

public class BaseDailog : ButtonInterface {

	public UILabel text;
	private Action yesAction;
	private Action noAction;
	private Action sureAction;

	public BoxCollider col;

	public Transform border;

	//yes no 的容器
	public GameObject yesBtn;
	public GameObject noBtn;
	//sure btn
	public GameObject sureBtn;

	private Boolean isClose;

	void Start () {
		border.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// 提示窗口
	/// Show the dailog.
	/// </summary>
	/// <param name="txt">Text.</param>
	/// <param name="modal">If set to <c>true</c> modal.背景是否虚拟开关</param>
	/// <param name="yes">Yes.Yes委托</param>
	/// <param name="no">No.no委托</param>
	/// <param name="sure">Sure. 确定委托</param>
	/// <param name="isClose">If set to <c>true</c> is close.</param>
	public void ShowDailog(string txt, bool modal , Action yes , Action no , Action sure , bool isClose = true)
	{
		//窗口是否可关闭
		this.isClose = isClose;
		// The collider is enabled only for modal dialogs.
		this.col.enabled = modal;
		text.SetText (txt);
		// A non-null sure shows the single sure button. Otherwise yes and no show, even when both
		// actions are null.
		if (sure != null) {
			this.yesBtn.SetActive (false);
			this.noBtn.SetActive (false);
			this.sureBtn.SetActive (true);
		}
		else {
			this.yesBtn.SetActive (true);
			this.noBtn.SetActive (true);
			this.sureBtn.SetActive (false);
		}
		this.yesAction = yes;
		this.noAction = no;
		this.sureAction = sure;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//销毁类
	public void dis()
	{
		Destroy (this.gameObject);
	}

	public void readyDis()
	{
		this.dis ();
	}

    //触摸画面执行逻辑
    public override void procTouchUp ( GameObject n )
	{
		// Buttons are matched by GameObject name, so they must be named exactly "yesBtn", "noBtn"
		// or "sureBtn".
		switch (n.name) {
		case "yesBtn":
			if (yesAction != null) {
				yesAction.Invoke ();
			}
			//点击表示之后，立即销毁自己的
			if (isClose) {
				// Yes and sure close the dialog only when isClose is set.
				this.readyDis ();
			}
			break;
		case "noBtn":
			if (noAction != null) {
				noAction.Invoke ();
			}
			// No always closes the dialog, regardless of isClose.
			this.readyDis ();
			break;
		case "sureBtn":
			if (sureAction != null) {
				sureAction.Invoke ();
			}
			if (isClose) {
				this.readyDis ();
			}
			break;
		default:
			break;
		}
	}
}
