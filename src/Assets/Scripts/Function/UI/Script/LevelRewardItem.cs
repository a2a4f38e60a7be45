/*
 * Renders one reward item with its name, count, rarity art and star state. A touch opens a detail
 * view chosen by the item's type.
 */
using UnityEngine;

public class LevelRewardItem : ButtonInterface
{
    public UISprite Icon;
    public GameObject Num;
    public UILabel NumLabel;
    public UILabel NameLabel;
    public Stars MyStars;
    public GameObject StarsObj;
    public Btn ItemBtn;
    public GameObject ChipIcon;
    public UISprite Light;
    public UISprite RareSprite;
    public GameObject ItemToChip;

    ItemInfo info;

    public void Init(ItemInfo info)
    {
        this.info = info;
        // Shows the to-chip marker once, then clears the flag on the item so the next display of
        // the same info does not show it again.
        ItemToChip.SetActive(info.GetItemToClip());
        info.SetItemToClip(false);
        Num.SetActive(false);
        if (info.GetId() == (int)GameConfig.DAIMOND_ITEMID||info.GetId() == (int)GameConfig.GOLD_ITEMID)
        {
            // For diamonds and gold the amount goes in front of the name (for example 500 and the
            // name), and a zero amount leaves only the name.
            NameLabel.text = (info.GetNum()==0?"":info.GetNum().ToString())+info.GetName();
        }
        else
        {
            if (info.GetNum() > 1)
            {
                Num.SetActive(true);
                NumLabel.text = info.GetNum().ToString();
            }
			NameLabel.color = Color.white;
            NameLabel.text = info.GetColorName();
        }
        Icon.spriteName = info.GetItemIconName();
		ChipIcon.SetActive (info.GetTableIndex() == ItemTabelIndex.CHIPS);
        MyStars.gameObject.SetActive(false);
        ItemBtn.bin = gameObject;
        MyStars.Init(info.GetRare());
		Light.gameObject.SetActive (false);
		// The glow is shown only above rarity level 1, and its sprite index is one lower: level 3
		// uses EquipBGLight2.
		if (info.GetRealRareLv () > 1) {
			Light.gameObject.SetActive (true);
			Light.spriteName="EquipBGLight"+(info.GetRealRareLv()-1);
		}
		RareSprite.spriteName = info.GetEquipRareBG ();
    }

    public void HideStars()
    {
        MyStars.gameObject.SetActive(false);
    }

    public override void procTouchUp(GameObject n)
    {
        if (info.GetItemType() == ItemType.EQUIP)
        {
            TipTools.ShowEquipItemShow(info);
        }
        else if(info.GetItemType()==ItemType.EQUIP_CHIP)
        {
            // A chip is shown as the equipment it composes into, built from GetCompId.
            ItemInfo t = new ItemInfo(info.GetCompId());
            TipTools.ShowEquipItemShow(t);
        }
        else if (info.GetItemType() == ItemType.MERCENARY||info.GetItemType()==ItemType.MERCENARY_CHIP)
        {
            TipTools.ShowMercenaryItemShow(new MercenarInfo(info.GetParam()));
        }
        else
        {
            TipTools.ShowTip(info.GetNote(), 2);
        }
    }


}
