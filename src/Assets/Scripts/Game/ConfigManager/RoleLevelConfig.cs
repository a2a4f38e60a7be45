using UnityEngine;

public class RoleLevelConfig : ConfigBase
{
[Config("")]
	public string Title;
[Config]
	public int LvUpTime;
[Config]
	public int HP;
[Config]
	public int MP;
[Config]
	public int ATK;
[Config]
	public int DEF;
[Config]
	public float CRT;
[Config]
	public float Accuracy;
[Config]
	public float Dodge;
[Config]
	public float Vertigo;
}
