using UnityEngine;

// Token: 0x020006CE RID: 1742
public class ComboNum : MonoBehaviour
{
	// Token: 0x06003717 RID: 14103 RVA: 0x001C69A4 File Offset: 0x001C4DA4
	public void SetNum(int num)
	{
		this.TS.ResetToBeginning();
		this.TS.PlayForward();
		string text = num.ToString();
		for (int i = 0; i < this.Nums.Length; i++)
		{
			if (i >= text.Length)
			{
				this.Nums[i].gameObject.SetActive(false);
			}
			else
			{
				this.Nums[i].gameObject.SetActive(true);
				this.Nums[i].spriteName = "combo" + text[i];
			}
		}
	}

	// Token: 0x04003589 RID: 13705
	public UISprite[] Nums;

	// Token: 0x0400358A RID: 13706
	public TweenScale TS;
}
