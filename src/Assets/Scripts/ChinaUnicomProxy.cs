using UnityEngine;

public class ChinaUnicomProxy : AndroidProxy
{
    public override string GetPlatformString()
    {
        return GameConst.PlatformChinaUnicom;
    }
}
