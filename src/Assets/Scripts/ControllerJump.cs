/*
 * An enemy whose Attack1 is a leap. StateEnter computes a velocity toward the target when the clip
 * begins, and UpdateHurtSpeed applies it between start and end. atkSpeed carries the value between
 * the two methods.
 */
using UnityEngine;

public class ControllerJump : ControllerEnemy
{
    public float atkRange = 5f;
    
    public float start = 0.15f;
    public float end = 0.5f;
    
    Vector2 atkSpeed = new Vector2(0f,0f);
    public override void UpdateHurtSpeed(AnimatorStateInfo stateInfo)
    {
        base.UpdateHurtSpeed(stateInfo);
        if (stateInfo.IsName(Attack1Anim))
        {
            if (stateInfo.normalizedTime > start && stateInfo.normalizedTime < end)
            {
                currentSpeed.x = atkSpeed.x;
                currentSpeed.y = atkSpeed.y;
            }
        }
        
    }

    public override void StateEnter(AnimatorStateInfo stateInfo)
    {
        base.StateEnter(stateInfo);
        if (stateInfo.IsName(Attack1Anim))
        {
            if (stateInfo.IsName(Attack1Anim))
            {
                var ds = TargetCtrl.GetPosition() - GetPosition();
                // Within 2 units no leap is made.
                if (ds.magnitude < 2f)
                {
                    atkSpeed = Vector2.zero;
                }
                else
                {
                    // The travel time is the clip length times the window plus 0.1. With a 1 s
                    // clip and the defaults 0.15 and 0.5 that gives 0.45 s, so 9 units apart
                    // yields a speed of 20.
                    var t = stateInfo.length * (end - start + 0.1f);

                    atkSpeed = ds/t;
                }
            }
        }
    }
}
