using UnityEngine;

public class NameConfig : ConfigBase
{
[Config("NaN")]
	public string surname;
[Config("NaN")]
	public string man;
[Config("NaN")]
	public string woman;
}
