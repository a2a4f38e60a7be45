using UnityEngine;

/// <summary>
/// 登录服务器消息类型
/// </summary>
public enum ServerType
{
    /// <summary>
    /// None is 0, the default when no message type is set.
    /// </summary>
    None = 0,
    EquipmentSign=1,
    Maintain=2,
}
