/// <summary>
/// Login request with account, password, the chosen server's name and id when serverData exists,
/// and a stored eid, which FileDB deletes after a login with non-empty account and password.
/// </summary>
public class LoginRQ{
	public string account;
	public string password;
	public string eid;
	public string svrName;
	public string svrId;
	public LoginRQ(){

	}
	public LoginRQ(string a,string p){
		account = a;
		password = p;
		if(Singleton<PlayerData>.Instance.serverData != null){
			svrName = Singleton<PlayerData>.Instance.serverData.svrName;
			svrId = Singleton<PlayerData>.Instance.serverData._id;
		}
		if(FileDB.HasKey("eid")){
			eid = FileDB.Loads("eid");
			//如果普通登录，则不再发送eid，免得下次绑定手机号时自动登录原手机号账户
			if(account != "" && password != ""){
				FileDB.DeleteKey("eid");
			}
		}
	}
}
