using UnityEngine;

public class MoneyConfig : ConfigBase
{
[Config]
	public int Diamond;
[Config]
	public int Money;
}
