/*
 * Behaves like AndroidProxy except for the platform string it reports.
 */
using UnityEngine;

public class QQProxy : AndroidProxy
{
    public override string GetPlatformString()
    {
        return GameConst.PlatformQQ;
    }
}
