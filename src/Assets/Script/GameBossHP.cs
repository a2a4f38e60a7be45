using System.Collections.Generic;
using UnityEngine;

// Token: 0x020006ED RID: 1773
public class GameBossHP : ButtonInterface
{
	// Token: 0x060037E1 RID: 14305 RVA: 0x001CE608 File Offset: 0x001CCA08
	private void Start()
	{
		this.Init();
	}

	// Token: 0x060037E2 RID: 14306 RVA: 0x001CE610 File Offset: 0x001CCA10
	public void Init()
	{
		this.HP3.width = 0;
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

	// Token: 0x060037E3 RID: 14307 RVA: 0x001CE6B4 File Offset: 0x001CCAB4
	public void SetHP(int crtHP)
	{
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

	// Token: 0x060037E4 RID: 14308 RVA: 0x001CE88C File Offset: 0x001CCC8C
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

	// Token: 0x060037E5 RID: 14309 RVA: 0x001CE908 File Offset: 0x001CCD08
	private void SetHpSprite()
	{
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

	// Token: 0x060037E6 RID: 14310 RVA: 0x001CE9F5 File Offset: 0x001CCDF5
	public override void procTouchUp(GameObject n)
	{
		this.SetHP(this.crtHP - 550);
	}

	// Token: 0x060037E7 RID: 14311 RVA: 0x001CEA0C File Offset: 0x001CCE0C
	private Vector3 GetHPPos()
	{
		Vector3 result = new Vector3((1f - (float)this.HPList[0] / (float)this.oneHP) * (float)this.hpWidth, 0f);
		return result;
	}

	// Token: 0x060037E8 RID: 14312 RVA: 0x001CEA58 File Offset: 0x001CCE58
	private float GetHPWidth(int hp)
	{
		if (hp > this.HPList[0])
		{
			return (float)this.HPList[0] / (float)this.oneHP * (float)this.hpWidth;
		}
		return (float)hp / (float)this.oneHP * (float)this.hpWidth;
	}

	// Token: 0x060037E9 RID: 14313 RVA: 0x001CEAB0 File Offset: 0x001CCEB0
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

	// Token: 0x040035E0 RID: 13792
	public UISprite HP1;

	// Token: 0x040035E1 RID: 13793
	public TweenWidth HP1Tw;

	// Token: 0x040035E2 RID: 13794
	public UISprite HP2;

	// Token: 0x040035E3 RID: 13795
	public TweenWidth HP2Tw;

	// Token: 0x040035E4 RID: 13796
	public UISprite HP3;

	// Token: 0x040035E5 RID: 13797
	public TweenAlpha HP3Ta;

	// Token: 0x040035E6 RID: 13798
	public UISprite BossIcon;

	// Token: 0x040035E7 RID: 13799
	public UILabel CountLabel;

	// Token: 0x040035E8 RID: 13800
	private int allHP;

	// Token: 0x040035E9 RID: 13801
	private int crtHP;

	// Token: 0x040035EA RID: 13802
	private int colorCount = 0;

	// Token: 0x040035EB RID: 13803
	private int oldHP1Depth = 0;

	// Token: 0x040035EC RID: 13804
	private int oldHP2Depth = 0;

	// Token: 0x040035ED RID: 13805
	private List<int> HPList;

	// Token: 0x040035EE RID: 13806
	private int oneHP = 3600;

	// Token: 0x040035EF RID: 13807
	private int hpWidth = 500;

	// Token: 0x040035F0 RID: 13808
	private Utils.UIColorType[] colors = new Utils.UIColorType[]
	{
		Utils.UIColorType.BossHP3,
		Utils.UIColorType.BossHP1,
		Utils.UIColorType.BossHP2
	};
}
