/*
 * Draws one equipment slot. Init sets the highlight and up/down arrows; SetIconName sets the item
 * name, icon, rarity art and level. SetSuitEffect adds a suit glow and SetPoint a red or green
 * dot. SetIconName stores the item first, so the suit check and the dot read the new item. A null
 * item clears only the name and icon, leaving the other visuals as they were.
 */
using UnityEngine;

public class PlayerEquipItem : MonoBehaviour {
	public GameObject Light;
	public UILabel NameLabel;
	public UISprite EquipIcon;
	public GameObject UpUp;
	public GameObject Down;
	public UISprite RareSprite;
	public UILabel LevelLabel;
	public UILabel AdvancedLevel;
	public UISprite RedPoint;
	public GameObject SuitEffect;

	private ItemInfo info;

	/// <summary>
	/// State 1 shows the up arrow and 2 the down arrow; both are hidden first, so any other value
	/// shows neither.
	/// </summary>
	public void Init(bool isLight, int state){
		Light.SetActive(isLight);
		UpUp.SetActive(false);
		Down.SetActive(false);
		switch (state) {
		case 1:
			UpUp.SetActive(true); break;
		case 2:
			Down.SetActive(true); break;
		}
	}

	public ItemInfo GetInfo(){
		return info;
	}

	public void SetIconName(ItemInfo inf){
		info = inf;
		SetSuitEffect();
		if ( inf != null ) {
			NameLabel.SetText(inf.GetColorName());
			EquipIcon.spriteName = "Equip" + info.GetId();
			RareSprite.spriteName = info.GetEquipRareBG();
			LevelLabel.text = "Lv." + info.GetLv(false);

			AdvancedLevel.color = Color.white;
			AdvancedLevel.effectColor = Utils.ParseColorType(Utils.effectColors[info.GetRealRareLv()]);
			AdvancedLevel.text = info.GetEquipRareString();

			SetPoint();
		}else{
			NameLabel.text = "无装备";
			EquipIcon.spriteName = "";
		}
	}

	/// <summary>
	/// Only items with real rare level 2 or more can glow. The first nonzero AttID in the suit
	/// config sets how many pieces tempSuitArray must count: AttID1 needs 3, AttID2 4, AttID3 5,
	/// AttID4 6. For example, AttID1 zero, AttID2 nonzero and 4 pieces lights the glow.
	/// </summary>
	private void SetSuitEffect(){
		if ( info == null || info.GetRealRareLv() < 2 ) {
			SuitEffect.SetActive(false); return;
		}

		if ( info.GetSuitConfig().AttID1 != 0 ) {
			SuitEffect.SetActive(Singleton<PlayerData>.Instance.selfData.tempSuitArray[info.GetSuitID()] >= 3);
		} else if ( info.GetSuitConfig().AttID2 != 0 ) {
			SuitEffect.SetActive(Singleton<PlayerData>.Instance.selfData.tempSuitArray[info.GetSuitID()] >= 4);
		} else if ( info.GetSuitConfig().AttID3 != 0 ) {
			SuitEffect.SetActive(Singleton<PlayerData>.Instance.selfData.tempSuitArray[info.GetSuitID()] >= 5);
		} else if ( info.GetSuitConfig().AttID4 != 0 ) {
			SuitEffect.SetActive(Singleton<PlayerData>.Instance.selfData.tempSuitArray[info.GetSuitID()] >= 6);
		}else{
			SuitEffect.SetActive(false);
		}
	}

	/// <summary>
	/// Needs info to be set. Scans the worn items for this slot's position, skipping chips. A rare
	/// upgrade or a new item ends the scan with red; otherwise any item that allows strengthening
	/// gives green.
	/// </summary>
	public void SetPoint() {
		var ss = Singleton<PlayerData>.Instance.selfData.GetEquipByTypes(info.GetEquipPos(), Singleton<PlayerData>.Instance.selfData.UseFashion());
		int state = 0;
		if( ss != null ) {
			for (int i = 0; i < ss.Length; i++) {
				if( ss[i].GetItemType() == ItemType.EQUIP_CHIP ) continue;
				if( ss[i].CheckAllowUpgradRare() || ss[i].IsNewItem()){
					state = 1;
					break;
				}else if( ss[i].CheckAllowStrength() && ss[i].GetItemType()!=ItemType.EQUIP_CHIP) {
					state = 2;
				}
			}
		}

		// Reset to noImage first, so state 0 clears any earlier dot.
		RedPoint.spriteName = "noImage";
		switch (state) {
		case 1:
			RedPoint.spriteName = "RedPoint"; break;
		case 2:
			RedPoint.spriteName = "GreenPoint"; break;
		}
	}
}
