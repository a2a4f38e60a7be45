/*
 * Builds the "args" object for each command before it is encoded. CreaateRequestPackage maps a
 * Command constant to one of the classes below and reads a fixed number of positional arguments.
 * Arguments are converted with ToString, and with int.Parse for integer fields. TinyJSON turns the
 * public fields into the JSON keys, so renaming a field changes what the server receives. Most
 * constructors also copy the current server's name and id from PlayerData.serverData. The login
 * classes, IAPverifyData and SvrStatusData do not copy the server id.
 */
using System;

/// <summary>
/// 发送服务器请求，
/// </summary>
public class HttpSendPackage {
    /// <summary>
    /// Reads arg by index, so too few arguments throws IndexOutOfRange, a null element throws on
    /// ToString, and non-numeric text throws FormatException. For example, WORLDMAP with ("p1", 12,
    /// "Ann") gives int.Parse("12") = 12, producing OnWorldMap with pid "p1", lv 12 and nickName
    /// "Ann" plus the server fields.
    /// </summary>
    public static object CreaateRequestPackage(string com, params object[] arg)
    {
        switch (com)
        {
            case Command.ESDKLOGIN:
                return new ESDKLoginRQ(arg[0].ToString() , arg[1].ToString(), arg[2].ToString(), arg[3].ToString());
            case Command.ASDKLOGIN:
                return new ASDKLoginRQ(arg[0].ToString(), arg[1].ToString());
            case Command.LUMISIGN:
                return new LumiLoginRQ(arg[0].ToString(), arg[1].ToString(), arg[2].ToString(), arg[3].ToString(), arg[4].ToString(), arg[5].ToString());
            case Command.SENDBROADCAST:
                return new BroadcastRQ(arg[0].ToString());
            case Command.REFLOG:
                return new Reflog(arg[0].ToString());
			// LOGIN and REGISTER send the same two-field payload.
			case Command.LOGIN:
			case Command.REGISTER:
				return new LoginRQ (arg[0].ToString(), arg[1].ToString());
            case Command.UPDATEPASS:
                return new UpdatePass(arg[0].ToString());
            case Command.CREATEAVATAR:
                return new CreateAvaRQ(arg[0].ToString(), arg[1].ToString());
            case Command.USEKEY:
                return new UseKey(arg[0].ToString());
            case Command.EXISTPLAYER:
                return new CheckNickName(arg[0].ToString());
            case Command.SAVEPLAYER:
                // The save payload is the only one that takes its argument without converting it
                // to a string.
                return new SaveDataPackage(arg[0]);
            case Command.WORLDMAP:
                return new OnWorldMap(arg[0].ToString(), int.Parse(arg[1].ToString()), arg[2].ToString());
            // ATTACKBOSS and BOSSSCORE share one payload: eid, pid, nickName, attack.
            case Command.ATTACKBOSS:
            case Command.BOSSSCORE:
                return new AttackBossPacket(int.Parse(arg[0].ToString()), arg[1].ToString(), arg[2].ToString(), int.Parse(arg[3].ToString()));
            case Command.DEFAULTEVENT:
                return new WorldMapRQ(arg[0].ToString());
            case Command.PLAYERRANDK:
                return new PlayerRank(int.Parse(arg[0].ToString()));
            case Command.FRLIST:
            case Command.ARENAPLAYER:
                return new OnFirstShopping(arg[0].ToString());
            case Command.LOADPLAYER:
                return new ReqLoadPlayer(arg[0].ToString());
            case Command.UPPASS:
                // The arguments are ordered level, icon, usetime, which matches the constructor's
                // (int, string, int).
                return new LevelSendData(int.Parse(arg[0].ToString()),arg[1].ToString(),int.Parse(arg[2].ToString()));
            case Command.PASSRANK:
                return new GetLevelRankSendData(int.Parse(arg[0].ToString()));
            case Command.ARENASCORE:
                return new ArenaScore(arg[0].ToString(),arg[1].ToString());
            case Command.SENDPROPERTY:
                // Needs 18 arguments: arg[0] is pid, and arg[1] through arg[17] are integers in
                // the constructor's order, from hp through arenam3cpv.
                return new SendPropertyData(arg[0].ToString(), int.Parse(arg[1].ToString()), int.Parse(arg[2].ToString()),
                                           int.Parse(arg[3].ToString()), int.Parse(arg[4].ToString()), int.Parse(arg[5].ToString()),
                                           int.Parse(arg[6].ToString()), int.Parse(arg[7].ToString()), int.Parse(arg[8].ToString()), 
                                           int.Parse(arg[9].ToString()), int.Parse(arg[10].ToString()), int.Parse(arg[11].ToString()),
                                           int.Parse(arg[12].ToString()), int.Parse(arg[13].ToString()), int.Parse(arg[14].ToString()),
                                           int.Parse(arg[15].ToString()), int.Parse(arg[16].ToString()), int.Parse(arg[17].ToString()));
            case Command.GETRANK:
                return new GetRankData(int.Parse(arg[0].ToString()));
            case Command.BOSSRANK:
                return new GetBossRankData(arg[0].ToString(), arg[1].ToString());
            case Command.BINDEQUIPMENT:
            case Command.REPEATEQUIPMENT:
                return new BindEquipmentData(arg[0].ToString());
            case Command.SVRSTATUS:
                return new SvrStatusData();
            case Command.AGGREGATECONSUMPTION:
                return new AllUseDiamond(arg[0].ToString(), arg[1].ToString());
            case Command.ARENARANK:
                // The arguments are pid, then start and end parsed as integers.
                return new ArenaRankParm(arg[0].ToString(), int.Parse(arg[1].ToString()), int.Parse(arg[2].ToString()));
            case Command.PROPSOUT:
            case Command.PROPSUSE:
                // The arguments are nickName, propsId, propsName, then count parsed as an integer.
                return new PropsData(arg[0].ToString(), arg[1].ToString(), arg[2].ToString(), int.Parse(arg[3].ToString()));
            case Command.IAPVERIFY:
                return new IAPverifyData(arg[0].ToString(), arg[1].ToString());
            case Command.VERSION:
                return new Version();
            // These commands read no arguments, and all of them send the same TempTimeStamp
            // payload.
            case Command.UPLV:
            case Command.REQUESTAVATAR:
            case Command.TIMESTAMP:
            case Command.NOTICE:
            case Command.TRY_MERCENARY:
            case Command.EXP:
            case Command.DROPOUT:
            case Command.ECTYPE:
            case Command.RANDOMPLAYER:
            case Command.REQBOSSINFO:
            case Command.BOSSREWARDLIST:
            case Command.LEGEND:
            case Command.UPGRADE:
            case Command.SIGNREWARD:
            case Command.RECHARGE:
            case Command.ARENALOGS:
            case Command.ARENAPLAYERRANK:
            case Command.SIGNCONFIG:
            case Command.SVRLIST:
                return new TempTimeStamp();
        }
        // A command not listed here produces a null payload.
        return null;
    }

}

/// <summary>
/// The parameterless constructor leaves every field unset. The one-argument form also copies the
/// server name and id.
/// </summary>
public class ReqLoadPlayer{
    public string playerId;
    public string svrName;
    public string svrId;
    public ReqLoadPlayer(){
    }

    public ReqLoadPlayer(string s)
    {
        playerId = s;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }
}


/// <summary>
/// Both values are sent as strings, and score is not parsed.
/// </summary>
public class ArenaScore{
    public string vsPid;
    public string score;
    public string svrName;
    public string svrId;
    public ArenaScore(){
    }

    public ArenaScore(string vs,string sc)
    {
        vsPid = vs;
        score = sc;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }
}

public class ArenaRankParm{
    public string pid;
    public int start;
    public int end;
    public string svrName;
    public string svrId;

    public ArenaRankParm(){
    }

    public ArenaRankParm(string id, int s, int e)
    {
        pid = id;
        start = s;
        end = e;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }
}

/// <summary>
/// Carries a level to request a level ranking, plus the server fields.
/// </summary>
public class GetLevelRankSendData{
    public int level;
    public string svrName;
    public string svrId;

    public GetLevelRankSendData()
    {
    }

    public GetLevelRankSendData(int l)
    {
        level = l;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }
}

/// <summary>
/// The nickname is read from PlayerData at construction, not passed in.
/// </summary>
public class LevelSendData{
    public string icon;
    public int level;
    public int usetime;
    public string nickName;
    public string svrName;
    public string svrId;

    public LevelSendData(){
    }

    public LevelSendData (int l,string i,int u){
       icon = i;
        level = l;
        usetime = u;
        nickName = Singleton<PlayerData>.Instance.GetNickName();
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }
}

public class PropsData
{
    public string nickName;
    public string propsId;
    public string propsName;
    public int count;
    public string svrName;
    public string svrId;

    public PropsData()
    {
    }

    public PropsData(string name,string id,string pName,int c)
    {
        nickName = name;
        propsId = id;
        propsName = pName;
        count = c;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }
}

/// <summary>
/// Carries only the transaction id and receipt, with no server fields.
/// </summary>
public class IAPverifyData{
    public string transaction_id;
    public string receipt;

    public IAPverifyData()
    {
    }

    public IAPverifyData(string tr,string re)
    {
        transaction_id = tr;
        receipt = re;
    }
}

/// <summary>
/// cpval is parsed from arg[0] for GETRANK.
/// </summary>
public class GetRankData{
    public int cpval;
    public string svrName;
    public string svrId;

    public GetRankData()
    {
    }

    public GetRankData(int c)
    {
        cpval = c;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }
}

public class GetBossRankData{
    public string pid;
    public string nickName;
    public string svrName;
    public string svrId;

    public GetBossRankData()
    {
    }

    public GetBossRankData(string id,string name)
    {
        pid = id;
        nickName = name;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }
}

/// <summary>
/// Used for both BINDEQUIPMENT and REPEATEQUIPMENT.
/// </summary>
public class BindEquipmentData{
    public string eid;
    public string svrName;
    public string svrId;

    public BindEquipmentData()
    {
    }

    public BindEquipmentData(string e)
    {
        eid = e;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }
}

/// <summary>
/// Sends only the server name. Its constructor reads PlayerData.serverData, so a server must be
/// selected first.
/// </summary>
public class SvrStatusData{
    public string svrName;
    public SvrStatusData(){
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
    }
}

/// <summary>
/// Carries 17 integer stats in the order of the SENDPROPERTY arguments.
/// </summary>
public class SendPropertyData{
    public string pid;
    public int hp;
    public int mp;
    public int assault;
    public int defense;
    public int tempo;
    public int hitRate;
    public int dodgeRate;
    public int critRate;
    public int critHarm;
    public int stunRate;
    public int combatPowerVal;
    public int m1cpv;
    public int m2cpv;
    public int m3cpv;
    public int arenam1cpv;
    public int arenam2cpv;
    public int arenam3cpv;
    public string svrName;
    public string svrId;

    public SendPropertyData(){
    }

    public SendPropertyData  (string id,
    int h,
    int m,
    int atk,
    int def,
    int sp,
    int acc,
    int dod,
    int crito,
    int crit,
    int stun,
    int comb,
    int mer1,
    int mer2,
    int mer3,
    int arenamer1,
    int arenamer2,
    int arenamer3){
        pid = id;
        hp = h;
        mp = m;
        assault = atk;
        defense = def;
        tempo = sp;
        hitRate = acc;
        dodgeRate = dod;
        critRate = crito;
        critHarm = crit;
        stunRate = stun;
        combatPowerVal = comb;
        m1cpv = mer1;
        m2cpv = mer2;
        m3cpv = mer3;
        arenam1cpv = arenamer1;
        arenam2cpv = arenamer2;
        arenam3cpv = arenamer3;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }
}

/// <summary>
/// Built from arg[0] parsed as an integer for PLAYERRANDK.
/// </summary>
public class PlayerRank
{
    public int lv;
    public string svrName;
    public string svrId;

    public PlayerRank()
    {
    }

    public PlayerRank(int _lv)
    {
        lv = _lv;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }
}


/// <summary>
/// Holds six strings copied in argument order. It does not touch PlayerData.
/// </summary>
public class LumiLoginRQ
{
    public string userid;
    public string openuid;
    public string nickname;
    public string sex;
    public string logintime;
    public string sign;

    public LumiLoginRQ()
    {
    }

    public LumiLoginRQ(string uid, string ouid, string name, string sx, string lgtime, string sg)
    {
        userid = uid;
        openuid = ouid;
        nickname = name;
        sex = sx;
        logintime = lgtime;
        sign = sg;
    }
}

/// <summary>
/// Holds two strings copied from arg[0] and arg[1], with no server fields.
/// </summary>
public class ASDKLoginRQ
{
    public string accountid;
    public string sessionid;

    public ASDKLoginRQ()
    {
    }

    public ASDKLoginRQ(string aid, string sid)
    {
        accountid = aid;
        sessionid = sid;
    }
}

/// <summary>
/// Holds four strings copied in argument order, with no server fields.
/// </summary>
public class ESDKLoginRQ
{
    public string sdks;
    public string apps;
    public string uins;
    public string sessid;

    public ESDKLoginRQ()
    {
    }

    public ESDKLoginRQ(string s, string a, string u, string se)
    {
        sdks = s;
        apps = a;
        uins = u;
        sessid = se;
    }
}

/// <summary>
/// Sent for DEFAULTEVENT. It has no parameterless constructor.
/// </summary>
public class WorldMapRQ
{
    public string lid;
    public string svrName;
    public string svrId;

    public WorldMapRQ(string id)
    {
        lid = id;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }

}

/// <summary>
/// Sent for REFLOG. Its single argument is stored in lib.
/// </summary>
public class Reflog
{
    public string lib;
    public string svrName;
    public string svrId;
    public Reflog(string id)
    {
        lib =id;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }

}

/// <summary>
/// Used for both FRLIST and ARENAPLAYER.
/// </summary>
public class OnFirstShopping
{
    public string pid;
    public string svrName;
    public string svrId;

    public OnFirstShopping()
    {
    }
    
    public OnFirstShopping(string p)
    {
        pid = p;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }
}

public class OnWorldMap
{
    public string pid;
    public int lv;
    public string nickName;
    public string svrName;
    public string svrId;

    public OnWorldMap()
    {
    }

    public OnWorldMap(string p,int l,string nn)
    {
        pid = p;
        lv = l;
        nickName = nn;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }

}

/// <summary>
/// Sent for SENDBROADCAST with the text in content.
/// </summary>
public class BroadcastRQ
{
    public string content;
    public string svrName;
    public string svrId;



    public BroadcastRQ(string s)
    {
        content = s;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }

}

/// <summary>
/// Sent for EXISTPLAYER with the nickname to check.
/// </summary>
public class CheckNickName
{
    public string nickName;
    public string svrName;
    public string svrId;



    public CheckNickName(string s)
    {
        nickName = s;
        svrName = Singleton<PlayerData>.Instance.serverData.svrName;
        svrId = Singleton<PlayerData>.Instance.serverData._id;
    }

}
