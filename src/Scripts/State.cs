using UnityEngine;

/// <summary>
/// 成就状态（与BaseInfo状态值一致）
/// </summary>
public enum State
{
	CANBUY = BaseInfo.ALLOWGET,//可领取
	CANGET = BaseInfo.WAITOPEN,//刚达成
}
