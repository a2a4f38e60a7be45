/*
 * Restarts the scale pop, then spells num with one sprite per digit, named "combo" plus that
 * digit; slots past the last digit are hidden.
 */
using UnityEngine;

public class ComboNum : MonoBehaviour
{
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

	public UISprite[] Nums;

	public TweenScale TS;
}
