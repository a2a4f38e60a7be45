/// <summary>
/// Plain record of a numeric version code, a version string and a download URI.
/// </summary>
public class VersionData {
	public int versionCode;
	public string versionStr;
	public string downloadUri;
}
