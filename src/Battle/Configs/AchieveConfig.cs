/*
 * Declares an achievement record as [Config]-tagged fields: type, name, description, count, and
 * gold, diamond, Points and Manwo rewards.
 */
using UnityEngine;

public class AchieveConfig : ConfigBase
{
	[Config]
	public int        Type;
	[Config("")]
    public string     TypeName;
    [Config("")]
    public string 	 	Describe;
    [Config]
    public int        Count;
	[Config]
	public int        GoldReward;
	[Config]
	public int        DiamondReward;
	[Config]
	public int        Points;
	[Config]
	public int        Manwo;
}
