/*
 * Drives a segmented boss health bar. Total HP is split into segments of oneHP, and two stacked
 * sprites take turns as the visible segment while a third flashes the chunk just lost. SetHP
 * subtracts damage from the front segment and shrinks whichever sprite the parity of colorCount
 * selects. Once the front segment is empty, TweenEnd carries its overflow into the next segment,
 * refills the other sprite in the next colour and swaps the two depths.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameBossHP : ButtonInterface
{
	private void Start()
	{
		this.Init();
	}

	public void Init()
	{
		this.HP3.width = 0;
		// With 50000 HP and 3600 per segment, SetHPList makes 13 full segments plus one of 3200,
		// so the label reads X14.
		this.allHP = 50000;
		this.SetHPList();
		this.crtHP = this.allHP;
		this.colorCount = 2;
		this.HP1.color = Utils.ParseColorType(Utils.UIColorType.BossHP1);
		this.HP2.color = Utils.ParseColorType(Utils.UIColorType.BossHP2);
		this.oldHP1Depth = this.HP1.depth;
		this.oldHP2Depth = this.HP2.depth;
		this.CountLabel.text = "X" + this.HPList.Count;
	}

	public void SetHP(int crtHP)
	{
		// Damage is measured from the last value. A rise only logs but still becomes the new
		// baseline. For example, 550 damage on a full segment puts the flash at x 0 with width
		// 550/3600*500, about 76.
		int num = this.crtHP - crtHP;
		if (num >= 0)
		{
			this.HP3.transform.localPosition = this.GetHPPos();
			this.HP3.width = (int)this.GetHPWidth(num);
			this.HP3Ta.ResetToBeginning();
			this.HP3Ta.PlayForward();
			this.HPList[0] -= num;
			if (this.colorCount % 2 == 1)
			{
				this.HP2Tw.from = this.HP2.width;
				if (this.HP3.width > this.HP2.width)
				{
					this.HP2Tw.to = this.HP2.width;
				}
				this.HP2Tw.to = this.HP2.width - this.HP3.width;
				this.HP2Tw.ResetToBeginning();
				this.HP2Tw.PlayForward();
			}
			else
			{
				this.HP1Tw.from = this.HP1.width;
				if (this.HP3.width > this.HP1.width)
				{
					this.HP1Tw.to = this.HP1.width;
				}
				this.HP1Tw.to = this.HP1.width - this.HP3.width;
				this.HP1Tw.ResetToBeginning();
				this.HP1Tw.PlayForward();
			}
			Debug.Log("减血");
		}
		else
		{
			Debug.Log("加血");
		}
		this.crtHP = crtHP;
	}

	public void TweenEnd()
	{
		if (this.HPList == null)
		{
			return;
		}
		Debug.Log("END");
		if (this.HPList[0] <= 0 && this.HPList.Count > 1)
		{
			this.HPList[1] += this.HPList[0];
			this.colorCount++;
			this.SetHpSprite();
			this.HPList.RemoveAt(0);
		}
	}

	private void SetHpSprite()
	{
		// Odd counts refill HP1 in colors[colorCount % 3] and give it HP2's old depth; even counts
		// refill HP2 and restore the original depths.
		if (this.colorCount % 2 == 1)
		{
			this.HP1.width = this.hpWidth;
			this.HP1.color = Utils.ParseColorType(this.colors[this.colorCount % 3]);
			this.HP1.depth = this.oldHP2Depth;
			this.HP2.depth = this.oldHP1Depth;
		}
		else
		{
			this.HP2.width = this.hpWidth;
			this.HP2.color = Utils.ParseColorType(this.colors[this.colorCount % 3]);
			this.HP1.depth = this.oldHP1Depth;
			this.HP2.depth = this.oldHP2Depth;
		}
	}

	public override void procTouchUp(GameObject n)
	{
		this.SetHP(this.crtHP - 550);
	}

	private Vector3 GetHPPos()
	{
		Vector3 result = new Vector3((1f - (float)this.HPList[0] / (float)this.oneHP) * (float)this.hpWidth, 0f);
		return result;
	}

	private float GetHPWidth(int hp)
	{
		// Caps the flash at the HP left in the front segment, so overkill never draws past it.
		if (hp > this.HPList[0])
		{
			return (float)this.HPList[0] / (float)this.oneHP * (float)this.hpWidth;
		}
		return (float)hp / (float)this.oneHP * (float)this.hpWidth;
	}

	private void SetHPList()
	{
		this.HPList = new List<int>();
		int num = this.allHP;
		while (num > 0)
		{
			if (num >= this.oneHP)
			{
				num -= this.oneHP;
				this.HPList.Add(this.oneHP);
			}
			else
			{
				this.HPList.Add(num);
				num = -1;
			}
		}
	}

	public UISprite HP1;

	public TweenWidth HP1Tw;

	public UISprite HP2;

	public TweenWidth HP2Tw;

	public UISprite HP3;

	public TweenAlpha HP3Ta;

	public UISprite BossIcon;

	public UILabel CountLabel;

	private int allHP;

	private int crtHP;

	private int colorCount = 0;

	private int oldHP1Depth = 0;

	private int oldHP2Depth = 0;

	private List<int> HPList;

	private int oneHP = 3600;

	private int hpWidth = 500;

	private Utils.UIColorType[] colors = new Utils.UIColorType[]
	{
		Utils.UIColorType.BossHP3,
		Utils.UIColorType.BossHP1,
		Utils.UIColorType.BossHP2
	};
}
