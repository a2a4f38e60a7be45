/*
 * Fills an upgrade popup with the role's current and next-level properties and titles and the time
 * the upgrade takes, then grows it from zero scale; the OK button runs the callback passed to
 * Init.
 */
using DG.Tweening;
using UnityEngine;

public class UIRoleUpgrade : ButtonInterface {
	public RolePropertyUI currentPro;

	public RolePropertyUI nextPro;

	public UILabel timeLabel;

	public UILabel levelLabel;

	public UILabel nextLevelLabel;

	private System.Action action;

	private void Start() {
		// Starting at zero scale keeps the panel hidden until the DOScale tween in Init grows it
		// to full size over 0.25 seconds.
		base.transform.localScale = Vector3.zero;
	}

	public void Init(System.Action ca, RoleInfo info) {
		action = ca;
		currentPro.Init(info.GetProperty());
		nextPro.Init(info.GetNextProperty());
		levelLabel.text = GameDB.GetRoleTitle(info.GetLv(false));
		nextLevelLabel.text = GameDB.GetRoleTitle(info.GetLv(false) + 1);
		timeLabel.SetText("耗时 :{0}", Utils.GetTimeString(info.GetCurrentLevupNeedTime()));
		base.transform.DOScale(Vector3.one, 0.25f);
	}

	public override void procTouchUp(GameObject n) {
		if (n.name == "OKBtn") {
			action();
		}
	}
}
