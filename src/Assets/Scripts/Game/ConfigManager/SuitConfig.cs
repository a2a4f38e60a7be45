using UnityEngine;

public class SuitConfig : ConfigBase
{
[Config("")]
	public string Name;
[Config("")]
	public string Note;
[Config]
	public int Related;
[Config]
	public int AttID1;
[Config]
	public float AttValue1;
[Config]
	public int AttID2;
[Config]
	public float AttValue2;
[Config]
	public int AttID3;
[Config]
	public float AttValue3;
[Config]
	public int AttID4;
[Config]
	public float AttValue4;
}
