/*
 * Enemy controller that, during Attack1, forces its horizontal speed to VelocityCut toward the
 * direction it faces between 30 and 45 percent of the animation. It calls SwitchPower both on
 * entering and on leaving that state.
 */
using UnityEngine;

public class Controller12Tianlong : ControllerEnemy
{
    float VelocityCut = 70;

    public override void UpdateHurtSpeed(AnimatorStateInfo stateInfo)
    {
        base.UpdateHurtSpeed(stateInfo);
        if (stateInfo.IsName(Attack1Anim))
        {
            if (stateInfo.normalizedTime > 0.3f && stateInfo.normalizedTime < 0.45f)
            {
                // Facing right gives 70 and facing left gives -70.
                currentSpeed.x = VelocityCut * (FaceToRight ? 1 : -1);
            }
        }
    }


    public override void StateEnter(AnimatorStateInfo stateInfo)
    {
        base.StateEnter(stateInfo);

        if (stateInfo.IsName(Attack1Anim))
        {
            SwitchPower();
        }
    }

    public override void StateExit(AnimatorStateInfo stateInfo)
    {
        base.StateExit(stateInfo);

        if (stateInfo.IsName(Attack1Anim))
        {
            SwitchPower();
        }
    }
}
