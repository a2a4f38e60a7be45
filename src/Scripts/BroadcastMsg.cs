/*
 * Collects server broadcast messages and mail and shows the messages one at a time as scrolling
 * tips. GetBroadcast asks the network for a response, and Brodcast sorts the messages it returns
 * into a priority queue and a general queue. Each ShowBroadcast call then takes at most one
 * message, taking from the priority queue first.
 */
using System.Collections.Generic;
public class BroadcastMsg
{
	private Queue<MsgRaw> barodcas;

	private Queue<MsgRaw> playerBarodcas;

	public BroadcastMsg()
	{
		barodcas = new Queue<MsgRaw>();
		playerBarodcas = new Queue<MsgRaw>();
	}

	private void Brodcast(ResponsePackage rp)
	{
		List<MsgRaw> msg = rp.GetMsg();
		for (int i = 0; i < msg.Count; i++)
		{
			// Priority messages are queued without the duplicate check. Other messages are skipped
			// only when identical text is still waiting in the general queue.
			if (IsPlayerGetRareItem(msg[i].content))
			{
				playerBarodcas.Enqueue(msg[i]);
			}
			else if (!HasMsg(msg[i].content))
			{
				barodcas.Enqueue(msg[i]);
			}
		}
		List<MailRaw> mail = rp.GetMail();
		for (int j = 0; j < mail.Count; j++)
		{
			Singleton<PlayerData>.Instance.AddMails(mail[j]);
		}
		// The mail sound plays once for the whole batch, not once for each mail.
		if (mail.Count > 0)
		{
			AudioTools.instance.GetAudioManager().PlaySE("EmailSE", 0f);
		}
	}

	private bool HasMsg(string msg)
	{
		foreach (MsgRaw barodca in barodcas)
		{
			if (barodca.content == msg)
			{
				return true;
			}
		}
		return false;
	}

	public void GetBroadcast()
	{
		// Polling happens only after the player's own data exists and while role updates are not
		// stopped.
		if (Singleton<PlayerData>.Instance.selfData != null && !Singleton<PlayerData>.Instance.stopUpdateRolePro)
		{
			Singleton<BatNet>.Instance.GetBroadcast(Brodcast);
		}
	}

	public void ShowBroadcast()
	{
		// A tip that is already scrolling is not interrupted, and the queues keep their messages
		// until a later call.
		if (TipTools.scrollTipIsActive)
		{
			return;
		}
		MsgRaw msgRaw = null;
		if (playerBarodcas.Count > 0)
		{
			msgRaw = playerBarodcas.Dequeue();
		}
		else if (barodcas.Count > 0)
		{
			msgRaw = barodcas.Dequeue();
		}
		if (msgRaw != null)
		{
			TipTools.ShowScrollTips(msgRaw.content);
		}
	}

	private bool IsPlayerGetRareItem(string msg)
	{
		// A message counts as priority when it contains the localized form of a fixed phrase.
		return msg.IndexOf(Singleton<TextTool>.Instance.LanguageForNGUI("恭喜玩家")) != -1;
	}
}
