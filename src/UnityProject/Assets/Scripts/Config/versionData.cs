/// <summary>
/// Carries only the platform value read from GameConst.Platform at construction.
/// </summary>
public class Version{
	public string platform;
	public Version(){
		platform = GameConst.Platform;
	}
}
