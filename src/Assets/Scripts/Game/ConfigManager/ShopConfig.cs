using UnityEngine;

public class ShopConfig : ConfigBase
{
[Config]
	public int Type;	// ItemType
[Config]
	public int Rare;
[Config]
	public int Param;	// 数量上限
}
