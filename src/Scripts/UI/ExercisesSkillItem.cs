/*
 * A skill row that shows a skill's name and icon, and either its unlock level or that it is
 * already open. It keeps the SkillInfo so callers can read it back.
 */
using UnityEngine;

public class ExercisesSkillItem : ButtonInterface
{
  public UILabel NameLabel;
  public UISprite SkillIcon;
  public UILabel LevelLabel;

  private SkillInfo info;

  public void Init(SkillInfo info)
  {
    this.info = info;

    NameLabel.text = info.GetName();
    SkillIcon.spriteName = "SkillIcon" + info.GetIconID();

    // State 0 is treated as locked: the row shows the unlock level in the not-achieved colour and
    // greys the icon; any other state shows it as open.
    bool state = info.GetState() == 0;

    if (state)
    {
      LevelLabel.SetText("秘籍{0}级开启", info.UnlockLv());
      LevelLabel.color = Utils.ParseColorType(Utils.UIColorType.ColorAchievementNo);
    }
    else
    {
      LevelLabel.SetText("已开启");
      LevelLabel.color = Utils.ParseColorType(Utils.UIColorType.ColorEffectRare1);
    }

    GreyUIController.GetInstance().ChangeUISpriteToGray(SkillIcon, state, GreyUIController.AtlasName.WorldMap);

  }

  public SkillInfo GetSkillInfo()
  {
    return info;
  }

}
