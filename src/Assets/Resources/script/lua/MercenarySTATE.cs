using UnityEngine;

/// <summary>
/// 佣兵状态
/// </summary>
public enum MercenarySTATE
{
	TRY = BaseInfo.TRY,//试用
}
