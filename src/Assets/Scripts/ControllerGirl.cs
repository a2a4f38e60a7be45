/*
 * Layers this character's animation-driven behaviour on top of the player controller.
 * UpdateHurtSpeed forces horizontal speed during set windows of some clips. Attack turns attack
 * input into a combo count based on the clip now playing. StateEnter adds camera shakes, masks or
 * the blizzard coroutine as skill states begin, then hands the state to the base class. The
 * private handlers record the active attack config in CurrAtkState before asking the scene to
 * spawn a named effect for this controller.
 */
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;

public class ControllerGirl : ControllerPlayer
{
    public override void UpdateHurtSpeed(AnimatorStateInfo stateInfo)
    {
        // Base runs first, so the assignments below replace any x speed it set during these
        // windows.
        base.UpdateHurtSpeed(stateInfo);
        if (stateInfo.IsName(Attack1Anim))
        {
            // While the clip is between 40% and 50% through, x speed becomes AssaultVelocity:
            // negative when FaceToRight is true and positive otherwise. Attack2 below uses the
            // same window and sign.
            if (stateInfo.normalizedTime > 0.4f && stateInfo.normalizedTime < 0.5f)
            {
                currentSpeed.x = AssaultVelocity * (FaceToRight?-1:1);
            }
            
        }
        else if (stateInfo.IsName(Attack2Anim))
        {
            if (stateInfo.normalizedTime > 0.4f && stateInfo.normalizedTime < 0.5f)
            {
                currentSpeed.x = AssaultVelocity * (FaceToRight?-1:1);
            }
            
        }
        else if (stateInfo.IsName(Skill5Anim))
        {
            // Skill5 holds a fixed speed of 25 from 20% to 90% of the clip, positive when
            // FaceToRight is true, the reverse sign of the two attack dashes above.
            if (stateInfo.normalizedTime > 0.2f && stateInfo.normalizedTime < 0.9f)
            {
                currentSpeed.x = 25f * (FaceToRight?1:-1);
            }
            
        }
    }

    public override void BeAttacked(HurtInfo info, Vector2 pt, bool fromLeft)
    {
        // While paused or dead, hits are dropped here and never reach the base handler.
        if (Singleton<GameManager>.Instance.isPause)
            return;
        if (isDie)
            return;
        base.BeAttacked(info, pt, fromLeft);
    }

    protected override void Attack()
    {
        var stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName(Skill1Anim))
        {
            // Late in Skill1 the count is set to 3. Skill1 matches none of the attack clips below,
            // so it stays 3 unless isFlipEnabled resets it to 1.
            if (stateInfo.normalizedTime > 0.6f)
            {
                curComboCount = 3;
            }
        }
        // When isFlipEnabled is true, a new combo starts at 1 and KeyAttack is set on the
        // animator. Otherwise the count becomes one past the attack clip now playing, e.g. input
        // during Attack2 gives 3; with no matching clip it is left unchanged.
        if (isFlipEnabled())
        {
            animator.SetInteger(KeyAttack,1);
            curComboCount = 1;
        }
        else if (stateInfo.IsName(Attack1Anim))
        {
            curComboCount = 2;
        }
        else if (stateInfo.IsName(Attack2Anim))
        {
            curComboCount = 3;
        }
        else if (stateInfo.IsName(Attack3Anim))
        {
            curComboCount = 4;
        }
    }
    
    public override void StateEnter(UnityEngine.AnimatorStateInfo stateInfo)
    {
        // The empty Skill1 branch only ends the chain; every state still reaches base.StateEnter
        // at the end.
        if (stateInfo.IsName(Skill1Anim))
        {
        }
        else if (stateInfo.IsName(Skill2Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(1f);
        }
        else if (stateInfo.IsName(Skill3Anim))
        {
            StartCoroutine(DoRandomBlizzard());
        }
        else if (stateInfo.IsName(Skill4Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(1f);
        }
        else if (stateInfo.IsName(Skill6Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(0.5f);
        }
        else if (stateInfo.IsName(Skill7Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(0.5f);
            Singleton<GameManager>.Instance.Scene.ShowMask();
        }
        else if (stateInfo.IsName(Skill8Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(1f);
        }
        else if(stateInfo.IsName(Skill9Anim))
        {
            Singleton<GameManager>.Instance.CameraShakeDuration(2.5f,0.5f);
        }
        else if(stateInfo.IsName(Skill10Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(0.2f);
        }
        base.StateEnter(stateInfo);
    }

    public override void StateExit(UnityEngine.AnimatorStateInfo stateInfo)
    {
        base.StateExit(stateInfo);
    }

    #region Event

    /// <summary>
    /// Attack2 has two handlers; both record ATK2 and differ only in the last effect argument.
    /// </summary>
    private void Attack1Shot1()
    {
        CurrAtkState = ActiveSkillConfig.ATK1;
        Singleton<GameManager>.Instance.Scene.ShowAtkEffect(this,"PlayerGirl_AtkSmall",3f);
    }
    private void Attack2Shot1()
    {
        CurrAtkState = ActiveSkillConfig.ATK2;
        Singleton<GameManager>.Instance.Scene.ShowAtkEffect(this,"PlayerGirl_AtkSmall",3f);
    }
    
    private void Attack2Shot2()
    {
        CurrAtkState = ActiveSkillConfig.ATK2;
        Singleton<GameManager>.Instance.Scene.ShowAtkEffect(this,"PlayerGirl_AtkSmall",3.1f);
    }

    private void Attack3Shot1()
    {
        CurrAtkState = ActiveSkillConfig.ATK3;
        Singleton<GameManager>.Instance.Scene.ShowAtkEffect(this,"PlayerGirl_Tornado");
    }
    
    private void Attack4Shot1()
    {
        CurrAtkState = ActiveSkillConfig.ATK4;
        Singleton<GameManager>.Instance.Scene.ShowAtkEffect(this,"PlayerGirl_Attack",1.33f);
    }

    private void Skill7Shot1()
    {
        CurrAtkState = ActiveSkillConfig.Skill7;
        Singleton<GameManager>.Instance.Scene.ShowAtkEffect(this,"PlayerGirl_TornadoBig");
    }
    /// <summary>
    /// Shows the mask, then spawns 60 blizzard effects tagged Skill3 with 0.05 s waits between
    /// them, about 3 s in total, then hides the mask.
    /// </summary>
    private IEnumerator DoRandomBlizzard()
    {
        Singleton<GameManager>.Instance.Scene.ShowMask();
        for (int i = 0; i < 60; i++)
        {
            Singleton<GameManager>.Instance.Scene.ShowRandomSkill(this,"PlayerGirl_Blizzard",Vector2.zero,ActiveSkillConfig.Skill3);
            yield return new WaitForSeconds(0.05f);
        }
        Singleton<GameManager>.Instance.Scene.HideMask();
        yield break;
    }
    #endregion
}
