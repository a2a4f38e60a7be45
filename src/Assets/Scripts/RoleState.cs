using UnityEngine;

/// <summary>
/// 角色状态
/// </summary>
public class RoleState
{
	public const int StartUpgrade = BaseInfo.UPGRADING;//修炼中
}
