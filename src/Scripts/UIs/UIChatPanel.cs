/*
 * Runs a sliding chat panel: Start replays GotyeManager's stored history, then polls for new
 * messages every 0.5 s after a 1 s delay. Messages travel as "nickname||text", are coloured by
 * sender type with NGUI colour tags, and are shown on pooled ChatLabel objects, each also appended
 * to GotyeManager's history list. The sign of Arrow's x scale records the panel state: 1 means
 * closed, where new messages raise the unread counter, and -1 means open. ShowPanel plays the
 * tween and flips that sign.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;

public class UIChatPanel : ButtonInterface
{
	public enum ChatType
	{
		Player,
		OtherPlayer,
		System
	}

	public GameObject ShowBtn;
	public GameObject ChatNumBtn;
	public UILabel ChatNumLabel;
	public UIInput ChatInputLabel;
	public Transform ChatItems;
	public UIScrollBar ScrollBar;
	public Transform Arrow;
	public TweenTransform TweenTrans;
	public UITable ItemTable;
	List<GameObject> chatLabels;
	GameObject chatLabel;
	int itemCount;
	List<string> messages;

	/// <summary>
	/// Cap on label objects; beyond it the oldest label is moved to the end and reused.
	/// </summary>
	int maxCount = 2000;

	void Start ()
	{
		TweenTrans.duration = 0.25f;
		chatLabels = new List<GameObject> ();
		messages = new List<string> ();
		itemCount = 0;
		chatLabel = ResourceLoader.loadGameObject ("Prefab/UI/Common/ChatLabel");

		transform.localPosition = TweenTrans.from.transform.localPosition;
		ChatNumLabel.text = "0";
		if (GotyeManager.Instance.GetOldMessageList ().Count > 0) {
			ShowOldMessage ();
		}
		InvokeRepeating ("GetMessage", 1, 0.5f);
	}

	void ShowOldMessage ()
	{
		List<string[]> list = GotyeManager.Instance.GetOldMessageList ();
		for (int i = 0; i < list.Count; i++) {
			GameObject go;
			if (chatLabels.Count < maxCount) {
				go = Instantiate (chatLabel);
				chatLabels.Add (go);
			} else {
				go = chatLabels [0];
				chatLabels.RemoveAt (0);
				chatLabels.Add (go);
			}
			go.GetComponent<ChatLabel> ().Init (list [i] [0], list [i] [1]);
			go.transform.SetParent (ChatItems, false);
			itemCount++;
		}
		ItemTable.Reposition ();
		Invoke ("SetScrollBar", 0.1f);
	}

	void GetMessage ()
	{

		messages = GotyeManager.Instance.GetMessageList ();
		if (messages == null) {
			return;
		}
		bool isPlus = false;
		// Drains the fetched list. A sender whose text before "||" equals the player's nickname
		// gets the Player colour. Each add skips scrolling, so the table is laid out and scrolled
		// once per batch.
		while (messages.Count > 0) {
			int temp = messages [0].IndexOf ("||");
			string nickNameTemp = "";
			if (temp != -1) {
				nickNameTemp = messages [0].Substring (0, temp);
			}
			if (nickNameTemp == Singleton<PlayerData>.Instance.GetNickName ()) {
				AddMesage (messages [0], ChatType.Player, false);
			} else {
				AddMesage (messages [0], ChatType.OtherPlayer, false);
			}
			messages.RemoveAt (0);
			isPlus = true;
		}
		if (isPlus) {
			ItemTable.Reposition ();
			Invoke ("SetScrollBar", 0.1f);
		}

	}

	void GetBroadcast ()
	{
		// Fetched only when role data exists and updates are not stopped; each broadcast is added
		// as a System message.
		if (Singleton<PlayerData>.Instance.selfData != null && !(bool)Singleton<PlayerData>.Instance.stopUpdateRolePro) {
			Singleton<BatNet>.Instance.GetBroadcast (Brodcast);
		}
	}

	void Brodcast (ResponsePackage rp)
	{
		List<MsgRaw> list = rp.GetMsg ();
		for (int i = 0; i < list.Count; i++) {
			AddMesage (list [i].content, ChatType.System);
		}
	}

	void SetMessageCount ()
	{
		// When closed (x = 1), the count button replaces ShowBtn and the unread count rises by
		// one; when open, the count stays at 0.
		if (Arrow.localScale.x == 1) {
			ShowBtn.SetActive (false);
			ChatNumBtn.SetActive (true);
			ChatNumLabel.text = (int.Parse (ChatNumLabel.text) + 1).ToString ();
		} else {
			ChatNumLabel.text = "0";
			ShowBtn.SetActive (true);
			ChatNumBtn.SetActive (false);
		}
	}

	public void HidePanel ()
	{
		Arrow.localScale = new Vector3 (-1, 1, 1);
		ShowPanel ();
	}

	public override void procTouchUp  (GameObject n)
	{
		switch (n.name) {
		case "ShowBtn":
			ShowPanel ();
			break;
		case "ChatNumBtn":
			ChatNumLabel.text = "0";
			Arrow.localScale = new Vector3 (1, 1, 1);
			ShowPanel ();
			ShowBtn.SetActive (true);
			ChatNumBtn.SetActive (false);
			break;
		case "SendBtn":
			if (ChatInputLabel.value != "") {
				// Sends "nickname||text"; the message is shown locally only when SendMessageBack
				// reports success, which then clears the input.
				GotyeManager.Instance.GotyeSendMessage (Singleton<PlayerData>.Instance.GetNickName () + "||" + ChatInputLabel.value, SendMessageBack);
			} else {
				Debug.Log ("输入为空");
			}
			break;
		}
	}

	void SendMessageBack (bool isSend)
	{
		if (isSend) {
			AddMesage (Singleton<PlayerData>.Instance.GetNickName () + "||" + ChatInputLabel.value, ChatType.Player);
			ChatInputLabel.value = "";
		} else {
			TipTools.ShowTip ("发送失败，请重试", 2f);
		}
	}

	void ShowPanel ()
	{

		// At x = -1 (open) the tween plays back to closed; otherwise it opens and scrolls to the
		// newest line. The flip keeps the sign in step with the panel.
		if (Arrow.localScale.x == -1) {
			TweenTrans.PlayReverse ();
		} else {
			TweenTrans.PlayForward ();
			ScrollBar.value = 1;
		}
		Arrow.localScale = new Vector3 (Arrow.localScale.x * -1, 1, 1);
	}

	public void AddMesage (string str, ChatType type = ChatType.Player, bool isScroll = true)
	{
		SetMessageCount ();
		string color = "";
		switch (type) {
		case ChatType.Player:
			// Player text loses newlines and square brackets so it cannot carry NGUI markup;
			// System text keeps its markup.
			str = str.Replace ("\n", "");
			str = str.Replace ("[", "");
			str = str.Replace ("]", "");
			color = "[01CDEF]";
			break;
		case ChatType.OtherPlayer:
			str = str.Replace ("\n", "");
			str = str.Replace ("[", "");
			str = str.Replace ("]", "");
			color = "[DEDA78]";
			break;
		case ChatType.System:
			color = "[FC00FF]";
			break;
		}
		// Text without "||" is logged and dropped. "Ann||hi" from another player becomes nickname
		// "Ann" and chat "[DEDA78]hi[-]".
		if (str.IndexOf ("||") == -1) {
			Debug.LogError ("这不是一个正常的消:___" + str);
			return;
		}
		string chat = str.Substring (str.IndexOf ("||") + 2);
		string nickName = str.Substring (0, str.IndexOf ("||"));
		chat = color + chat + "[-]";
		GameObject go;
		if (chatLabels.Count < maxCount) {
			go = Instantiate (chatLabel);
			chatLabels.Add (go);
		} else {
			go = chatLabels [0];
			chatLabels.RemoveAt (0);
			chatLabels.Add (go);
		}
		GotyeManager.Instance.GetOldMessageList ().Add (new string[]{ nickName, chat });
		go.GetComponent<ChatLabel> ().Init (nickName, chat);
		go.transform.SetParent (ChatItems, false);
		// A new label starts far off to one side until Reposition lays out the table.
		go.transform.localPosition = new Vector3 (0, 10000, 0);
		itemCount++;
		ItemTable.Reposition ();
		if (isScroll) {
			Invoke ("SetScrollBar", 0.1f);
		}
	}

	void SetScrollBar ()
	{
		// Setting 0.99 first makes the move to 1 a real change, so the bar jumps to the end even
		// when it already reads 1.
		ScrollBar.value = 0.99f;
		ScrollBar.value = 1;
	}

	string GetChats (string notice)
	{
		// Splits notice into lines that fit. It grows a prefix one character at a time in the
		// prefab's UILabel until the height passes 30, then cuts one character earlier. When that
		// piece has no CJK characters after the nickname, the cut moves back to the last space and
		// a newline is added. It repeats on the rest until the remainder fits.
		bool loop = true;	
		string chatsResult = "";		
		UILabel label = chatLabel.GetComponent<UILabel> ();
		int nickNameOffset = notice.IndexOf ("||");
		string nickName = "";
		if (nickNameOffset != -1) {
			// The nickname kept here includes the first "|": "Ann||hi" gives "Ann|", whose length
			// HasChinese skips.
			nickName = notice.Substring (0, nickNameOffset + 1);
		}
		while (loop) {
			label.text = "";
			for (int i = 0; i < notice.Length; i++) {
				label.text = notice.Substring (0, i + 1);
				if (i >= (notice.Length - 1)) {
					chatsResult += notice.Substring (0, i + 1);
					notice = notice.Remove (0, i + 1);
					loop = false;

				} else if (label.height > 30) {	
					nickNameOffset = i - 1;//储存截断标识				
					string data = notice.Substring (0, nickNameOffset);
					if (!HasChinese (data, nickName, i)) {
						if (data.LastIndexOf (" ") != -1) {//发现空格替换						
							nickNameOffset = data.LastIndexOf (" ") + 1;//开头调整
							data = notice.Substring (0, nickNameOffset);
							data += "\n";
						}
					}
					chatsResult += data;
					notice = notice.Remove (0, nickNameOffset);
					break;
				}
			}
		}
		return chatsResult;
	}

	/// <summary>
	/// True when str, after dropping nickName.Length leading characters, contains a character from
	/// U+4E00 to U+9FA5, the CJK unified ideograph range.
	/// </summary>
	public bool HasChinese (string str, string nickName, int index)
	{
		bool reval;
		if (nickName == "") {
			reval = Regex.IsMatch (str, @"[\u4e00-\u9fa5]");
		} else {
			str = str.Substring (nickName.Length);
			reval = Regex.IsMatch (str, @"[\u4e00-\u9fa5]");
		}

		return reval;
	} 
}
