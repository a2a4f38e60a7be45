/*
 * Between SkillStart and SkillEnd, turns the owner white and asks the scene for a random
 * PlayerMan_Skill9_2 effect every 0.05 s.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 大招特效
/// </summary>
public class EffectCtrlManSkill9 : EffectController {


    public override void SkillStart()
    {
        base.SkillStart();
        StartCoroutine(DoRandomBomb());

        (Ctrl as ControllerPlayer).ToWhite();
    }

    public override void SkillEnd()
    {
        base.SkillEnd();
        (Ctrl as ControllerPlayer).WhiteToNormal();
    }

    IEnumerator DoRandomBomb()
    {
        while (true)
        {
            // The flag is checked before each call, so no call is made once SkillEnd has run.
            if (isSkillEnd)
            {
                break;
            }
            Singleton<GameManager>.Instance.Scene.ShowRandomSkill(Ctrl, "PlayerMan_Skill9_2");
            // 开始每0.05秒进行一次处理
            yield return new WaitForSeconds(0.05f);
        }
    }
}
