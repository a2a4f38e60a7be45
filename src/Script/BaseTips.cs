/*
 * Shows a short text tip that fades in and then fades out after a given time, or a banner that
 * scrolls its text right to left and runs a callback at the end. Both paths destroy the object
 * when done, and the scrolling path clears TipTools.scrollTipIsActive.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System;

public class BaseTips : MonoBehaviour {

	public UISprite border;
	public UILabel label;
	public TweenAlpha alpha;
	public TweenPosition postion;
	private Action scrollEnd;


	void Start () {
		//设置为0，为了及时淡出绘画
		border.alpha = 0;
	}

	//提示文字的滚动
	public void ShowScrollTip( string txt ,Action scrollEnd = null)
	{
		this.scrollEnd = scrollEnd;
		// The count is bytes in the system default encoding, not characters; integer division by 5
		// gives the duration, so a 12-byte text scrolls for 2 seconds.
		byte[] bt = System.Text.Encoding.Default.GetBytes (txt);
		//设置postion的duration时，预计滚动文字的移动速度为每个字符5px/秒.
		postion.duration = bt.Length / 5;
		//txt即字符个数,font是已知的，主要设置移动到起点和结束x坐标
		postion.from = new Vector3(140, label.transform.localPosition.y, label.transform.localPosition.z);
		// The end x grows with text length: 12 bytes at font size 20 gives -12 * 20 - 200 = -440.
		postion.to = new Vector3(-bt.Length * label.fontSize - 200, label.transform.localPosition.y, label.transform.localPosition.z);
		//滚动控件postion的onFinished添加动作，移动到最后调用结束动作.
		postion.SetOnFinished(endScroll);

		//开始滚动文字
		postion.PlayForward();
		//设置alpha的duration为0.3
		alpha.duration = 0.3f;
		//开始播放alpha：从alpha控件中设定的动画值
		alpha.PlayForward();
		//设置文字
		label.text = txt;
		//设置开始位置为界面宽
		label.transform.localPosition = new Vector3(NGUITools.screenSize.x, label.transform.localPosition.y, label.transform.localPosition.z);
	}

	//显示提示信息
	public void ShowTip(string txt, float time)
	{
		//设置文字
		label.SetText (txt);
		//渐变效果的时间
		alpha.duration = 0.3f;
		//播放效果
		alpha.PlayForward();
		//协程计时结束
		StartCoroutine (dis (time));
	}

	public void endScroll()
	{
		//文字提示已经滚动完毕
		TipTools.scrollTipIsActive = false;

		if (scrollEnd != null) {
			scrollEnd.Invoke ();
		}

		//销毁自己
		Destroy(this.gameObject);
	}

	//关闭类
	public void end()
	{
		Destroy (this.gameObject);
	}

	IEnumerator dis(float time)
	{
		yield return new WaitForSeconds (time);
		//销毁自己
		alpha.SetOnFinished (end);
		// The reverse fade must finish before end destroys the object.
		alpha.PlayReverse ();
	}

	void Update () {
	
	}
}
