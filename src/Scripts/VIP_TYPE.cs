using UnityEngine;

/// <summary>
/// VIP奖励类型（VipConfig.addType / addType2），6为体力上限（PowerInfo）
/// </summary>
public enum VIP_TYPE
{
	AddItem = 1,//奖励物品
	AutoFight = 2,//开启自动战斗
	MopUp = 3,//开启扫荡
	VsTicket = 4,//竞技场挑战次数
	ForceCount = 5,//内功次数
	AddSuit = 7,//奖励套装
}
