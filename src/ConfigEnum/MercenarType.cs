/*
 * Five mercenary kinds with explicit values 1 through 5.
 */
using UnityEngine;

/// <summary>
/// 佣兵类型
/// </summary>
public enum MercenarType
{
    NOVICIATE = 1,
    SENIOR = 2,
    WARCRAFT = 3,
    BOSS = 4,
    MYTH = 5,
}
