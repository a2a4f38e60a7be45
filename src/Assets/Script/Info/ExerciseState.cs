using UnityEngine;

/// <summary>
/// 秘籍状态（与BaseInfo状态值一致）
/// </summary>
public class ExerciseState
{
	public const int Open = BaseInfo.OPEN;//开启
	public const int Middle = BaseInfo.UPGRADE;//修炼完成，等待确认
	public const int Upgrading = BaseInfo.UPGRADING;//修炼中
	public const int Stop = BaseInfo.STOP;//暂停
}
