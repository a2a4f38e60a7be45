/*
 * A reward description cell: Init fills the icon, rarity background, coloured name and note from
 * an ItemInfo. Tapping the object named FristDesc opens the detail tip for that same item.
 */
using UnityEngine;
public class FirstLuckDrawDesc : ButtonInterface
{
  public UISprite IconBG;

  public UISprite Icon;

  public UILabel NameLabel;

  public UILabel DescLabel;

  private ItemInfo info;

  public void Init(ItemInfo info)
  {
    this.info = info;
    Icon.spriteName = info.GetItemIconName();
    NameLabel.SetText(info.GetColorName());
    IconBG.spriteName = info.GetEquipRareBG();
    DescLabel.SetText(info.GetNote());
  }

  public override void procTouchUp(GameObject n)
  {
    switch (n.name)
    {
      case "FristDesc":
        TipTools.ShowEquipItemShow(info);
        break;

    }
  }

}
