/*
 * Shows a newly unlocked skill's icon, name and description, and marks it through SetWaitOpen. The
 * confirm button runs the optional callback and then destroys the panel.
 */
using UnityEngine;

public class GetSkillPanel : ButtonInterface
{
    public UISprite Icon;
    public UILabel NameLabel;
    public UILabel DescLabel;

    System.Action back;
    public void Init(SkillInfo info, System.Action back = null)
    {
        info.SetWaitOpen();
        this.back = back;
        Icon.spriteName = "SkillIcon" + info.GetIconID();
        NameLabel.text = info.GetName();
        DescLabel.text = info.GetFormatDes();
    }
    public override void procTouchUp(GameObject n)
    {
        if (n.name == "GetSkillSureBtn")
        {
            if (back != null)
                back();
            Destroy(gameObject);
        }
    }
}
