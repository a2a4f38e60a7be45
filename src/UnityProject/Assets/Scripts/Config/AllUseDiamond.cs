/*
 * Carries start and end time strings with the current server's name and id; the two-argument
 * constructor needs serverData set.
 */
using UnityEngine;

public class AllUseDiamond {
	public string svrName;
	public string svrId;
	public string startTime;
	public string endingTime;
	public AllUseDiamond(){
	}
	public AllUseDiamond(string start,string end){
		startTime = start;
		endingTime = end;
		svrName = Singleton<PlayerData>.Instance.serverData.svrName;
		svrId = Singleton<PlayerData>.Instance.serverData._id;
	}
}
