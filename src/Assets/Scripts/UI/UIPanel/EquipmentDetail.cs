/*
 * Shows a detail popup for one item. Init fills the name with its rarity styling and the equip
 * position, and it clears the description. The "equip" button equips the item through player data
 * and passes it to the callback, while the close button passes null. Both buttons call back
 * without a null check, so Init must receive a non-null callback before either button is pressed.
 */
using UnityEngine;

public class EquipmentDetail : ButtonInterface
{
    #region UI 界面变量

    public UISprite Icon;
    public Stars MyStars;

    /// <summary>
    /// 位置标签
    /// </summary>
    public UILabel PositionLabel;
    /// <summary>
    /// 名字标签
    /// </summary>
    public UILabel NameLabel;
    /// <summary>
    /// 讯息标签
    /// </summary>
    public UILabel DescLabel;

    public SuitAttribute suit;

    #endregion

    private string desc;
    private BaseProperty equConfig;
    private ItemInfo inf;
    private System.Action<ItemInfo> back;

    #region 逻辑
    public void Init(ItemInfo info,System.Action<ItemInfo> b)
    {
        inf = info;
        back = b;
        
        equConfig = info.GetProperty();

        NameLabel.text = Utils.GetRare(info.GetName(),info.GetRare());
        PositionLabel.text = "装备位置:" + Utils.GetEquPosition(info.GetEquipPos());
        

        desc = "";

        DescLabel.text = desc;
    }

    #endregion

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "equip":
                {
                    Singleton<PlayerData>.Instance.selfData.Equip(inf);
                    back(inf);
                }
                break;
            case "EquipmentDetailCloseBtn":
                {
                    back(null);
                }
                break;
        }
    }
}
