/*
 * One skill slot in the challenge panel. Init stores the skill and its 1-based slot number, shows
 * the close button only when the slot is filled, and picks the icon from the skill's icon ID or
 * "noimage".
 */
using UnityEngine;

/// <summary>
/// 技能装备的图标按钮
/// </summary>
public class ArenaSkillIconBtn : MonoBehaviour
{
    public UILabel NumLabel;    //序号
    public UISprite Icon;       //ICON
    public Btn CloseBtn;        //关闭按钮

    SkillInfo info;
    int index;

    public void Init(GameObject obj, SkillInfo info, int index)
    {
        CloseBtn.bin = obj;
        this.info = info;
        this.index = index;
        CloseBtn.gameObject.SetActive(info!=null);
        if (info != null)
        {
            Icon.spriteName = "SkillIcon" + info.GetIconID();
        }
        else
            Icon.spriteName = "noimage";
        NumLabel.text = index.ToString();
    }

    public int GetIndex()
    {
        return index;
    }

    public SkillInfo GetSkillInfo()
    {
        return info;
    }


}
