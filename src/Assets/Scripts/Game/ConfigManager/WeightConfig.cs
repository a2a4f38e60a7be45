using UnityEngine;

public class WeightConfig : ConfigBase
{
[Config]
	public int man;
[Config]
	public int Rare;
[Config]
	public int CompId1;		// 金币单抽权重
[Config]
	public int Param1;
[Config]
	public int CompId2;		// 钻石单抽权重
[Config]
	public int Param2;
[Config]
	public int Ten1;		// 金币十连权重
[Config]
	public int Ten1Numb;
[Config]
	public int Ten2;		// 钻石十连权重
[Config]
	public int Ten2Numb;

	public int tempGoldWeight;
	public int tempGoldTenWeight;
	public int tempDaimondWeigth;
	public int tempDaimondTenWeight;
}
