/*
 * Holds one shared constant, a float tolerance of 1E-11.
 */
using UnityEngine;

public static class GlobalVariables
{
    public const float _realTolerance = 1E-11F;
}
