/*
 * One entry in the selection list. It holds either a mercenary or a skill, depending on the mode
 * ArenaSelectPanel built it in, along with its sprite and an in-use marker. ArenaChallengePanel
 * reads the stored info back through the getters when the entry is tapped.
 */
using UnityEngine;

/// <summary>
/// 佣兵或者技能Icon
/// </summary>
public class ArenaSelectIcon : MonoBehaviour
{
    public UISprite Icon;
    public GameObject UseLabel;
    public UIAtlas WorldMap;
    public UIAtlas ItemIcon;
    MercenarInfo merInfo;   //佣兵信息
    SkillInfo skillInfo;    //技能信息

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="bin">绑定UI</param>
    /// <param name="spriteName">贴图名字</param>
    public void Init(GameObject bin, string spriteName)
    {
        // Taps on this entry reach the bound panel through Btn.
        GetComponent<Btn>().bin = bin;
        Icon.spriteName = spriteName;
    }

    public void SetUse(bool isUse)
    {
        UseLabel.SetActive(isUse);
    }

    #region MercenarInfo

    public void SetMercenarInfo(MercenarInfo info)
    {
        merInfo = info;
    }

    public MercenarInfo GetMercenarInfo()
    {
        return merInfo;
    }
    #endregion
    #region SkillInfo
    public void SetSkillInfo(SkillInfo info)
    {
        skillInfo = info;
    }

    public SkillInfo GetSkillInfo()
    {
        return skillInfo;
    }
    #endregion
}
