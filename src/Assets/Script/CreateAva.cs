/*
 * Runs the character-creation screen: choosing the soldier or mage, rolling random names with a
 * dice animation, and submitting. Submitting chains three server calls. CreateAvata answers into
 * PrcoCreate, which stores the new pid, builds the starting package, reports the starting grants
 * and saves the package through SavePlayer with its level list held back. SaveLevel then sends
 * that level list alone, and ProcInit finally hands the package to the callback given to init.
 * Start loads the name table used for every rolled name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Spine;
using UnityEngine;

public class CreateAva : ButtonInterface
{
	private void Start()
	{
		this.list = GameDB.GetAllNames();
		this.manName = this.GetSurname() + this.GetMan();
		this.womanName = this.GetSurname() + this.GetWoman();
		this.manDepth = this.ManPlayer.GetComponent<Renderer>().sortingOrder;
		this.SetManOrWoman(true);
	}

	/// <summary>
	/// Caps the typed name at 24 bytes in the platform default encoding by dropping trailing
	/// characters one at a time until it fits; a 26-byte name loses its last character and is then
	/// measured again.
	/// </summary>
	public void ChangeValue()
	{
		string text = this.username.value;
		int num = 24;
		byte[] bytes = Encoding.Default.GetBytes(text);
		if (num > 0 && bytes.Length > num)
		{
			text = text.Substring(0, text.Length - 1);
			while (Encoding.Default.GetBytes(text).Length > num)
			{
				text = text.Substring(0, text.Length - 1);
			}
		}
		this.username.value = text;
	}

	public int GetRoleID()
	{
		return this.roleId;
	}

	/// <summary>
	/// Must be called before creation finishes, because ProcInit invokes the stored callback
	/// without checking it.
	/// </summary>
	public void init(Action<PlayerPackage_R2> ac)
	{
		this.callBack = ac;
	}

	private void ProcInit(ResponsePackage obj)
	{
		this.callBack(this.pr);
	}

	private void PrcoCreate(ResponsePackage obj)
	{
		// An empty name stops here with a tip, even when the server reported success.
		if (this.username.value == "")
		{
			TipTools.ShowTip("角色名称不能为空", 2f);
			return;
		}
		if (obj.eventname == "onCreateAvatarFail")
		{
			TipTools.ShowTip("创建角色失败", 2f);
			return;
		}
		if (obj.eventname == "onCreateAvatarSuccsess")
		{
			CreateAvaR resData = obj.GetResData<CreateAvaR>();
			FileDB.Save("pid", resData.player._id);
			Debug.Log("get pid ===== " + resData.player._id);
			Singleton<PlayerData>.Instance.pids = resData.player._id;
			Singleton<PlayerData>.Instance.tempNickName = this.username.value;
			// The new package takes the chosen role id and the pid that was just saved to FileDB
			// and PlayerData.
			this.pr = new PlayerPackage_R2(this.roleId, false);
			this.pr.pid = Singleton<PlayerData>.Instance.pids;
			// Starting grants: five GameConfig items, then six items at count 1 and six at count 4
			// chosen by role, then shared items, including the item whose id is the component id
			// of the first mercenary config's chip.
			List<ItemInfo> list = new List<ItemInfo>();
			list.Add(new ItemInfo(GameConfig.FIGHT_ITEMID, 1000, false, true));
			list.Add(new ItemInfo(GameConfig.STONE_ITEMID, 10, false, true));
			list.Add(new ItemInfo(GameConfig.POWER_ITEM, GameConfig.DEFUALT_POWER, false, true));
			list.Add(new ItemInfo(GameConfig.MOPUP_ITEM, 10, false, true));
			list.Add(new ItemInfo(GameConfig.STRENGTH_ITEMID, 40, false, true));
			if (this.roleId == GameConfig.MAN_PLAYER)
			{
				list.Add(new ItemInfo(1000, 1, false, true));
				list.Add(new ItemInfo(1001, 1, false, true));
				list.Add(new ItemInfo(1002, 1, false, true));
				list.Add(new ItemInfo(1003, 1, false, true));
				list.Add(new ItemInfo(1004, 1, false, true));
				list.Add(new ItemInfo(1005, 1, false, true));
				list.Add(new ItemInfo(2000, 4, false, true));
				list.Add(new ItemInfo(2001, 4, false, true));
				list.Add(new ItemInfo(2002, 4, false, true));
				list.Add(new ItemInfo(2003, 4, false, true));
				list.Add(new ItemInfo(2004, 4, false, true));
				list.Add(new ItemInfo(2005, 4, false, true));
			}
			else
			{
				list.Add(new ItemInfo(1078, 1, false, true));
				list.Add(new ItemInfo(1079, 1, false, true));
				list.Add(new ItemInfo(1080, 1, false, true));
				list.Add(new ItemInfo(1081, 1, false, true));
				list.Add(new ItemInfo(1082, 1, false, true));
				list.Add(new ItemInfo(1083, 1, false, true));
				list.Add(new ItemInfo(2078, 4, false, true));
				list.Add(new ItemInfo(2079, 4, false, true));
				list.Add(new ItemInfo(2080, 4, false, true));
				list.Add(new ItemInfo(2081, 4, false, true));
				list.Add(new ItemInfo(2082, 4, false, true));
				list.Add(new ItemInfo(2083, 4, false, true));
			}
			list.Add(new ItemInfo(300, 1, false, true));
			list.Add(new ItemInfo(400, 30, false, true));
			MercenaryConfig mercenaryConfig = GameDB.GetMercenaryConfigs()[0];
			ItemInfo itemInfo = new ItemInfo(mercenaryConfig.ChipID);
			list.Add(new ItemInfo(itemInfo.GetCompId(), 1, false, true));
			list.Add(new ItemInfo(600, 30, false, true));
			for (int i = 0; i < list.Count; i++)
			{
				Singleton<BatNet>.Instance.PropsOut(Singleton<PlayerData>.Instance.GetNickName(), list[i].GetId().ToString(), list[i].GetName(), list[i].GetNum());
			}
			// The levels are copied aside and the package's list emptied, so SavePlayer sends the
			// package without levels; SaveLevel restores them and sends them separately.
			this.nLevelList = new List<nLevelData>();
			this.pr.nLevelList.ForEach(delegate(nLevelData x)
			{
				this.nLevelList.Add(x);
			});
			this.pr.nLevelList = new List<nLevelData>();
			this.pr.svr_createtimestamp = GameTimer.getTime();
			Singleton<BatNet>.Instance.SavePlayer(new Action<ResponsePackage>(this.SaveLevel), new object[]
			{
				this.pr
			});
		}
	}

	/// <summary>
	/// Runs once SavePlayer answers. It puts the held-back levels back on the package and sends
	/// them alone in a "savePlayer" request whose answer goes to ProcInit.
	/// </summary>
	private void SaveLevel(ResponsePackage obj)
	{
		this.pr.nLevelList = this.nLevelList;
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("nLevelList", this.nLevelList);
		Singleton<HttpConnection>.Instance.Request("savePlayer", new Action<ResponsePackage>(this.ProcInit), true, new object[]
		{
			dictionary
		});
	}

	/// <summary>
	/// The tapped figure always ends up with the sorting order the man had in Start, swapping the
	/// two orders when needed; with man 5 and woman 3, tapping the woman leaves man 3 and woman 5.
	/// </summary>
	public override void procTouchUp(GameObject n)
	{
		switch (n.name)
		{
		case "ManPlayer":
			this.SetManOrWoman(true);
			if (this.manDepth != this.ManPlayer.GetComponent<Renderer>().sortingOrder)
			{
				int sortingOrder2 = this.ManPlayer.GetComponent<Renderer>().sortingOrder;
				this.ManPlayer.GetComponent<Renderer>().sortingOrder = this.WomanPlayer.GetComponent<Renderer>().sortingOrder;
				this.WomanPlayer.GetComponent<Renderer>().sortingOrder = sortingOrder2;
			}
			break;
		case "WomanPlayer":
			this.SetManOrWoman(false);
			if (this.manDepth != this.WomanPlayer.GetComponent<Renderer>().sortingOrder)
			{
				int sortingOrder = this.ManPlayer.GetComponent<Renderer>().sortingOrder;
				this.ManPlayer.GetComponent<Renderer>().sortingOrder = this.WomanPlayer.GetComponent<Renderer>().sortingOrder;
				this.WomanPlayer.GetComponent<Renderer>().sortingOrder = sortingOrder;
			}
			break;
		case "RandomBtn":
			this.RandomName();
			break;
		case "ok":
			// Names shorter than 3 characters are rejected; the role type string goes to the
			// server together with the name.
			if (this.username.value.Length > 2)
			{
				Singleton<BatNet>.Instance.CreateAvata(new Action<ResponsePackage>(this.PrcoCreate), new object[]
				{
					this.username.value,
					this.type
				});
			}
			else
			{
				TipTools.ShowTip("角色名不能小于3个字符", 2f);
			}
			break;
		}
	}

	private void CheckName(bool b)
	{
		TipTools.ShowTip("此昵称已被注册，请更换", 2f);
	}

	/// <summary>
	/// Brings the chosen figure forward with its tweens and sets the role type, role id,
	/// description and that role's last rolled name, so switching back restores it.
	/// </summary>
	private void SetManOrWoman(bool isMan = true)
	{
		if (isMan)
		{
			this.ManPlayerTP.PlayForward();
			this.ManPlayerTS.PlayReverse();
			this.WomanPlayerTP.PlayReverse();
			this.WomanPlayerTS.PlayForward();
			this.type = "soldier";
			this.DescLabel.SetText("战士  肉盾 近战攻击");
			this.roleId = GameConfig.MAN_PLAYER;
			this.username.value = this.manName;
		}
		else
		{
			this.ManPlayerTP.PlayReverse();
			this.ManPlayerTS.PlayForward();
			this.WomanPlayerTP.PlayForward();
			this.WomanPlayerTS.PlayReverse();
			this.type = "mage";
			this.roleId = GameConfig.WOMAN_PLAYER;
			this.DescLabel.SetText("法师 擅长远程魔法攻击");
			this.username.value = this.womanName;
		}
		this.Man.SetActive(isMan);
		this.Woman.SetActive(!isMan);
	}

	/// <summary>
	/// isEnd marks an end handler that is already registered, so a repeat tap only queues another
	/// roll on track 1 rather than registering a second handler.
	/// </summary>
	private void RandomName()
	{
		this.Random.state.ClearTracks();
		if (this.isEnd)
		{
			this.Random.state.AddAnimation(1, "saizi2", false, 0f);
		}
		else
		{
			this.isEnd = true;
			SkeletonAnimationController.SetEnd(this.Random, new Action<Spine.AnimationState, int>(this.RandomAnimEnd), 0, "saizi2", false);
		}
	}

	/// <summary>
	/// When the roll ends, draws a new name for the current role, keeps it for that role and queues
	/// the looping idle animation on the next track.
	/// </summary>
	private void RandomAnimEnd(Spine.AnimationState aState, int trackIndex)
	{
		this.isEnd = false;
		string value = "随机名字";
		if (this.type == "soldier")
		{
			this.manName = this.GetSurname() + this.GetMan();
			value = this.manName;
		}
		else
		{
			this.womanName = this.GetSurname() + this.GetWoman();
			value = this.womanName;
		}
		this.username.value = value;
		this.Random.state.AddAnimation(trackIndex + 1, "saizi1", true, 0f);
	}

	/// <summary>
	/// Draws random entries until one has a surname other than "NaN", so it returns only if the
	/// table holds such an entry; GetMan and GetWoman do the same for their fields.
	/// </summary>
	private string GetSurname()
	{
		string text = "NaN";
		while (text == "NaN")
		{
			int index = global::UnityEngine.Random.Range(0, this.list.Count);
			text = this.list[index].surname;
		}
		return text;
	}

	private string GetMan()
	{
		string text = "NaN";
		while (text == "NaN")
		{
			int index = global::UnityEngine.Random.Range(0, this.list.Count);
			text = this.list[index].man;
		}
		return text;
	}

	private string GetWoman()
	{
		string text = "NaN";
		while (text == "NaN")
		{
			int index = global::UnityEngine.Random.Range(0, this.list.Count);
			text = this.list[index].woman;
		}
		return text;
	}

	/// <summary>
	/// Role type sent with the name: "soldier" or "mage".
	/// </summary>
	private string type = "soldier";

	public UIInput username;

	public SkeletonAnimation ManPlayer;

	public TweenPosition ManPlayerTP;

	public TweenScale ManPlayerTS;

	public SkeletonAnimation WomanPlayer;

	public TweenPosition WomanPlayerTP;

	public TweenScale WomanPlayerTS;

	public SkeletonAnimation Random;

	public UILabel DescLabel;

	public GameObject Man;

	public GameObject Woman;

	/// <summary>
	/// The man's sorting order at Start; the selected figure is given this order.
	/// </summary>
	private int manDepth;

	private Action<PlayerPackage_R2> callBack;

	private PlayerPackage_R2 pr;

	/// <summary>
	/// Level list held back from the first save and sent by SaveLevel.
	/// </summary>
	private List<nLevelData> nLevelList;

	private string manName = "";

	private string womanName = "";

	private int roleId;

	private List<NameConfig> list;

	/// <summary>
	/// True while a roll's end handler is pending; RandomAnimEnd clears it.
	/// </summary>
	private bool isEnd = false;
}
