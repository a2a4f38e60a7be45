using UnityEngine;

public class BlackberryProxy : AndroidProxy
{
    public override string GetPlatformString()
    {
        return GameConst.PlatformBlackBerry;
    }
}
