/*
 * Shows a given event's dates and counts down to its end, computing the remaining time each
 * physics step from GameTimer.
 */
using UnityEngine;

public class OpenServiceAward6 : MonoBehaviour {
	public UILabel TimeLabel;
	public UILabel DateLabel;

	private PartyTime time;
	public void Init(PartyTime time){
		if ( time == null ) return;
		var t = time.startTime;
		var r = time.endingTime;
		this.time = time;
		DateLabel.SetText("活动时间：{0}至{1}", GameTimer.GetDifTimeToString2(t), GameTimer.GetDifTimeToString2(r));
	}

	void FixedUpdate () {
		if ( time == null ) return;
		// Remaining time is end minus now, truncated to int and clamped to 0 after the end. Until
		// Init receives a non-null time, nothing is updated.
		int last = (int)(time.endingTime-GameTimer.getTime());
		if( last < 0 ) last = 0;
		TimeLabel.SetText("剩余时间：{0}"
						  , Utils.GetTimeString(last));
	}
}
