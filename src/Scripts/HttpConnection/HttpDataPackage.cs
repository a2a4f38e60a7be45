/*
 * Holds the shapes of server replies. ResponsePackage reads a decoded reply in one of two ways. If
 * the top-level "eventname" can be read, it keeps "args" for GetResData<T>. Otherwise it treats
 * the body as a batch under "eventList" and collects broadcast messages and mails. The other
 * classes are field containers filled by name, through TinyJSON Make<T> or by the MailRaw and
 * MsgRaw constructors from MiniJSON dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TinyJSON;

public class CreateAvaR
{
   public PlayerPackage_R player;
}

public class LoadSaveDataPackage
{
    public List<PlayerPackage_R2> list;
}

public class LoginR
{
	public int code;
	public string id;
    public string uid;
    public int timestamp;
}


/// <summary>
/// Parses the decoded reply once, in its constructor. The batch path leaves vr null, and the normal
/// path leaves both lists null.
/// </summary>
public class ResponsePackage
{
    private string command;

    private Variant vr;

    private List<MsgRaw> msgList;
    private List<MailRaw> mailList;
    public string eventname;
    public string js;

    public ResponsePackage(string com, string js)
    {
        command = com;
        this.js = js;


        // This local shadows the field, and the field is assigned only in the else branch.
        Variant vr = TinyJSON.JSON.Load(js);
        bool op = false;

        // Any exception while reading eventname, such as a missing key or a value that is not a
        // string, switches to the batch path.
        try{
          eventname = (string)vr["eventname"];
        }
        catch(Exception ex){
            op = true;
        }


        if(op){
            if(msgList!=null){
                msgList.Clear();
            }

            if(mailList!=null){
                mailList.Clear();
            }

            msgList = new List<MsgRaw>();
            mailList = new List<MailRaw>();

			// The body is parsed a second time with MiniJSON because MailRaw and MsgRaw take plain
			// dictionaries.
			object resultInfo=MiniJSON.Json.Deserialize(js);
			Dictionary<string,object> orientationInfo=resultInfo as Dictionary<string,object>;
			List<object> list= orientationInfo["eventList"] as List<object>;
			for (int i = 0; i < list.Count; i++) {
				Dictionary<string,object> singleOrientationInfo=list[i] as Dictionary<string,object>;

	            // The args of onBroadcast is a single object, while the args of onNewMails is an
	            // array. Other event names are skipped.
	            if (singleOrientationInfo["eventname"].ToString() == "onBroadcast")
	            {
					Dictionary<string,object>  d= singleOrientationInfo["args"] as Dictionary<string,object>;
					msgList.Add(new MsgRaw(singleOrientationInfo["args"] as Dictionary<string,object>));
	            }
					
				if (singleOrientationInfo["eventname"].ToString() == "onNewMails")
				{
					List<object> l = singleOrientationInfo["args"] as List<object>;
					for (int j = 0; j < l.Count; j++) {
						Dictionary<string,object> smallInfo = l[j] as Dictionary<string,object>;
                        if (CheckIosIAPMail(smallInfo)) {
                            mailList.Add(new MailRaw(l[j] as Dictionary<string, object>));
                        }

					}
                }
			}
        }
        else {
            this.vr = vr["args"];
        }

    }

    public List<MsgRaw> GetMsg()
    {
       return msgList;
    }

    public List<MailRaw> GetMail()
    {
        return mailList;
    }

    /// <summary>
    /// Decides whether a mail is kept. No transaction_id means it is kept. A transaction_id without
    /// a status means it is dropped. A nonzero status means it is kept. A status of 0 keeps the
    /// mail only if the native proxy is an AppStoreProxy that holds the transaction, which it then
    /// completes. For example, {transaction_id:"t",status:0} under any other proxy is dropped.
    /// </summary>
    private bool CheckIosIAPMail(Dictionary<string,object> obj)
    {
        if (obj.ContainsKey("transaction_id"))  //iap 补发的验证
        {
            if (obj.ContainsKey("status")) //如果状态位存在则为已补发状态尝试领取不验证
            {
                if (int.Parse(obj["status"].ToString()) == 0) //为0则是直接补发
                {
                    if (AudioTools.instance.GetNativeProxy() is AppStoreProxy)
                    {
                        AppStoreProxy proxy = AudioTools.instance.GetNativeProxy() as AppStoreProxy;
                        if (proxy.HasTransaction(obj["transaction_id"].ToString()))
                        {
                            proxy.CompleteTransaction(obj["transaction_id"].ToString());
                            return true;
                        }
                        else
                        {
                            return false;
                        }

                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return true;
                }

            }
            else
            {
                return false;
            }
           

        }
        else
        {
            return true;
        }
    }

    public void test()
    {
        UnityEngine.Debug.Log("11111111111111111122222222222222");
    }

    /// <summary>
    /// 返回服务器数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T GetResData<T>()
    {
        // If the conversion fails, including when vr is null after a batch reply, the original
        // exception is discarded and a new generic one is thrown.
        try
        {
            return vr.Make<T>();

        }
        catch(Exception ex)
        {
        }
        throw new Exception("fenneto throw exception");
    }
}

public class ArenaScoreBackData{
    public RankInfo attacker;
    public RankInfo defense;
    public string winer;
    public long timestmp;
    public int swop;
}

public class LevelRankData{
    public int currNum;
    public List<LevelRankInfo> rankList;
}

public class ArenaRankData{
    public string currRank;
    public List<RankInfo> rankList;
}

public class ArenaPlayerRank{
    public int svr_arenaRank;
    public string _id;
}

public class SignConfigData
{
    public int _id;
    public int Prop;
    public int Number;
}

public class OnPlayerRank
{
    public int rank;
}

public class AllUseDiamondData
{
    public int useCount;
}

public class TimeStamp
{
    public long timestamp;
}

public class UpLvData
{
    public long timestamp;
    public int lv;
}

public class WorldBoss
{
    public BossInfo boss;
    public List<AttackBossPacket> px;
}

public class Ranks
{
    public string nickName;
    public string attack;
    public int num;
    public Ranks()
    {

    }

    public Ranks(string name ,string atk ,int n)
    {
        nickName = name;
        attack = atk;
        num = n;
    }
}

public class BossScores
{
    public List<Ranks> px;
    public int cNum;
    public string attack;
    public BossReward reward;
}

/// <summary>
/// Serves both as a record in WorldBoss.px and as the request payload for ATTACKBOSS and BOSSSCORE.
/// </summary>
public class AttackBossPacket
{
    public int eid;
    public string pid;
    public string nickName;
    public int attack;
    public int Num;
    public string svrName;
    public string svrId;

    public AttackBossPacket()
    {

    }

    /// <summary>
    /// Server name and id come from PlayerData.serverData, which must already be set.
    /// </summary>
    public AttackBossPacket(int id, string p, string n, int a)
    {
        eid = id;
        pid = p;
        nickName = n;
        attack = a;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }
}

public class FirstList
{
   public string isFirst;
}

public class BossRevData
{
    public string code;
    public BossInfo boss;
}

public class BossInfo
{
    public int id;
    public string startTime;
    public int lv;
    public int hp;
    public int chp;
    public int Countdown;
    public BossKiiler killer;
}

public class BossKiiler
{
    public string pid;
    public string nickName;
}

public class TryMerRevData
{
    public string mid;
    public int Start;
    public int End;
}

public class ConfigRevData
{ 
public int multiple;
public int StartDate;
    public int EndtDate;
}


public class PartyTime
{
    public long startTime;
    public long endingTime;
    public int useCount;
}
public class PushRevData
{
    public string eventname;
    public Variant args;
}

/// <summary>
/// Created from a server dictionary, built locally as a GM mail, or left empty.
/// </summary>
public class MailRaw{
    public string content;
    public string type;
    public string theme;
    public string from;
    public string rewardList;
    public long timestamp;
    public string count;
	public bool isGet = false; //客户端给的标记，在TipMsg界面中显示标记

    /// <summary>
    /// Every key must be present because each one is read with ToString. The timestamp must parse
    /// as a long.
    /// </summary>
    public MailRaw(Dictionary<string,object> obj)
    {
        content = obj["content"].ToString();
        type = obj["type"].ToString();
        theme = obj["theme"].ToString();
		timestamp = long.Parse (obj ["timestamp"].ToString());
        rewardList = obj["rewardList"].ToString();
        from = obj["from"].ToString();
        count = obj["count"].ToString();
    }

    /// <summary>
    /// Builds a locally made mail with type "111", sender "GM" and the current time from GameTimer.
    /// </summary>
    public MailRaw(string t,string c, string rw,string rc)
    {
        theme = t;
        content = c;
        type = "111";
        timestamp = GameTimer.getTime();
        rewardList = rw;
        from = "GM";
        count = rc;
    }

    public MailRaw()
    {
        
    }

    /// <summary>
    /// 获得奖励物品
    /// </summary>
    /// <returns>The reward identifications.</returns>
    public string[] GetRewardIds(){
      // For example, rewardList "3,7" gives ["3","7"], and a count of "2,5" gives ["2","5"] in
      // GetRewardCount.
      return  rewardList.Split(',');
    }

    public string[] GetRewardCount()
    {
        return count.Split(',');
    }

    public bool HasItems()
    {
        // Looks only at rewardList. A null or empty string means no items, and count is not
        // checked.
        if(rewardList!=null && rewardList!="")
        {
            return true;
        }

        return false;
    }
	//客户端给的标记，在TipMsg界面中显示标记
	public void SetGet()
	{
		isGet = true;
	}
}


public class TeamMode
{
    public List<int> args;
}

public class WorldMapData
{
   public string _id;
}

public class UseKeyData
{
    public int code;
}

public class NoticeData
{
    public string notice;
}

public class SvrStatus
{
    public string svrName;
    public int status;
}


/// <summary>
/// Splits its lists the same way as MailRaw.
/// </summary>
public class BossReward{
    public string Name;
    public string rewardList;
    public string count;

    public string[] GetRewardIds()
    {
        return rewardList.Split(',');
    }

    public string[] GetRewardCount()
    {
        return count.Split(',');
    }
}


public class MsgRaw
{
	public string content;
	public string type;

	/// <summary>
	/// Both keys must exist, or the indexer throws.
	/// </summary>
	public MsgRaw(Dictionary<string,object> obj){
		content = obj ["content"].ToString ();
		type = obj["type"].ToString();
	}
}

public class ServerListData{
    public string _id;
    public string svrName;
    public long releaseTime;
    public long status;
    public PartyTime upgrade;
    public PartyTime legend;
    public PartyTime recharge;
    public PartyTime expDouble;
    public PartyTime dropDouble;
    public PartyTime ectypeAll;
    public PartyTime aggregateConsumption;
    public string chatRoomId;
    public int index;
}

public class ASdkLoginData{
    public string code;
    public string msg;
}
