/*
 * Shows the double-experience event's start and end dates once in Start, then rewrites the
 * remaining-time label on every physics step from the party's current double-experience time.
 */
using UnityEngine;

public class OpenServiceAward4 : MonoBehaviour {
	public UILabel TimeLabel;
	public UILabel DateLabel;
	// Use this for initialization
	void Start () {
		var t = Singleton<PlayerData>.Instance.GetDynParty().DoubleExpStartTime();
		var r = Singleton<PlayerData>.Instance.GetDynParty().DoubleExpEndTime();
		DateLabel.SetText("活动时间：{0}至{1}", GameTimer.GetDifTimeToString2(t), GameTimer.GetDifTimeToString2(r));
	}
	
	void FixedUpdate () {
		TimeLabel.SetText("剩余时间：{0}", Utils.GetTimeString(Singleton<PlayerData>.Instance.GetDynParty().GetDoubleExpTime()));
	}
}
