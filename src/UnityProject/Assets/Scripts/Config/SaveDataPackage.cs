/*
 * Wraps any player object with the current server's name and id; the one-argument constructor
 * needs serverData set.
 */
using UnityEngine;

public class SaveDataPackage{
	public object player;
	public string svrName;
	public string svrId;
	public SaveDataPackage(){
	}
	public SaveDataPackage(object p){
		player = p;
		svrName = Singleton<PlayerData>.Instance.serverData.svrName;
		svrId = Singleton<PlayerData>.Instance.serverData._id;
	}
}
