/*
 * Shows one map's row of level buttons: Init binds the level list to the buttons by position and
 * greys those whose level is inactive, and BackBtn runs the owner's callback before hiding the
 * map.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIBattlePanelMap : ButtonInterface
{
	public UILabel TitleLabel;
	public BattleMapBtn[] Levels;

	Action back;

	List<LevelInfo> levelList;

	int LevelIndex = 10;
	int HardLevelIndex = 2;

	public void Init (List<LevelInfo> list, Action back, bool isHard)
	{
		this.back = back;
		levelList = list;

		for (int i = 0; i < Levels.Length; i++) {
			GreyUIController.GetInstance ().ChangeObjectsToGray (Levels [i].gameObject, !levelList [i].IsActive (), GreyUIController.AtlasName.WorldMap);
			Levels [i].Init2 (levelList [i], isHard);
			Levels [i].SetBossIcon (true);
		}
	}

	public void SetBossIcon ()
	{
		for (int i = 0; i < Levels.Length; i++) {
			Levels [i].SetBossIcon (true);
		}
	}

	/// <summary>
	/// Returns the highest index whose level is active, or 0 when none is; with levels 0 to 3
	/// active it gives 3.
	/// </summary>
	public int LastOpen ()
	{
		int num = 0;
		for (int i = 0; i < Levels.Length; i++) {
			if (Levels [i].GetInfo ().IsActive ()) {
				num = i;
			}
		}
		return num;
	}

	public override void procTouchUp  (GameObject n)
	{
		switch (n.name) {
		case "BackBtn":
			if (back != null) {
				back ();
			}
			this.gameObject.SetActive (false);
			break;

		}
	}
}
