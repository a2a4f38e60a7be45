/*
 * Restores the owner's MP in a coroutine over about 10.6 s, then hides itself; StateExit does
 * nothing, so the animation ending does not hide it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 女主技能1
/// </summary>
public class EffectCtrlGirlSkill1 : EffectController
{
    public override void Init(ControllerBase ctrl, string skillName, bool follow = false)
    {
        base.Init(ctrl, skillName, follow);
        // 增加MP
        StartCoroutine(AddMP());
    }

    public override void StateExit(AnimatorStateInfo stateInfo)
    {
    }

    IEnumerator AddMP()
    {
        float rate = (Ctrl as ControllerPlayer).GetRoleData().GetSkillByActiveName(ActiveSkillConfig.Skill1).GetActiveSkillParam1();
        // The total is initial MP times the skill's first parameter; 200 MP at rate 0.5 gives 100,
        // paid as 50 after 0.4 s, then 10 five times at 2 s steps, with fractions truncated.
        float hp = Ctrl.AttrInfo.GetMPInit() * rate;
        
        yield return new WaitForSeconds(0.4f);
        Ctrl.AddMp((int)(hp * 0.5f));
        
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(2.0f);
            Ctrl.AddMp((int)(hp * 0.1f));
        }

        yield return new WaitForSeconds(0.2f);
        HideEffect();
    }
}
