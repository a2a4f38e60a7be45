using UnityEngine;

// Token: 0x0200070B RID: 1803
public class UIGameMercenaryIcon : MonoBehaviour
{
	// Token: 0x0600385F RID: 14431 RVA: 0x001D0260 File Offset: 0x001CE660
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

	// Token: 0x06003860 RID: 14432 RVA: 0x001D02D8 File Offset: 0x001CE6D8
	public void SetHp(float hp)
	{
		this.HPImage.fillAmount = hp / this.info.GetHPInit();
		if (hp <= 0f)
		{
			this.OverLabel.SetActive(true);
			GreyUIController.GetInstance().ChangeUISpriteToGray(this.Icon, true, GreyUIController.AtlasName.BossIcon);
		}
	}

	// Token: 0x06003861 RID: 14433 RVA: 0x001D0332 File Offset: 0x001CE732
	public void Reset()
	{
		this.OverLabel.SetActive(false);
		GreyUIController.GetInstance().ChangeUISpriteToGray(this.Icon, false, GreyUIController.AtlasName.BossIcon);
	}

	// Token: 0x0400360A RID: 13834
	public UISprite Icon;

	// Token: 0x0400360B RID: 13835
	public UISprite HPImage;

	// Token: 0x0400360C RID: 13836
	public Stars MyStars;

	// Token: 0x0400360D RID: 13837
	public UILabel LevelLabel;

	// Token: 0x0400360E RID: 13838
	public GameObject OverLabel;

	// Token: 0x0400360F RID: 13839
	private MercenarInfo info;
}
