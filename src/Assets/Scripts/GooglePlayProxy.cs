using UnityEngine;

public class GooglePlayProxy : AndroidProxy
{
    public override string GetPlatformString()
    {
        return GameConst.PlatformGooglePlay;
    }
}
