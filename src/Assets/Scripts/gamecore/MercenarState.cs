using UnityEngine;

/// <summary>
/// 佣兵状态
/// </summary>
public enum MercenarState
{
	NeedOpen = BaseInfo.TRY,//试用，未激活
	InAlbum = BaseInfo.WAITOPEN,//已获得，等待开启
}
