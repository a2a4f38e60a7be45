/// <summary>
/// Holds only the current server's name and id, left null when serverData is null.
/// </summary>
public class TempTimeStamp{
	public string svrName;
	public string svrId;
	public TempTimeStamp(){

		if(Singleton<PlayerData>.Instance.serverData != null){
			svrName = Singleton<PlayerData>.Instance.serverData.svrName;
			svrId = Singleton<PlayerData>.Instance.serverData._id;
		}
	}
}
