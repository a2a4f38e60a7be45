using UnityEngine;

/// <summary>
/// 佣兵状态
/// </summary>
public class MercenaryInfoState
{
	public const int LOCK = BaseInfo.CLOSE;//未获得
	public const int USE = BaseInfo.TRY;//试用，使用角色等级
}
