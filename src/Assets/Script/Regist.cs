using System;
using UnityEngine;

// Token: 0x020005FD RID: 1533
public class Regist : ButtonInterface
{
	// Token: 0x0600338D RID: 13197 RVA: 0x001A4F2C File Offset: 0x001A332C
	private void Start()
	{
		UIEventListener uieventListener = UIEventListener.Get(this.DisplayPasswordToggle);
		uieventListener.onClick = new UIEventListener.VoidDelegate(this.DisPlayPasswordBtnClick);
	}

	// Token: 0x0600338E RID: 13198 RVA: 0x001A4F58 File Offset: 0x001A3358
	public void SetCallBack(Action callBack)
	{
		this.registCallBack = callBack;
	}

	// Token: 0x0600338F RID: 13199 RVA: 0x001A4F64 File Offset: 0x001A3364
	private void DisPlayPasswordBtnClick(GameObject toggle)
	{
		this.pwd.inputType = ((!toggle.GetComponent<UIToggle>().value) ? UIInput.InputType.Password : UIInput.InputType.Standard);
		this.pwd.UpdateLabel();
	}

	// Token: 0x06003390 RID: 13200 RVA: 0x001A4F98 File Offset: 0x001A3398
	public void ProcRegist(ResponsePackage obj)
	{
		if (obj.eventname == "onRegisterSuccess")
		{
			if (FileDB.HasKey("RememberAccount"))
			{
				FileDB.Save("RememberAccount", this.name.value);
				FileDB.Save("RememberPassword", this.pwd.value);
			}
			TipTools.ShowTip("注册成功，请登录！！", 1f);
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

	// Token: 0x06003391 RID: 13201 RVA: 0x001A5058 File Offset: 0x001A3458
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

	// Token: 0x04003239 RID: 12857
	public UIInput name;

	// Token: 0x0400323A RID: 12858
	public UIInput pwd;

	// Token: 0x0400323B RID: 12859
	public GameObject DisplayPasswordToggle;

	// Token: 0x0400323C RID: 12860
	private Action registCallBack;
}
