/*
 * Registration form. The register button sends the name and password to BatNet.Regist when both
 * are filled in, and ProcRegist handles the answer, closing the form and calling the SetCallBack
 * callback on success. A toggle switches the password field between hidden and plain text.
 */
using System;
using UnityEngine;

public class Regist : ButtonInterface
{
	private void Start()
	{
		UIEventListener uieventListener = UIEventListener.Get(this.DisplayPasswordToggle);
		uieventListener.onClick = new UIEventListener.VoidDelegate(this.DisPlayPasswordBtnClick);
	}

	public void SetCallBack(Action callBack)
	{
		this.registCallBack = callBack;
	}

	private void DisPlayPasswordBtnClick(GameObject toggle)
	{
		// A checked toggle shows the password; UpdateLabel redraws the field in the new mode.
		this.pwd.inputType = ((!toggle.GetComponent<UIToggle>().value) ? UIInput.InputType.Password : UIInput.InputType.Standard);
		this.pwd.UpdateLabel();
	}

	public void ProcRegist(ResponsePackage obj)
	{
		if (obj.eventname == "onRegisterSuccess")
		{
			// Stored credentials are overwritten only when a remembered account already exists.
			if (FileDB.HasKey("RememberAccount"))
			{
				FileDB.Save("RememberAccount", this.name.value);
				FileDB.Save("RememberPassword", this.pwd.value);
			}
			TipTools.ShowTip("注册成功，请登录！！", 1f);
			// Destroy takes effect later in the frame, so the callback below still runs.
			UnityEngine.Object.Destroy(base.gameObject);
			if (this.registCallBack != null)
			{
				this.registCallBack.Invoke();
			}
		}
		else
		{
			TipTools.ShowTip("注册失败！！", 1f);
		}
	}

	public override void procTouchUp(GameObject n)
	{
		string name = n.name;
		if (name != null)
		{
			if (!(name == "RegistButton"))
			{
				if (name == "CloseBtn")
				{
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
			else if (this.name.value != "" && this.pwd.value != "")
			{
				Singleton<BatNet>.Instance.Regist(new Action<ResponsePackage>(this.ProcRegist), new object[]
				{
					this.name.value,
					this.pwd.value
				});
			}
			else
			{
				TipTools.ShowTip("请输入正确的用户名和密码", 2f);
			}
		}
	}

	public UIInput name;

	public UIInput pwd;

	public GameObject DisplayPasswordToggle;

	private Action registCallBack;
}
