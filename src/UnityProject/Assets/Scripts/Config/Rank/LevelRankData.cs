/// <summary>
/// Plain ranking row: id, icon, nickname, timestamp and use time.
/// </summary>
public class LevelRankInfo
{
    public string _id;
    public string icon;
    public string nickName;
    public long timestamp;
    public int usetime;
}
