/*
 * Battle HUD icon for one equipped skill. It greys out when MP is short and runs a cooldown mask.
 * ShowCD sets the timer to the configured CD, and Update counts it down while setting the mask
 * fill to the remaining fraction; for example, with a CD of 4, one second later the fill is 0.75.
 * GetIsCD is true while cooling down or while the skill is unaffordable.
 */
using UnityEngine;

/// <summary>
/// 技能ICON
/// </summary>
public class ArenaSkillIcon : MonoBehaviour
{
    public UILabel NumLabel;    //序号
    public UISprite Icon;       //ICON
    public UISprite IconMask;   //CD

    float cdTime;   //记录cd时间
    SkillInfo skillInfo; //记录技能类
    bool isEnabel;

    public void Init(SkillInfo info, int index)
    {
        skillInfo = info;
        NumLabel.text = index.ToString();
        Icon.spriteName = "SkillIcon" + info.GetIconID();
        IconMask.fillAmount = 0;
    }

    public void SetMP(int mp)
    {
        // isEnabel is true when the skill's MP cost exceeds the current MP. For example, a cost of
        // 30 with 20 MP gives true, and the flag is passed on as the grey state.
        isEnabel = skillInfo.GetRoleAskillConfig().GetMp(skillInfo.GetLv(false)) > mp;
		GreyUIController.GetInstance().ChangeUISpriteToGray(Icon, isEnabel, GreyUIController.AtlasName.GameScene);
    }

    public void ShowCD()
    {
        cdTime = skillInfo.GetRoleAskillConfig().CD;
    }

    public bool GetIsCD()
    {
        return cdTime > 0 || isEnabel;
    }

    void Update()
    {
        if (cdTime > 0f)
        {
            cdTime -= Time.deltaTime;
            IconMask.fillAmount = cdTime / skillInfo.GetRoleAskillConfig().CD;
        }
    }
}
