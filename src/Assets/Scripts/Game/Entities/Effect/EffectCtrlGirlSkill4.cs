/*
 * Moves onto the owner's valid target, or else the nearest enemy, when the DoAtk state is entered,
 * and hides only when DoAtk exits.
 */
using UnityEngine;

/// <summary>
/// 女主技能4
/// </summary>
public class EffectCtrlGirlSkill4 : EffectController
{
    public override void StateEnter(AnimatorStateInfo stateInfo)
    {
        if(stateInfo.IsName("BaseLayer.DoAtk"))
        {
            if (Ctrl.isTargetEnable())
            {
                GetComponent<Rigidbody2D>().position = Ctrl.TargetCtrl.GetPosition();
            }
            else if(Ctrl.GetNearstEnemy() != null)
            {
                GetComponent<Rigidbody2D>().position = Ctrl.GetNearstEnemy().GetPosition();
            }
        }

        base.StateEnter(stateInfo);
    }

    public override void StateExit(AnimatorStateInfo stateInfo)
    {
        if (stateInfo.IsName("BaseLayer.DoAtk"))
        {
            HideEffect();
        }
    }
}
