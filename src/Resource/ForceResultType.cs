using UnityEngine;

/// <summary>
/// 逼砍结果枚举
/// </summary>
public enum ForceResultType
{
    /// <summary>
    /// Starts at 1, so a default of 0 matches no result.
    /// </summary>
    Fail = 1,//逼砍失败
    Success = 2,//逼砍成功
    Perfect = 3,//完美逼砍
}
