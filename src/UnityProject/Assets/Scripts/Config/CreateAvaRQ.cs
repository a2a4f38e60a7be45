/// <summary>
/// Pairs a nickname and player type with the current server's name and id; serverData must be
/// non-null.
/// </summary>
public class CreateAvaRQ{
	public string nickName;
	public string playerType;
	public string svrName;
	public string svrId;
	public CreateAvaRQ(string a,string p){
		nickName = a;
		playerType = p;
		svrName = Singleton<PlayerData>.Instance.serverData.svrName;
		svrId = Singleton<PlayerData>.Instance.serverData._id;
	}
}
