using UnityEngine;

public class TaskConfig : ConfigBase
{
[Config]
	public int Type;		// TaskType
[Config]
	public int TypeName;	// 条件类型
[Config("")]
	public string Describe;
[Config]
	public int Condition;
[Config]
	public int Count;
[Config]
	public int OpenID;
[Config]
	public int GoldReward;
[Config]
	public int DiamondReward;
[Config]
	public int ItemID;
[Config]
	public int ItemCount;
[Config]
	public int Active;
}
