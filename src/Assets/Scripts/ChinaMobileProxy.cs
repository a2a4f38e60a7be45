using UnityEngine;

public class ChinaMobileProxy : AndroidProxy
{
    public override string GetPlatformString()
    {
        return GameConst.PlatformChinaMobile;
    }
}
