/*
 * Fills a set of stat labels from one of four sources: network SendPropertyData, a BaseProperty, a
 * RoleData, or a RoleData compared with a candidate item. Every overload writes hp, mp, atk, def,
 * accuracy and dodge without a null check. The other labels are null-checked in some overloads.
 * Rates arrive as fractions or hundredths and are shown as percentages through ToFloatString or
 * MatchText.
 */
using UnityEngine;
using System;

public class RolePropertyUI : MonoBehaviour {
	public UILabel hp;
	public UILabel mp;
	public UILabel atk;
	public UILabel def;
	public UILabel crit;
	public UILabel critOdds;
	public UILabel accuracy;
	public UILabel dodge;
	public UILabel vertigo;
	public UILabel vertigoTime;
	public UILabel block;
	public UILabel speed;
	
	public UILabel earth;
	public UILabel wind;
	public UILabel water;
	public UILabel fire;
	public UILabel thunder;
	public UILabel light;
	public UILabel dark;

	/// <summary>
	/// Formats to two decimals and drops them when they are .00, so 12.5 gives "12.50" and 3.0
	/// gives "3". The check splits an invariant-culture string, but the kept text uses the current
	/// culture, so with a comma separator it reads "12,50".
	/// </summary>
	protected string ToFloatString(float f, string append) {
		var ss = f.ToString ("f2", System.Globalization.CultureInfo.InvariantCulture).Split ('.');
		string r = "";
		if( ss[1] == "00" ){
			r = ss[0] + append;
		}else{
			r = f.ToString ("f2") + append;
		}
		return r;
	}
		

    /// <summary>
    /// Network values arrive as hundredths: hitRate 1250 shows "12.50%". Speed keeps two decimals
    /// without a percent sign. No label here is null-checked, so every one used must be assigned.
    /// </summary>
    public void Init(SendPropertyData spd) {
        hp.text = spd.hp + "";
        mp.text = spd.mp + "";
        atk.text = spd.assault + "";
        def.text = spd.defense + "";
        accuracy.text = (spd.hitRate / 100f).ToString("f2") + "%";
        dodge.text = (spd.dodgeRate / 100f).ToString("f2") + "%";
        vertigo.text = (spd.stunRate / 100f).ToString("f2") + "%";
        crit.text = (spd.critHarm / 100f).ToString("f2") + "%";
        critOdds.text = (spd.critRate / 100f).ToString("f2") + "%";
        speed.text = (spd.tempo / 100f).ToString("f2") + "";
    }

    /// <summary>
    /// BaseProperty rates are fractions scaled by 100, so accuracy 0.125 shows "12.50%". The
    /// element labels read the player's own data, not pro.
    /// </summary>
    public void Init(BaseProperty pro) {
        hp.text = pro.GetHp(false)+"";
        mp.text = pro.GetMp(false)+"";
        atk.text = pro.GetAtk(false)+"";
        def.text = pro.GetDef(false)+"";

		accuracy.text = ToFloatString(pro.GetAccuracy()*100f, "%");
		dodge.text = ToFloatString(pro.GetDodge()*100f, "%");

		if( vertigo != null )
			vertigo.text = ToFloatString(pro.GetVertigo()*100f, "%");

		if( vertigoTime != null )
			vertigoTime.text = "" + pro.GetVertigoTime(false);

		if( block != null )
			block.text = pro.GetBlock() + "";

		if( crit != null )
			crit.text = ToFloatString(pro.GetCrit()*100f, "%");

		if( critOdds != null )
			critOdds.text = ToFloatString(pro.GetCritOdds()*100f, "%");

		if( speed != null )
			speed.text = ToFloatString(pro.GetSpeed(false)*100f, "");

        if (earth != null)
		{
            earth.text = Singleton<PlayerData>.Instance.selfData.GetMaxEarth() + "";
		}

        if (wind != null)
        {
            wind.text = Singleton<PlayerData>.Instance.selfData.GetMaxWind() + "";
        }

        if (water != null)
        {
            water.text = Singleton<PlayerData>.Instance.selfData.GetMaxWater() + "";
        }

        if (fire != null)
        {
			fire.text = Singleton<PlayerData>.Instance.selfData.GetMaxFire() + "";
        }

        if (thunder != null)
        {
            thunder.text = Singleton<PlayerData>.Instance.selfData.GetMaxThunder() + "";
        }

        if (light != null)
        {
            light.text = Singleton<PlayerData>.Instance.selfData.GetMaxLight() + "";
        }

        if (dark != null)
        {
            dark.text = Singleton<PlayerData>.Instance.selfData.GetMaxDark() + "";
        }
    }

	/// <summary>
	/// Compares the current num1 with the candidate num2 and always prints num2. A drop uses
	/// rareColors[2], a rise rareColors[1] and equal rareColors[0]. isMul 0 prints a whole number,
	/// 1 a percent and 2 a scaled value without a percent sign; any other value leaves the label
	/// unchanged.
	/// </summary>
	protected void MatchText(float num1, float num2, UILabel label, int isMul){
		string c = Utils.rareColors[0];
		float num = num2;
		if( num1 > num2 ){
			c = Utils.rareColors[2];
		}else if( num1 < num2 ){
			c = Utils.rareColors[1];
		}
		switch (isMul) {
		case 0:
			// The bracketed color code and [-] are NGUI inline color markup around the value.
			label.text = "[" + c + "]" + num.ToString ("f0") + "[-]";
			break;
		case 1:
			label.text = "[" + c + "]" + ToFloatString(num*100, "") + "%[-]";
			break;
		case 2:
			label.text = "[" + c + "]" + ToFloatString(num*100, "") + "[-]";
			break;
		}
	}

	/// <summary>
	/// Works out stats with tryItem equipped by swapping it into its slot, reading pd's totals,
	/// then putting the previous item back. The restore must stay after the reads, or the trial
	/// item would remain on the player.
	/// </summary>
	public void Init(RoleData pd, ItemInfo tryItem) {
		int roleHp = pd.GetMaxHp ();
		int roleMp = pd.GetMaxMp ();
		int roleAtk = pd.GetMaxAtk ();
		int roleDef = pd.GetMaxDef ();
		float roleAccuracy = pd.GetMaxAccuracy ();
		float roleDodge = pd.GetMaxDodge ();
		float roleCrit = pd.GetMaxCrit ();
		float roleCritOdds = pd.GetMaxCritOdds ();
		float roleVertigo = pd.GetMaxVertigo ();
		float roleSpeed = pd.GetMaxSpeed ();

		int itemHp = 0;
		int itemMp = 0, itemAtk = 0, itemDef = 0;
		float itemAccuracy = 0F, itemDodge = 0F, itemCrit = 0F, itemCritOdds = 0F, itemSpeed = 0F, itemVertigo = 0F;
		// Null items and chips compare the role with itself, so every label gets the equal-value
		// color.
		if (tryItem != null && tryItem.GetItemType() != ItemType.EQUIP_CHIP) {
			int pos = tryItem.GetEquipPos ();
			ItemInfo prevItem = Singleton<PlayerData>.Instance.selfData.GetEquipByPos (pos);
			Singleton<PlayerData>.Instance.selfData.TryEquip (pos, tryItem);
			itemHp = pd.GetMaxHp ();
			itemMp = pd.GetMaxMp ();
			itemAtk = pd.GetMaxAtk ();
			itemDef = pd.GetMaxDef ();
			itemAccuracy = pd.GetMaxAccuracy ();
			itemDodge = pd.GetMaxDodge ();
			itemCrit = pd.GetMaxCrit ();
			itemVertigo = pd.GetMaxVertigo();
			itemCritOdds = pd.GetMaxCritOdds ();
			itemSpeed = pd.GetMaxSpeed ();

			// Puts back the item read before the swap.
			Singleton<PlayerData>.Instance.selfData.TryEquip (pos, prevItem);
		}else{
			itemHp = roleHp;
			itemMp = roleMp;
			itemAtk = roleAtk;
			itemDef = roleDef;
			itemAccuracy = roleAccuracy;
			itemDodge = roleDodge;
			itemCrit = roleCrit;
			itemCritOdds = roleCritOdds;
			itemSpeed = roleSpeed;
			itemVertigo = roleVertigo;
		}
		
		MatchText (roleHp, itemHp, hp, 0);
		MatchText (roleMp, itemMp, mp, 0);
		MatchText (roleAtk, itemAtk, atk, 0);
		MatchText (roleDef, itemDef, def, 0);
		// Speed uses mode 2 (scaled, no percent sign), while the rates below use mode 1.
		MatchText (roleSpeed, itemSpeed, speed, 2);

		MatchText (roleAccuracy, itemAccuracy, accuracy, 1);
		MatchText (roleDodge, itemDodge, dodge, 1);
		MatchText (roleCrit, itemCrit, crit, 1);
		MatchText (roleCritOdds, itemCritOdds, critOdds, 1);
		MatchText (roleVertigo, itemVertigo, vertigo, 1);
	}

	public void Init (RoleData pd) {
		// An exception while filling is logged with its stack trace and swallowed, so labels not
		// yet reached keep their earlier text.
		try {
			hp.text = pd.GetMaxHp ().ToString ();
			mp.text = pd.GetMaxMp ().ToString ();
			atk.text = pd.GetMaxAtk ().ToString ();
			def.text = pd.GetMaxDef ().ToString ();
			accuracy.text = ToFloatString(pd.GetMaxAccuracy () * 100, "%");
			dodge.text = ToFloatString(pd.GetMaxDodge () * 100, "%");

			if( vertigo != null )
				vertigo.text = ToFloatString(pd.GetMaxVertigo () * 100, "%");

			if( vertigoTime != null )
				vertigoTime.text = pd.GetMaxVertigoTime().ToString();
			if( speed != null )
				speed.text = ToFloatString(pd.GetMaxSpeed () * 100, "");

			// Block here is a rate scaled by 100 with a percent sign, whereas the BaseProperty
			// overload prints the raw value.
			if( block != null )
				block.text = ToFloatString(pd.GetMaxBlock () * 100, "%");

			if( crit != null )
				crit.text = ToFloatString(pd.GetMaxCrit () * 100, "%");

			if( critOdds != null )
				critOdds.text = ToFloatString(pd.GetMaxCritOdds () * 100, "%");
		} catch (System.Exception e) {
			Debug.Log (e.StackTrace);
		}
	}
}
