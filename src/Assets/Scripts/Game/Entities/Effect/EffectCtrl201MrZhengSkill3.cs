/*
 * Effect that ignores animation state exits and, when hidden, only deactivates its object.
 */
using UnityEngine;

/// <summary>
/// 郑老板技能3
/// </summary>
public class EffectCtrl201MrZhengSkill3 : EffectController
{
    public override void StateExit(AnimatorStateInfo stateInfo)
    {
    }

    public override void HideEffect()
    {
        gameObject.SetActive(false);
    }
}
