/*
 * Forwards NGUI press and drag events on this button to the ButtonInterface on bin, playing an
 * optional sound and a scale effect on press. A release is passed on only after an uncancelled
 * press.
 */
using UnityEngine;
using DG.Tweening;


public class Btn : MonoBehaviour {

	//监听的板，用于按下之后，触发的页面内
	public GameObject bin;

	public string sfxName = "no-sfx-zk";
	public ButtonFx btnFx;
	private bool isPressed = false;

	public bool noCheck = false;
	void Awake () {
		UIEventListener.Get (this.gameObject).onPress += this.down;
		UIEventListener.Get (this.gameObject).onDrag += this.drag;
		UIEventListener.Get (this.gameObject).onDragOut += this.dout;
	}

	//监听事件 - 拖动外部操作
	public void dout (GameObject obj)
	{
		DisFx ();
	}

	public void setNoCheck( bool b)
	{
		noCheck = b;
	}

	private bool checkAllowTouch()
	{
		bool rs = true;
		return rs;
	}
	//监听事件 - 拖动响应
	public void drag (GameObject o , Vector2 v)
	{
		//触发器底层脚本controller下的procDrag方法
		this.bin.GetComponent<ButtonInterface> ().procDrag (o, v);
	}

	//监听事件 - 按下响应
	public void down (GameObject button ,bool b)
	{
		if (checkAllowTouch()) {
			if (b) {
				//按下时的特效
				isPressed = true;
				// The default name means no sound; any other value is played through the shared
				// AudioManager.
				if (this.sfxName != "no-sfx-zk") {
					AudioTools.instance.GetAudioManager ().PlaySE (this.sfxName);
				}
				this.ShowFx ();
				this.bin.GetComponent<ButtonInterface> ().procTouchDown (button);
			}
			else if (isPressed) {
				// Dragging out calls DisFx, which clears isPressed, so a release after leaving the
				// button is not passed on as a tap.
				this.DisFx ();
				this.bin.GetComponent<ButtonInterface> ().procTouchUp (button);
			}
		}
	}

	private void DisFx ()
	{
		isPressed = false;
		switch (btnFx) {
		case ButtonFx.SCALE:
			// Pressing shrinks the button to 0.95 over 0.1 seconds and this restores full size.
			this.transform.DOScale ( Vector3.one , 0.1f);
			break;
		case ButtonFx.ALPHA:
			break;
		}
	}

	private void ShowFx ()
	{
		switch (btnFx) {
		case ButtonFx.SCALE:
			this.transform.DOScale ( new Vector3 (0.95f, 0.95f, 0.95f) , 0.1f );
			break;
		case ButtonFx.ALPHA:
			break;
		}
	}

}
