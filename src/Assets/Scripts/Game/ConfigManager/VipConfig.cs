using UnityEngine;

public class VipConfig : ConfigBase
{
[Config]
	public int Exp;
[Config]
	public int ticketCount;
[Config]
	public int goldTree;
[Config]
	public int buyPower;
[Config]
	public int addType;		// VIP_TYPE
[Config]
	public int addId;
[Config]
	public int addCount;
[Config]
	public int addType2;
[Config]
	public int addId2;
[Config]
	public int addCount2;
}
