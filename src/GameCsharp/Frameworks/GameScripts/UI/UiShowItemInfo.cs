/*
 * Fills an item tooltip with quality, level, name and up to four attribute rows. Init reads the
 * item's own computed value for each attribute ID in its equip config, while InitSuit shows the
 * fixed values from its suit config. Both collect name-value pairs in a dictionary and pass them
 * to SetPros, which writes them into the label arrays in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIShowItemInfo : MonoBehaviour {
	public UILabel quility;

	public UILabel lv;

	public UILabel name;

	public UILabel[] pros;

	public UILabel[] prosName;

	private void Start() {
	}

	public void InitSuit(ItemInfo info) {
		// Blanking every row first leaves unused rows empty instead of showing text from an
		// earlier item.
		for (int i = 0; i < pros.Length; i++) {
			pros[i].text = "";
			prosName[i].text = "";
		}
		if (name != null) {
			name.SetText(info.GetSuitName());
		}
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// An attribute ID of 0 marks an unused slot and adds no row.
		if (info.GetSuitConfig().AttID1 != 0) {
			string key = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID1).GetName();
			string value = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID1).GetValueString(info.GetSuitConfig().AttValue1);
			// Keys are display names, so two attributes with the same name would make Add throw.
			dictionary.Add(key, value);
		}
		if (info.GetSuitConfig().AttID2 != 0) {
			string key2 = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID2).GetName();
			string value2 = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID2).GetValueString(info.GetSuitConfig().AttValue2);
			dictionary.Add(key2, value2);
		}
		if (info.GetSuitConfig().AttID3 != 0) {
			string key3 = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID3).GetName();
			string value3 = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID3).GetValueString(info.GetSuitConfig().AttValue3);
			dictionary.Add(key3, value3);
		}
		if (info.GetSuitConfig().AttID4 != 0) {
			string key4 = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID4).GetName();
			string value4 = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID4).GetValueString(info.GetSuitConfig().AttValue4);
			dictionary.Add(key4, value4);
		}
		SetPros(dictionary);
	}

	public void Init(ItemInfo info) {
		// The item's properties are recomputed before they are read through GetProValueByIndex
		// below.
		info.UpdateProperty();
		for (int i = 0; i < pros.Length; i++) {
			pros[i].text = "";
			prosName[i].text = "";
		}
		if (quility != null) {
			quility.text = info.GetRareString();
		}
		if (lv != null) {
			lv.text = info.GetLv() + "";
		}
		if (name != null) {
			name.SetText(info.GetName());
		}
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		if (info.GetEquipConfig().AttID1 != 0) {
			int attID = info.GetEquipConfig().AttID1;
			string key = GameDB.GetAttributeConfig(attID).GetName();
			// The attribute ID itself is the index into the item's property values.
			string value = GameDB.GetAttributeConfig(attID).GetValueString(info.GetProperty().GetProValueByIndex(attID));
			dictionary.Add(key, value);
		}
		if (info.GetEquipConfig().AttID2 != 0) {
			int attID2 = info.GetEquipConfig().AttID2;
			string key2 = GameDB.GetAttributeConfig(attID2).GetName();
			string value2 = GameDB.GetAttributeConfig(attID2).GetValueString(info.GetProperty().GetProValueByIndex(attID2));
			dictionary.Add(key2, value2);
		}
		if (info.GetEquipConfig().AttID3 != 0) {
			int attID3 = info.GetEquipConfig().AttID3;
			string key3 = GameDB.GetAttributeConfig(attID3).GetName();
			string value3 = GameDB.GetAttributeConfig(attID3).GetValueString(info.GetProperty().GetProValueByIndex(attID3));
			dictionary.Add(key3, value3);
		}
		if (info.GetEquipConfig().AttID4 != 0) {
			int attID4 = info.GetEquipConfig().AttID4;
			string key4 = GameDB.GetAttributeConfig(attID4).GetName();
			string value4 = GameDB.GetAttributeConfig(attID4).GetValueString(info.GetProperty().GetProValueByIndex(attID4));
			dictionary.Add(key4, value4);
		}
		SetPros(dictionary);
	}

	/// <summary>
	/// Rows follow the dictionary's enumeration order, so pros and prosName must each hold at least
	/// as many labels as there are entries. The return value is always true.
	/// </summary>
	private bool SetPros(Dictionary<string, string> di) {
		int num = 0;
		foreach (KeyValuePair<string, string> item in di) {
			prosName[num].SetText(item.Key + ":");
			pros[num].text = item.Value;
			num++;
		}
		return true;
	}
}
