/*
 * Shows a mercenary's level, icon and combat value. The value is cpv when given; otherwise
 * PlayerData computes it, using CalcMercenary2 for BOSS mercenaries.
 */
using UnityEngine;

public class RankMercenaryIcon : MonoBehaviour {
	public UILabel LevelLabel;
	public UILabel RankLabel;
	public UISprite Icon;
	public void Init(MercenarInfo info, int cpv = -1){
		LevelLabel.text = "Lv." + info.GetLv(true);
		int cp = 0;
		// -1 is the default, meaning no value was passed in.
		if( cpv == -1 ){
			if( info.GetMercanarType() == MercenarType.BOSS ) {
				cp = Singleton<PlayerData>.Instance.CalcMercenary2(info);
			}else{
				cp = Singleton<PlayerData>.Instance.CalcMercenary(info);
			}
		}else{
			cp = cpv;
		}
		RankLabel.text = cp.ToString();
		Icon.spriteName = "MercenaryIcon" + info.GetId();
	}
}
