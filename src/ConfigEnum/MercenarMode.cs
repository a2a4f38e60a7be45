using UnityEngine;
/// <summary>
/// 佣兵模式
/// </summary>
public enum MercenarMode
{
    //攻击方
    ACT = 0,
    //防守方
    DEF = 1,
    //自由模式
    FREE = 2

}
