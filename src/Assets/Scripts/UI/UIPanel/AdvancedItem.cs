using UnityEngine;

/// <summary>
/// 进阶界面中的装备合成显示
/// </summary>
public class AdvancedItem : MonoBehaviour
{
    // 装备图标
    public UISprite Icon;

    // 品质底框
    public UISprite RareSprite;

    // 装备名字
    public UILabel NameLabel;

    // 进阶等级
    public UILabel AdvancedLevel;

    public void Init(ItemInfo info)
    {
        Icon.spriteName = info.GetItemIconName();
        RareSprite.spriteName = info.GetEquipRareBG();
        NameLabel.text = info.GetColorName();
        AdvancedLevel.text = info.GetEquipRareString();
    }
}
