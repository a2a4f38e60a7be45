/*
 * Fills a difficulty selection panel: today's challenge count, a fixed energy cost of 5, the
 * monster trait text chosen by index, and one reward row per Rewards entry.
 */
using UnityEngine;

public class SelectionDifficulty : MonoBehaviour {

	public UILabel CountLabel;
	public UILabel EnergyLabel;
	public InstanceZonesReward[] Rewards;

	public UILabel ModeLabel;

	private string[] modes = new string[]{"怪物特点：降攻击降速度", "怪物特点：具有回血光环", "怪物特点：高闪避高命中", "怪物特点：高攻击高暴击"};

	public void Init(System.Collections.Generic.List<LevelConfig> list, int tcount, int index){
		CountLabel.SetText("今日挑战次数：[DC5F17FF]{0}[-] 次", tcount);
		EnergyLabel.SetText("消耗体力：[01CDEFFF]{0}[-] 点", 5);

		// index must be 0 to 3, the bounds of modes.
		ModeLabel.SetText(modes[index]);

		// list must have at least as many entries as Rewards, matched by position.
		for (int i = 0; i < Rewards.Length; i++) {
			Rewards[i].Init(list[i]);
		}
	}

	public void SetCount(int tcount){
		CountLabel.SetText("今日挑战次数：[DC5F17FF]{0}[-] 次", tcount);
	}
}
