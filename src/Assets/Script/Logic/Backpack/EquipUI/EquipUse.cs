/*
 * Shows an item's name and note and runs the stored callback on every touch; the EquipUseBtn case
 * and the default case both call it, so each button in the panel acts the same.
 */
using UnityEngine;

public class EquipUse : ButtonInterface
{
    public UISprite Icon;
    public UILabel NameLabel;
    public UILabel DescLabel;
	System.Action callBack;
	ItemInfo inf;
    public void Init(ItemInfo info,System.Action call )
    {
		inf = info;
        NameLabel.text = info.GetName();
        DescLabel.text = info.GetNote();
		callBack = call;
    }
    
    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "EquipUseBtn":
            	callBack();
                break;
            default:
                callBack();
                break;
        
        }
    }

}
