/*
 * Holds one set of combat stats and works out their effective values. Callers build it from a
 * monster config and level, a role's data, a level config, another BaseProperty, or a single
 * indexed stat. Each getter multiplies the stored value by (1 + scale). The non-UI getters for
 * attack, defense, stun time and speed also add the scaled element values converted by the game
 * settings. AddPros and AddMercenaryStar change the stored values in place, and GetProValueByIndex
 * reads stats by the same 1–23 numbering that the indexed constructor writes.
 */
using System;
using UnityEngine;
public class BaseProperty
{
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt hp;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt mp;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt atk;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt def;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat critOdds;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat crit;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat accuracy;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat dodge;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat vertigo;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat vertigoTime;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat block;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat speed;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat reHp;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat reMp;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat vampire;

	/// <summary>
	/// Every getter multiplies its stat by (1 + scale), so 0 leaves the stored values unchanged;
	/// 0.5 turns a stored hp of 200 into 300.
	/// </summary>
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat scale = 0f;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat hpMult;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat mpMult;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat atkMult;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat defMult;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt earth;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt wind;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt water;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt fire;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt thunder;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt light;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt dark;

	public BaseProperty()
	{
	}

	public BaseProperty(MonsterConfig mc, int lv)
	{
		hp = mc.GetHp(lv);
		mp = mc.GetMp(lv);
		atk = mc.GetAtk(lv);
		def = mc.GetDef(lv);
		crit = mc.GetCrit(lv);
		critOdds = mc.GetCritOdds(lv);
		speed = mc.GetSpeed(lv);
		accuracy = mc.GetAccuracy(lv);
		dodge = mc.GetDodge(lv);
		// Block is read without the level, and the fields not set here keep their defaults.
		block = mc.BlockChance;
	}

	/// <summary>
	/// Copies another set with its scale already applied, then sets scale to 0 so that scale is not
	/// applied twice. When b is true, the element bonuses go into atk, def, vertigoTime and speed
	/// and the elements stay 0. When b is false, those four stats are copied without the bonuses
	/// and the elements are copied instead, so the bonuses are added later when they are read.
	/// </summary>
	public BaseProperty(BaseProperty bp, bool b)
	{
		hp = bp.GetHp(false);
		mp = bp.GetMp(false);
		// GetAtk(!b) asks for the UI value when b is false, which leaves out the fire bonus.
		atk = bp.GetAtk(!b);
		def = bp.GetDef(!b);
		critOdds = bp.GetCritOdds();
		crit = bp.GetCrit();
		accuracy = bp.GetAccuracy();
		dodge = bp.GetDodge();
		vertigo = bp.GetVertigo();
		vertigoTime = bp.GetVertigoTime(!b);
		block = bp.GetBlock();
		speed = bp.GetSpeed(!b);
		hpMult = bp.GetHpMult();
		mpMult = bp.GetMpMult();
		atkMult = bp.GetAtkMult();
		defMult = bp.GetDefMult();
		if (!b)
		{
			// The element fields start at 0 here, so += acts as a plain copy of the source's
			// scaled element values.
			earth += bp.GetEarth();
			wind += bp.GetWind();
			water += bp.GetWater();
			fire += bp.GetFire();
			thunder += bp.GetThunder();
			light += bp.GetLight();
			dark += bp.GetDark();
		}
		scale = 0f;
	}

	public BaseProperty(RoleData bp)
	{
		// Any exception is swallowed, so the fields set before the failing call keep their values
		// and the rest stay at their defaults.
		try
		{
			hp = bp.GetMaxHp();
			mp = bp.GetMaxMp();
			atk = bp.GetMaxAtk();
			def = bp.GetMaxDef();
			critOdds = bp.GetMaxCritOdds();
			crit = bp.GetMaxCrit();
			accuracy = bp.GetMaxAccuracy();
			dodge = bp.GetMaxDodge();
			vertigo = bp.GetMaxVertigo();
			vertigoTime = bp.GetMaxVertigoTime();
			block = bp.GetMaxBlock();
			speed = bp.GetMaxSpeed();
			hpMult = bp.GetMaxHpMult();
			mpMult = bp.GetMaxMpMult();
			atkMult = bp.GetMaxAtkMult();
			defMult = bp.GetMaxDefMult();
			reHp = bp.GetMaxReHp();
			reMp = bp.GetMaxReMp();
			vampire = bp.GetMaxVampire();
			scale = 0f;
		}
		catch (Exception)
		{
		}
	}

	public BaseProperty(RoleLevelConfig rc)
	{
		hp = rc.HP;
		mp = rc.MP;
		atk = rc.ATK;
		def = rc.DEF;
		critOdds = rc.CRT;
		accuracy = rc.Accuracy;
		dodge = rc.Dodge;
		vertigo = rc.Vertigo;
		// The level config gives no values for crit multiplier, speed, block or regeneration, so
		// fixed values fill them in.
		crit = 1.5f;
		vertigoTime = 0f;
		speed = 8f;
		block = 0f;
		reHp = 0f;
		reMp = 0.01f;
		vampire = 0f;
	}

	/// <summary>
	/// Sets one stat and leaves all the others at their defaults. The index uses the same 1–23
	/// numbering as GetProValueByIndex. The integer stats and the elements truncate val, so 12.7
	/// becomes 12, and an index outside 1–23 leaves every stat at zero.
	/// </summary>
	public BaseProperty(int proIndex, float val)
	{
		switch (proIndex)
		{
		case 1:
			SetHp((int)val);
			break;
		case 2:
			SetMp((int)val);
			break;
		case 3:
			SetAtk((int)val);
			break;
		case 4:
			SetDef((int)val);
			break;
		case 5:
			SetCritOdds(val);
			break;
		case 6:
			SetCrit(val);
			break;
		case 7:
			SetAccuracy(val);
			break;
		case 8:
			SetDodge(val);
			break;
		case 9:
			SetVertigo(val);
			break;
		case 10:
			SetVertigoTime(val);
			break;
		case 11:
			SetBlock(val);
			break;
		case 12:
			SetSpeed(val);
			break;
		case 13:
			SetEarth((int)val);
			break;
		case 14:
			SetWind((int)val);
			break;
		case 15:
			SetWater((int)val);
			break;
		case 16:
			SetFire((int)val);
			break;
		case 17:
			SetThunder((int)val);
			break;
		case 18:
			SetLight((int)val);
			break;
		case 19:
			SetDark((int)val);
			break;
		case 20:
			SetHpMult(val);
			break;
		case 21:
			SetMpMult(val);
			break;
		case 22:
			SetAtkMult(val);
			break;
		case 23:
			SetDefMult(val);
			break;
		}
	}

	public float GetScale()
	{
		return scale;
	}

	public void SetScale(float f)
	{
		scale = f;
	}

	/// <summary>
	/// Passes true to the getters that take a UI flag, so the results leave out the element
	/// bonuses. Any index outside 1–23 logs a warning and returns 0.
	/// </summary>
	public float GetProValueByIndex(int index)
	{
		switch (index)
		{
		case 1:
			return GetHp(true);
		case 2:
			return GetMp(true);
		case 3:
			return GetAtk(true);
		case 4:
			return GetDef(true);
		case 5:
			return GetCritOdds();
		case 6:
			return GetCrit();
		case 7:
			return GetAccuracy();
		case 8:
			return GetDodge();
		case 9:
			return GetVertigo();
		case 10:
			return GetVertigoTime(true);
		case 11:
			return GetBlock();
		case 12:
			return GetSpeed(true);
		case 13:
			return GetEarth();
		case 14:
			return GetWind();
		case 15:
			return GetWater();
		case 16:
			return GetFire();
		case 17:
			return GetThunder();
		case 18:
			return GetLight();
		case 19:
			return GetDark();
		case 20:
			return GetHpMult();
		case 21:
			return GetMpMult();
		case 22:
			return GetAtkMult();
		case 23:
			return GetDefMult();
		default:
			Debug.LogWarning("base porperty GetProvaluebyIndex  index not find  index = " + index);
			return 0f;
		}
	}

	/// <summary>
	/// Each stat is multiplied by 1 + (starLv − 1) × its base from the config. For example, with
	/// starLv 3, HPBase 0.1 and hp 1000, hp becomes 1000 × 1.2 = 1200. At star level 1 nothing
	/// changes, and the integer stats are truncated after the multiplication.
	/// </summary>
	public void AddMercenaryStar(MercenarylvConfig msl, int starLv)
	{
		hp = (int)((float)hp * (1f + (float)(starLv - 1) * msl.HPBase));
		mp = (int)((float)mp * (1f + (float)(starLv - 1) * msl.MPBase));
		atk = (int)((float)atk * (1f + (float)(starLv - 1) * msl.ATKBase));
		def = (int)((float)def * (1f + (float)(starLv - 1) * msl.DEFBase));
		accuracy = (float)accuracy * (1f + (float)(starLv - 1) * msl.ACCBase);
		dodge = (float)dodge * (1f + (float)(starLv - 1) * msl.DodgeBase);
		critOdds = (float)critOdds * (1f + (float)(starLv - 1) * msl.CritBase);
		crit = (float)crit * (1f + (float)(starLv - 1) * msl.CritPBase);
		speed = (float)speed * (1f + (float)(starLv - 1) * msl.SPBase);
	}

	/// <summary>
	/// Adds the other set's stored values, not its scaled ones. reHp, reMp, vampire and scale are
	/// not added and keep this object's values.
	/// </summary>
	public void AddPros(BaseProperty bp)
	{
		hp += bp.hp;
		mp += bp.mp;
		atk += bp.atk;
		def += bp.def;
		critOdds += bp.critOdds;
		crit += bp.crit;
		accuracy += bp.accuracy;
		dodge += bp.dodge;
		vertigo += bp.vertigo;
		vertigoTime += bp.vertigoTime;
		block += bp.block;
		hpMult += bp.hpMult;
		mpMult += bp.mpMult;
		atkMult += bp.atkMult;
		defMult += bp.defMult;
		speed += bp.speed;
		earth += bp.earth;
		wind += bp.wind;
		water += bp.water;
		fire += bp.fire;
		thunder += bp.thunder;
		light += bp.light;
		dark += bp.dark;
	}

	/// <summary>
	/// Derived from water alone, and the stored reHp is not used: 0.1 × water / (water + 100).
	/// Water 100 gives 0.05, water 0 gives 0, and large values approach 0.1. GetDefaultReHp returns
	/// the stored field.
	/// </summary>
	public float GetReHp()
	{
		return (0.1f * (GetWater() / (GetWater() + 100f)));
	}

	public float GetReMp()
	{
		// The stored reMp is the base, and dark adds up to 0.1 on the same curve. For example,
		// reMp 0.01 with dark 100 gives 0.06.
		return (float)reMp + 0.1f * (GetDark() / (GetDark() + 100f));
	}

	/// <summary>
	/// Uses the water curve with light in place of water. The stored vampire is reached only
	/// through GetDefaultVampire.
	/// </summary>
	public float GetVampire()
	{
		return (0.1f * (GetLight() / (GetLight() + 100f)));
	}

	public int GetHp(bool isUI = false)
	{
		// Both branches compute the same value, so isUI has no effect on hp.
		return ((!isUI) ? ((int)((float)hp * (1f + (float)scale))) : ((int)((float)hp * (1f + (float)scale))));
	}

	public int GetMp(bool isUI = false)
	{
		return ((!isUI) ? ((int)((float)mp * (1f + (float)scale))) : ((int)((float)mp * (1f + (float)scale))));
	}

	public int GetAtk(bool isUI = false)
	{
		// The non-UI value adds the scaled fire × FireToATK, truncated to an integer. The UI value
		// is the scaled base only.
		return ((!isUI) ? (((int)((float)atk * (1f + (float)scale)) + (int)((float)GetFire() * (float)GameDB.GetSettings().FireToATK))) : ((int)((float)atk * (1f + (float)scale))));
	}

	public int GetDef(bool isUI = false)
	{
		return ((!isUI) ? (((int)((float)def * (1f + (float)scale)) + (int)((float)GetEarth() * (float)GameDB.GetSettings().EarthToDEF))) : ((int)((float)def * (1f + (float)scale))));
	}

	public float GetCritOdds()
	{
		return ((float)critOdds * (1f + (float)scale));
	}

	public float GetCrit()
	{
		return ((float)crit * (1f + (float)scale));
	}

	public float GetAccuracy()
	{
		return ((float)accuracy * (1f + (float)scale));
	}

	public float GetDodge()
	{
		return ((float)dodge * (1f + (float)scale));
	}

	public float GetVertigo()
	{
		return ((float)vertigo * (1f + (float)scale));
	}

	public float GetVertigoTime(bool isUI)
	{
		// In battle, the scaled thunder × ThunderToVertigo is added, with no truncation.
		return ((!isUI) ? (float)vertigoTime * (1f + (float)scale) + GetThunder() * GameDB.GetSettings().ThunderToVertigo : (float)vertigoTime * (1f + (float)scale));
	}

	public float GetBlock()
	{
		return ((float)block * (1f + (float)scale));
	}

	public float GetSpeed(bool isUI = false)
	{
		// The non-UI value adds the scaled wind × WindToSPD.
		return ((!isUI) ? (float)speed * (1f + (float)scale) + GetWind() * GameDB.GetSettings().WindToSPD : (float)speed * (1f + (float)scale));
	}

	public float GetHpMult()
	{
		// Rounds to two decimals by formatting with "f2" and parsing the result back, so 0.1234
		// reads as 0.12. The multiplier is not scaled.
		return float.Parse(hpMult.ToString("f2"));
	}

	public float GetMpMult()
	{
		return float.Parse(mpMult.ToString("f2"));
	}

	public float GetAtkMult()
	{
		return float.Parse(atkMult.ToString("f2"));
	}

	public float GetDefMult()
	{
		return float.Parse(defMult.ToString("f2"));
	}

	public int GetEarth()
	{
		// Scaled and then truncated, so earth 15 with scale 0.5 gives 22.
		return (int)((float)earth * (1f + (float)scale));
	}

	public int GetWind()
	{
		return (int)((float)wind * (1f + (float)scale));
	}

	public int GetWater()
	{
		return (int)((float)water * (1f + (float)scale));
	}

	public int GetFire()
	{
		return (int)((float)fire * (1f + (float)scale));
	}

	public int GetThunder()
	{
		return (int)((float)thunder * (1f + (float)scale));
	}

	public int GetLight()
	{
		return (int)((float)light * (1f + (float)scale));
	}

	public int GetDark()
	{
		return (int)((float)dark * (1f + (float)scale));
	}

	public void SetHp(int h)
	{
		hp = h;
	}

	public void SetMp(int h)
	{
		mp = h;
	}

	public void SetAtk(int h)
	{
		atk = h;
	}

	public void SetDef(int h)
	{
		def = h;
	}

	public void SetCritOdds(float h)
	{
		critOdds = h;
	}

	public void SetCrit(float h)
	{
		crit = h;
	}

	public void SetAccuracy(float h)
	{
		accuracy = h;
	}

	public void SetDodge(float h)
	{
		dodge = h;
	}

	public void SetVertigo(float h)
	{
		vertigo = h;
	}

	public void SetVertigoTime(float h)
	{
		vertigoTime = h;
	}

	public void SetBlock(float h)
	{
		block = h;
	}

	public void SetSpeed(float h)
	{
		speed = h;
	}

	public void SetHpMult(float h)
	{
		hpMult = h;
	}

	public void SetMpMult(float h)
	{
		mpMult = h;
	}

	public void AddHpMult(float h)
	{
		hpMult += h;
	}

	public void AddMpMult(float h)
	{
		mpMult += h;
	}

	public void AddAtkMult(float h)
	{
		atkMult += h;
	}

	public void SetAtkMult(float h)
	{
		atkMult = h;
	}

	public void AddDefMult(float h)
	{
		defMult += h;
	}

	public void SetDefMult(float h)
	{
		defMult = h;
	}

	public void SetEarth(int h)
	{
		earth = h;
	}

	public void SetWind(int h)
	{
		wind = h;
	}

	public void SetWater(int h)
	{
		water = h;
	}

	public void SetFire(int h)
	{
		fire = h;
	}

	public void SetThunder(int h)
	{
		thunder = h;
	}

	public void SetLight(int h)
	{
		light = h;
	}

	public void SetDark(int h)
	{
		dark = h;
	}

	/// <summary>
	/// Returns the stored value, unlike GetReHp, GetReMp and GetVampire, which derive theirs from
	/// the elements.
	/// </summary>
	public float GetDefaultReHp()
	{
		return reHp;
	}

	public float GetDefaultReMp()
	{
		return reMp;
	}

	public float GetDefaultVampire()
	{
		return vampire;
	}
}
