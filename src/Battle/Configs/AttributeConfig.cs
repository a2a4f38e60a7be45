/*
 * Holds an attribute row and reads its Type (PRE, VAL, VALF) and Formula (MULT, ADD) strings
 * through CompareTo; GetName and GetNote pass the raw text to TextTool for localization.
 */
using UnityEngine;

public class AttributeConfig : ConfigBase 
{
	[Config("")]
	public string Name;
	[Config("")]
	public string Formula;
	[Config("")]
	public string Type;
	[Config("")]
	public string Note;
	
	public bool isPRE()
	{
		return Type.CompareTo("PRE") == 0;
	}
	
	public bool isVAL()
	{
		return Type.CompareTo("VAL") == 0;
	}
	
	public bool isValF()
	{
		return Type.CompareTo("VALF") == 0;
	}
	
	public bool isMULT()
	{
		return Formula.CompareTo("MULT") == 0;
	}
	
	public bool isADD()
	{
		return Formula.CompareTo("ADD") == 0;
	}
	
	public string GetName()
	{
		return Singleton<TextTool>.Instance.LanguageForNGUI(Name);
	}
	
	public string GetNote()
	{
		return Singleton<TextTool>.Instance.LanguageForNGUI(Note);
	}
	
	/// <summary>
	/// PRE shows f as a percentage, VAL as a whole number, and anything else, VALF included, as
	/// f×100 with no sign; e.g. PRE with 0.25 gives "25%", and with 0.125 gives "12.50%".
	/// </summary>
	public string GetValueString(float f)
	{
		if(isPRE()){
			return ToFloatString(f * 100,"%");
		}else if(isVAL()){
			return f.ToString("f0");
		}
		else
		{
			return ToFloatString(f*100, "");
		}
	}
	
	private string ToFloatString(float f, string append){
		string[] strs = f.ToString("f2", System.Globalization.CultureInfo.InvariantCulture).Split(new[]{'.'});
		string str = "";
		if(strs[1] == "00")
			str = strs[0] + append;
		else
			str = f.ToString("f2") + append;
		return str;
	}
}
