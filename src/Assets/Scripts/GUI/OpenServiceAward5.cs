/*
 * Presents the mercenary trial event. Start builds the portrait for the trial mercenary ID under
 * MerIcon, puts its localized name into the title and shows the event dates. Each FixedUpdate then
 * refreshes the remaining trial time.
 */
using UnityEngine;

public class OpenServiceAward5 : MonoBehaviour {
	public UILabel DateLabel;
	public UILabel TimeLabel;
	public Transform MerIcon;
	public UILabel TitleLabel;
	// Use this for initialization
	void Start () {
        MercenarInfo m = new MercenarInfo(Singleton<PlayerData>.Instance.GetTryMercanaryID());

        GameObject go = PrefabManager.instance.CreateMercenary(m.GetPortrait());
		go.transform.SetParent ( MerIcon, false );
		// Pins the portrait's renderer to sorting order 2001, so its draw order against other
		// renderers is fixed.
		go.GetComponent<SkeletonAnimation>().GetComponent<Renderer>().sortingOrder = 2001;

        TitleLabel.SetText("在活动期间，提供超强佣兵{0}试用！", Singleton<TextTool>.Instance.LanguageForNGUI(m.GetName()));

		var t = Singleton<PlayerData>.Instance.GetDynParty().MerTryStartTime();
		var r = Singleton<PlayerData>.Instance.GetDynParty().MerTryEndTime();
		DateLabel.SetText("活动时间：{0}至{1}", GameTimer.GetDifTimeToString2(t), GameTimer.GetDifTimeToString2(r));
	}
	
	void FixedUpdate () {
		TimeLabel.SetText("剩余时间：{0}", Utils.GetTimeString(Singleton<PlayerData>.Instance.GetDynParty().GetMerTryTime()));
	}
}
