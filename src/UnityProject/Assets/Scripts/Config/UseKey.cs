/// <summary>
/// Sends a key with the current server's name and id; serverData must be set.
/// </summary>
public class UseKey{
	public string svrName;
	public string svrId;
	public string key;
	public UseKey(string k){
		key = k;
		svrName = Singleton<PlayerData>.Instance.serverData.svrName;
		svrId = Singleton<PlayerData>.Instance.serverData._id;
	}
}
