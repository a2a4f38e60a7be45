/*
 * Runs the settings panel: sound and music toggles stored as open or close under the keys se and
 * bgm, nickname editing paid with diamonds, redeem codes sent through BatNet, and logging out.
 * Each toggle press saves its key and calls Refresh, which reads the keys back to grey the
 * inactive button and to start or stop background music. Renaming goes from the edit button to a
 * confirm dialog to Sure; if Sure cannot spend the diamonds, it offers the recharge store.
 */
using UnityEngine;

public class UISettingPanel : ButtonInterface {
	public UISprite SoundOpenBtn;

	public UISprite SoundCloseBtn;

	public UISprite MusicOpenBtn;

	public UISprite MusicCloseBtn;

	public UIInput PlayerNameLabel;

	public UIInput RedeemCodeLabel;

	public GameObject RedeemCode;

	public UILabel UserLabel;

	public GameObject QuitLoginBtn;

	private System.Action backAction;

	public void Init(System.Action back) {
		// The account label and the logout button are shown only while a LoginSuccess key exists.
		UserLabel.gameObject.SetActive(FileDB.HasKey("LoginSuccess"));
		QuitLoginBtn.SetActive(FileDB.HasKey("LoginSuccess"));
		if (FileDB.HasKey("RememberAccount")) {
			UserLabel.text = "登出帐号（" + FileDB.Loads("RememberAccount") + "）";
		}
		backAction = back;
		Refresh();
	}

	/// <summary>
	/// Caps the name at 24 bytes in Encoding.Default by dropping the last character until it fits;
	/// under a one-byte-per-character encoding, a 26-letter ASCII name loses 2 letters. Bytes are
	/// counted rather than characters, so multi-byte characters use up the limit faster.
	/// </summary>
	public void ChangeValue() {
		string text = PlayerNameLabel.value;
		int num = 24;
		byte[] bytes = System.Text.Encoding.Default.GetBytes(text);
		if (num > 0 && (long)bytes.Length > num) {
			text = text.Substring(0, text.Length - 1);
			while ((long)System.Text.Encoding.Default.GetBytes(text).Length > num) {
				text = text.Substring(0, text.Length - 1);
			}
		}
		PlayerNameLabel.value = text;
	}

	public void Refresh() {
		Debug.Log("se = " + FileDB.Loads("se"));
		PlayerNameLabel.value = Singleton<PlayerData>.Instance.selfData.GetNickName();
		// Any stored value other than open, including an unset key, counts as off.
		if (FileDB.Loads("se") == "open") {
			GreyUIController.GetInstance().ChangeUISpriteToGray(SoundOpenBtn, bMapToGray: false, GreyUIController.AtlasName.WorldMap);
			GreyUIController.GetInstance().ChangeUISpriteToGray(SoundCloseBtn, bMapToGray: true, GreyUIController.AtlasName.WorldMap);
		}
		else {
			GreyUIController.GetInstance().ChangeUISpriteToGray(SoundOpenBtn, bMapToGray: true, GreyUIController.AtlasName.WorldMap);
			GreyUIController.GetInstance().ChangeUISpriteToGray(SoundCloseBtn, bMapToGray: false, GreyUIController.AtlasName.WorldMap);
		}
		if (FileDB.Loads("bgm") == "open") {
			GreyUIController.GetInstance().ChangeUISpriteToGray(MusicOpenBtn, bMapToGray: false, GreyUIController.AtlasName.WorldMap);
			GreyUIController.GetInstance().ChangeUISpriteToGray(MusicCloseBtn, bMapToGray: true, GreyUIController.AtlasName.WorldMap);
			// Music is started or stopped on every Refresh, so each toggle press applies the
			// setting at once.
			AudioTools.instance.GetAudioManager().PlayBGM("MapBG");
		}
		else {
			GreyUIController.GetInstance().ChangeUISpriteToGray(MusicCloseBtn, bMapToGray: false, GreyUIController.AtlasName.WorldMap);
			GreyUIController.GetInstance().ChangeUISpriteToGray(MusicOpenBtn, bMapToGray: true, GreyUIController.AtlasName.WorldMap);
			AudioTools.instance.GetAudioManager().StopBGM();
		}
	}

	public override void procTouchUp(GameObject n) {
		switch (n.name) {
		case "SoundOpenBtn":
			FileDB.Save("se", "open");
			Refresh();
			break;
		case "SoundCloseBtn":
			FileDB.Save("se", "close");
			Refresh();
			break;
		case "MusicOpenBtn":
			FileDB.Save("bgm", "open");
			Refresh();
			break;
		case "MusicCloseBtn":
			FileDB.Save("bgm", "close");
			Refresh();
			break;
		case "EditBtn":
			// The dialog only asks for confirmation; the diamonds are handled in Sure, and Cancel
			// does nothing.
			TipTools.ShowDailog(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("修改名称需要{0}钻石，\n是否修改？"), GameConfig.GetDaimond(200)), isTowBtn: true, Sure, Cancel);
			break;
		case "BackBtn":
			if (backAction != null) {
				backAction();
			}
			break;
		case "SureBtn":
			UseKey();
			break;
		case "QuitLoginBtn":
			// Removing LoginSuccess before loading the Start scene makes Init hide the account
			// label and the logout button the next time.
			FileDB.DeleteKey("LoginSuccess");
			UILoading.LoadingTo("Start", 0, null);
			break;
		}
	}

	private void UseKey() {
		// An empty code shows a tip and sends no request.
		if (RedeemCodeLabel.value == "") {
			TipTools.ShowTip("请输入兑换码");
		}
		else {
			Singleton<BatNet>.Instance.UseKey(UseKeyBack, RedeemCodeLabel.value);
		}
	}

	private void UseKeyBack(ResponsePackage obj) {
		if (obj.eventname == "onUseKey") {
			UseKeyData resData = obj.GetResData<UseKeyData>();
			// Codes 1 to 4 show failure tips and 200 shows success; any other code shows nothing.
			switch (resData.code) {
			case 1:
				TipTools.ShowTip("兑换码已使用");
				break;
			case 2:
				TipTools.ShowTip("兑换码已过期");
				break;
			case 3:
				TipTools.ShowTip("兑换码无效");
				break;
			case 4:
				TipTools.ShowTip("此礼包兑换码已经使用过");
				break;
			case 200:
				TipTools.ShowTip("兑换成功，道具将会通过邮件发送！");
				break;
			}
		}
	}

	private void Sure() {
		// The typed name is saved only when UseDaimond returns true for the rename price.
		if (Singleton<PlayerData>.Instance.UseDaimond((int)GameConfig.GetDaimond(200))) {
			Debug.Log("修改名称为：" + PlayerNameLabel.value);
			Singleton<PlayerData>.Instance.SetNickName(PlayerNameLabel.value);
			TipTools.ShowTip("设置成功", 1f);
		}
		else {
			TipTools.ShowDailog("钻石不足，请充值钻石!", isTowBtn: true, SureBuyDaimond, CancelBuy);
		}
	}

	private void SureBuyDaimond() {
		GameObject gameObject = ResourceLoader.CreateCommonObj("RechargeStorePanel", base.transform.parent);
		gameObject.GetComponent<UIRechargeStorePanel>().Init(null, bFromBuyDaimond: true);
	}

	private void CancelBuy() {
	}

	private void Cancel() {
	}
}
