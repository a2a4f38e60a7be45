/*
 * Wraps a plot (story) config id and reads its fields on demand through `GameDB`. `GetSkipID`
 * walks the chain of first-next links from this entry and collects the ids whose type is 7.
 * `GetName` localizes the speaker name and puts the player's nickname in place of the default
 * protagonist's name for the player's gender.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlotInfo {

	private int id;

	public PlotInfo(int id){
		this.id = id;
	}

	private PlotConfig GetConfig(){
		return GameDB.GetPlotConfig (id);
	}

	public List<int> GetSkipID(){
		List<int> skips = new List<int> ();
		PlotInfo wordPi = new PlotInfo (id);
		if (wordPi.GetType () == 7) {
			skips.Add (id);
		}
		// The walk follows `GetNext1` until it returns 0, and this entry itself is checked before
		// the loop.
		while (wordPi.GetNext1 () != 0) {
			wordPi = new PlotInfo (wordPi.GetNext1 ());
			if (wordPi.GetType () == 7) {
				skips.Add (wordPi.id);
			}
		}
		return skips;
	}

	public string GetName() {
		string name = GetConfig().Name;
		name = Singleton<TextTool>.Instance.LanguageForNGUI(name);
		string nickname = Singleton<PlayerData>.Instance.GetNickName();
		if (Singleton<PlayerData>.Instance.selfData.IsMan()) {
			// The full default name is replaced first, then the short form, which becomes the
			// nickname's last character; for example, the nickname "Alex" turns the short form
			// into "x".
			name = name.Replace("陈潇", nickname);
			name = name.Replace("潇", nickname.Substring(nickname.Length-1));
		} else {
			name = name.Replace("钱思思", nickname);
			name = name.Replace("思思", nickname.Substring(nickname.Length-1));
		}
		return name;
	}

	public int GetType(){
		return GetConfig ().Type;
	}

	public int GetPortrait1(){
		return GetConfig ().Portrait1;
	}

	public int GetPortrait2(){
		return GetConfig ().Portrait2;
	}

	public int GetSwitch(){
		return GetConfig ().Switch;
	}

	public int GetNext1(){
		// `NextValue` is 1-based: value 1 is the first next link and value 2 the second.
		return (int)GetConfig ().NextValue.GetValue (1);
	}

	public int GetNext2(){
		return (int)GetConfig ().NextValue.GetValue (2);
	}

	public ListValue GetPropValue(){
		return GetConfig ().PropValue;
	}

	public ListValue GetNumberValue(){
		return GetConfig ().NumberValue;
	}

}
