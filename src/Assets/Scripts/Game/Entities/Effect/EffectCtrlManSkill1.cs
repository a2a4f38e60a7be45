/*
 * Heals the owner in a coroutine over about 10.6 s, then hides itself; StateExit does nothing, so
 * the animation ending does not hide it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 汉子
/// </summary>
public class EffectCtrlManSkill1 : EffectController
{
    public override void Init(ControllerBase ctrl, string skillName, bool follow = false)
    {
        base.Init(ctrl, skillName, follow);
        // 增加Hp
        StartCoroutine(AddHP());
    }

    public override void StateExit(AnimatorStateInfo stateInfo)
    {
    }

    IEnumerator AddHP()
    {
        float rate = (Ctrl as ControllerPlayer).GetRoleData().GetSkillByActiveName(ActiveSkillConfig.Skill1).GetActiveSkillParam1();
        // 1000 initial HP at rate 0.3 gives 300, paid as 150 after 0.4 s, then 30 five times at 2
        // s steps.
        float hp = Ctrl.AttrInfo.GetHPInit() * rate;

        yield return new WaitForSeconds(0.4f);
        Ctrl.AddHP((int)(hp * 0.5f));

        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(2.0f);
            Ctrl.AddHP((int)(hp * 0.1f));
        }

        yield return new WaitForSeconds(0.2f);
        HideEffect();
    }
}
