/*
 * Four level kinds valued 1 to 4: normal, hard, team, world.
 */
using UnityEngine;

public enum LevelType
{
    NORMAL = 1,
    HARD = 2,
    TEAM = 3,
    WORLD = 4
}
