using UnityEngine;

public class OpenConfig : ConfigBase
{
[Config]
	public int Lv;
[Config("")]
	public string IsShow;
}
