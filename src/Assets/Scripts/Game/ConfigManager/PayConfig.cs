using UnityEngine;

public class PayConfig : ConfigBase
{
[Config("")]
	public string Note;
[Config]
	public int IconID;
[Config]
	public int MoneyDia;
[Config]
	public int PayDia;
[Config]
	public int DonateDia;
[Config]
	public int FirstDonateDia;
}
