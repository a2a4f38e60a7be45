/*
 * Moves the owner next to its current target when SkillEnd runs, and moves the effect there too.
 */
using UnityEngine;

/// <summary>
/// 僵尸王
/// </summary>
public class EffectCtrl205ZombiekingSkill3 : EffectController
{
    void SkillStart()
    {
    }

    void SkillEnd()
    {
        // 瞬移到敌人身后
        if (Ctrl.TargetCtrl != null)
        {
            Vector2 targetPos;

            // The owner lands 6 units from the target on the side it already stood: owner at x 0
            // and target at x 10 give x 4.
            if(Ctrl.GetPosition().x < Ctrl.TargetCtrl.GetPosition().x)
            {
                targetPos = Ctrl.TargetCtrl.GetPosition() + new Vector2(-6, 0);
            }
            else
            {
                targetPos = Ctrl.TargetCtrl.GetPosition() + new Vector2(6, 0);
            }

            Ctrl.SetPosition(targetPos);
            GetComponent<Rigidbody2D>().position = targetPos;
        }
    }
}
