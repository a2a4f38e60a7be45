/*
 * Declares a chest row: a name, a rarity, three item id and count pairs, and man, plus tempWeight,
 * which has no [Config] tag.
 */
using UnityEngine;

public class ChestConfig : ConfigBase
{
	
	[Config("")]
	public string Name;
	
	[Config]
	public int    Rare;			// 稀有度
	
	[Config]
	public int    CompId1;		// 物品主ID
	
	[Config]
	public int    Param1;		// 物品个数
	
	[Config]
	public int    CompId2;		// 物品副ID
	
	[Config]
	public int    Param2;		// 物品个数
	
	[Config]
	public int    CompId3;		// 物品副ID
	
	[Config]
	public int    Param3;		// 物品个数
	
	[Config]
	public int    man;
	
	public int tempWeight;		// 运行时计算用
}
