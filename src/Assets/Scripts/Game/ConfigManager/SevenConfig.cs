using UnityEngine;

public class SevenConfig : ConfigBase
{
[Config]
	public int ID1;
[Config]
	public int Number1;
[Config]
	public int ID2;
[Config]
	public int Number2;
[Config]
	public int ID3;
[Config]
	public int Number3;
}
