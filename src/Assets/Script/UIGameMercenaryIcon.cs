/*
 * Mercenary portrait for battle. Init fills in level, portrait and stars; SetHp updates the health
 * fill and greys the icon at zero; Reset clears that state.
 */
using UnityEngine;

public class UIGameMercenaryIcon : MonoBehaviour
{
	public void Init(MercenarInfo info, int lv = -1)
	{
		this.info = info;
		if (lv == -1)
		{
			this.LevelLabel.text = "" + info.GetLv(false);
		}
		else
		{
			this.LevelLabel.text = "" + lv;
		}
		this.Icon.spriteName = info.GetPortrait();
		this.MyStars.Init(info.GetStarLv());
		this.OverLabel.SetActive(false);
	}

	public void SetHp(float hp)
	{
		// The fill is the share of starting HP: 300 of 1200 gives 0.25.
		this.HPImage.fillAmount = hp / this.info.GetHPInit();
		if (hp <= 0f)
		{
			this.OverLabel.SetActive(true);
			GreyUIController.GetInstance().ChangeUISpriteToGray(this.Icon, true, GreyUIController.AtlasName.BossIcon);
		}
	}

	public void Reset()
	{
		this.OverLabel.SetActive(false);
		GreyUIController.GetInstance().ChangeUISpriteToGray(this.Icon, false, GreyUIController.AtlasName.BossIcon);
	}

	public UISprite Icon;

	public UISprite HPImage;

	public Stars MyStars;

	public UILabel LevelLabel;

	public GameObject OverLabel;

	private MercenarInfo info;
}
