using UnityEngine;

public class AchievementItem : MonoBehaviour {
	//成就类型
	public UILabel NameLabel;
	//成就描述
	public UILabel DescLabel;
	//奖励
	public UILabel GoldLabel;
	public UILabel DiamondLabel;
	//未完成 / 已领取
	public UILabel StateLabel;
	//领取按钮（子节点 OKBtn，由成就界面处理）
	public Btn OKBtn;

	private AchieveInfo info;

	public void Init(AchieveInfo inf) {
		info = inf;
		Refresh();
	}

	public void SetBtnGameObject(GameObject bin) {
		OKBtn.bin = bin;
	}

	/// <summary>
	/// 设置显示状态  0 未完成  1 可领取  2 已领取（领取奖励）
	/// </summary>
	public void SetIsDone(int state) {
		if (state == 2) {
			info.GetAchieveReward();
		}
		ShowState(state);
	}

	public void Refresh() {
		NameLabel.text = info.GetTypeName();
		DescLabel.text = info.GetDescribe();
		GoldLabel.text = info.GetGoldReward() + "";
		DiamondLabel.text = info.GetDiamondReward() + "";
		switch (info.GetState()) {
		case BaseInfo.ALLOWGET:
			ShowState(1);
			break;
		case BaseInfo.ISGET:
			ShowState(2);
			break;
		default:
			ShowState(0);
			break;
		}
	}

	private void ShowState(int state) {
		OKBtn.gameObject.SetActive(state == 1);
		StateLabel.gameObject.SetActive(state != 1);
		if (state == 2) {
			StateLabel.SetText("已领取");
			StateLabel.color = Utils.ParseColorType(Utils.UIColorType.ColorAchievement);
		} else if (state == 0) {
			StateLabel.SetText("未完成");
			StateLabel.color = Utils.ParseColorType(Utils.UIColorType.ColorAchievementNo);
		}
	}
}
