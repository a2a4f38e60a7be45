/*
 * Small data holders: skill-stone, money and chip counts with an id, a msg and code pair, and a
 * one-field wrapper around a mail string.
 */
using UnityEngine;

///<summary>
///玩家数据
///</summary>
public class PlayerPackage_R {
	///<summary>
	///技能石数量
	///</summary>
	public int skillStone;
	public int money;
	public int chip;
	public string _id;
	public PlayerPackage_R(){}
	public PlayerPackage_R( int skillStone, int money, int chip){
		this.skillStone = skillStone;
		this.money = money;
		this.chip = chip;
	}
}

public class UpdatePassData{
	public string msg;
	public int code;
}

public class UpdatePass{
	public string mail;
	public UpdatePass(string m){
		mail = m;
	}
}
