using UnityEngine;

public class PlotConfig : ConfigBase
{
[Config("")]
	public string Name;
[Config]
	public int Type;
[Config]
	public int Portrait1;
[Config]
	public int Portrait2;
[Config]
	public int Switch;
[Config("")]
	public string Next;
	public ListValue NextValue;
[Config("")]
	public string Prop;
	public ListValue PropValue;
[Config("")]
	public string Number;
	public ListValue NumberValue;

	protected override void PostprocessData()
	{
		base.PostprocessData ();
		NextValue = new ListValue (Next);
		PropValue = new ListValue (Prop);
		NumberValue = new ListValue (Number);
	}
}
