/*
 * Shows the gain from pro to add as plus-prefixed values in the inherited labels.
 */
using UnityEngine;

public class RolePropertyAddUI : RolePropertyUI {
	public void Init(BaseProperty pro, BaseProperty add) {
		// The four base stats always show, even when the difference is zero or negative; hp going
		// from 100 to 90 shows "+-10".
		hp.text = "+" + (add.GetHp(false) - pro.GetHp(false));
		mp.text = "+" + (add.GetMp(false) - pro.GetMp(false));
		atk.text = "+" + (add.GetAtk(false) - pro.GetAtk(false));
		def.text = "+" + (add.GetDef(false) - pro.GetDef(false));
		// Rate stats are written only when they changed, and an unchanged label keeps its earlier
		// text. Rates are scaled by 100 with a percent sign, so accuracy 0.05 to 0.08 shows "+3%".
		if (add.GetAccuracy() != pro.GetAccuracy()) {
			accuracy.text = "+" + ToFloatString((add.GetAccuracy() - pro.GetAccuracy()) * 100, "%");
		}
		if (add.GetDodge() != pro.GetDodge()) {
			dodge.text = "+" + ToFloatString((add.GetDodge() - pro.GetDodge()) * 100, "%");
		}
		// The optional labels are null-checked here; accuracy and dodge are expected to be
		// assigned.
		if (add.GetVertigo() != pro.GetVertigo() && vertigo != null) {
			vertigo.text = "+" + ToFloatString((add.GetVertigo() - pro.GetVertigo()) * 100, "%");
		}
		if (add.GetVertigoTime(false) != pro.GetVertigoTime(false) && vertigoTime != null) {
			vertigoTime.text = "+" + (add.GetVertigoTime(false) - pro.GetVertigoTime(false));
		}

		if (add.GetBlock() != pro.GetBlock() && block != null) {
			block.text = "+" + (add.GetBlock() - pro.GetBlock());
		}

		if (add.GetCrit() != pro.GetCrit() && crit != null) {
			crit.text = "+" + ToFloatString((add.GetCrit() - pro.GetCrit()) * 100, "%");
		}

		if (add.GetCritOdds() != pro.GetCritOdds() && critOdds != null) {
			critOdds.text = "+" + ToFloatString((add.GetCritOdds() - pro.GetCritOdds()) * 100, "%");
		}

		// Speed is also scaled by 100 but gets no percent sign.
		if (add.GetSpeed(false) != pro.GetSpeed(false)) {
			if (speed != null)
				speed.text = "+" + ToFloatString((add.GetSpeed(false) - pro.GetSpeed(false)) * 100, "");
		}

	}

}
