/*
 * Fills a shop entry from an ItemInfo (name, chip marker, rarity background, gold and note), while
 * SetBtnBin points its button at a handler object.
 */
using UnityEngine;

public class RewardShopItem : MonoBehaviour {
	public UILabel NameLabel;
	public UISprite Icon;
	public Stars MyStars;
	public UILabel GoldLabel;
	public UILabel DescLabel;
	public Btn ItemBtn;
	public UISprite Light;
	public GameObject ChipIcon;
	public UISprite RareSprite;

	public void Init(ItemInfo inf){
		NameLabel.text = inf.GetColorName();
		ChipIcon.SetActive(inf.GetTableIndex() == ItemTabelIndex.CHIPS);
		Light.gameObject.SetActive(false);
		// The light shows only above rare level 1, using rare level minus one, so level 3 gives
		// EquipBGLight2.
		if( inf.GetRealRareLv() > 1 ) {
			Light.gameObject.SetActive(true);
			Light.spriteName = "EquipBGLight" + ( inf.GetRealRareLv() - 1 ) ;
		}
		RareSprite.spriteName = inf.GetEquipRareBG();
		GoldLabel.text = inf.GetJinjiGold().ToString();
		DescLabel.text = inf.GetNote();
	}

	public void SetBtnBin(GameObject bin){
		ItemBtn.bin = bin;
	}
}
