/*
 * Adds attack lunges, a parry-style block and a defence shield to a ControllerPlayer character.
 * UpdateHurtSpeed overrides movement speed inside fixed windows of each attack or skill animation.
 * BeAttacked sends each hit to one of three places: the DoBlock coroutine when Skill5Anim is
 * playing and the character faces the attacker, ShowConverBlock while the isConver flag is set, or
 * the base damage handler. StateEnter and StateExit show EffectDun for the length of Skill5Anim.
 * Entering Skill8Anim calls ShowEffectDun, which adds a defence multiplier and removes it later
 * through Invoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ControllerBoy : ControllerPlayer
{
    public GameObject EffectDun;
    public GameObject EffectConver;
    public List<GameObject> ConverBlockF;
    public List<GameObject> ConverBlockB;
    /// <summary>
    /// Only DoBlock sets this, for its protected phase; while it is true, BeAttacked shows block
    /// arrows instead of applying the hit.
    /// </summary>
    bool isConver = false;
    /// <summary>
    /// Holds the multiplier added by ShowEffectDun so HideEffectDun can subtract the value stored
    /// at that moment.
    /// </summary>
    float addDef = 0f;
    /// <summary>
    /// After the base update, sets currentSpeed.x during one window of the current clip's
    /// normalizedTime; for example, Attack3 moves at 1.3 × AssaultVelocity in the facing direction
    /// between 30% and 50% of the clip.
    /// </summary>
    public override void UpdateHurtSpeed(AnimatorStateInfo stateInfo)
    {
        base.UpdateHurtSpeed(stateInfo);

        if (stateInfo.IsName(Attack1Anim))
        {
            if (stateInfo.normalizedTime > 0.3f && stateInfo.normalizedTime < 0.5f)
            {
                currentSpeed.x = AssaultVelocity * (FaceToRight ? 1 : -1);
            }
        }
        else if (stateInfo.IsName(Attack2Anim))
        {
            if (stateInfo.normalizedTime > 0.3f && stateInfo.normalizedTime < 0.5f)
            {
                currentSpeed.x = AssaultVelocity * (FaceToRight ? 1 : -1);
            }
        }
        else if (stateInfo.IsName(Attack3Anim))
        {
            if (stateInfo.normalizedTime > 0.3f && stateInfo.normalizedTime < 0.5f)
            {
                currentSpeed.x = AssaultVelocity * 1.3f * (FaceToRight ? 1 : -1);
            }
        }
        else if (stateInfo.IsName(Attack4Anim))
        {
            if (stateInfo.normalizedTime > 0.3f && stateInfo.normalizedTime < 0.5f)
            {
                currentSpeed.x = AssaultVelocity * 1.3f * (FaceToRight ? 1 : -1);
            }
        }
        else if(stateInfo.IsName(Attack5Anim))
        {
            if (stateInfo.normalizedTime > 0.3f && stateInfo.normalizedTime < 0.6f)
            {
                currentSpeed.x = AssaultVelocity * 2.0f * (FaceToRight ? 1 : - 1);
            }
        }
        else if (stateInfo.IsName(Skill2Anim))
        {
            if (stateInfo.normalizedTime > 0.2f && stateInfo.normalizedTime < 0.9f)
            {
                if (isTargetEnable())
                {
                    // Moves on both axes toward the target at a fixed 9 units; with no enabled
                    // target the base speed is left unchanged.
                    currentSpeed = (TargetCtrl.GetPosition() - GetPosition()).normalized * 9f;
                }
            }
        }
        else if(stateInfo.IsName(Skill6Anim))
        {
            if (stateInfo.normalizedTime > 0.39f && stateInfo.normalizedTime < 0.67f)
            {
                currentSpeed.x = 35 * (FaceToRight ? 1 : - 1);
            }
        }
        else if (stateInfo.IsName(BlockAnim))
        {
            if (stateInfo.normalizedTime < 0.25f)
            {
                // Pushes the character backwards, against its facing, at 20 during the first
                // quarter of the block clip.
                currentSpeed.x = 20 * (FaceToRight ? -1 : 1);
            }
        }
    }

    /// <summary>
    /// Waits one frame, then turns on invincibility and flashes white for 0.1 s; 0.15 s later it
    /// shows EffectConver for Skill5's param1 seconds before invincibility and isConver end.
    /// </summary>
    IEnumerator DoBlock()
    {
        float time;
        yield return null;
        EnableInvincible();
        this.isConver = true;
        ToWhite();
        animator.SetTrigger("Block");
        EffectDun.SetActive(false);
        ShowBlockEffect();
        yield return new WaitForSeconds(0.1f);
        WhiteToNormal();
        yield return new WaitForSeconds(0.15f);
        EffectConver.SetActive(true);
        time = RoleInfo.GetSkillByActiveName(ActiveSkillConfig.Skill5).GetActiveSkillParam1();
        yield return new WaitForSeconds(time);
        DisableInvincible();
       
        EffectConver.SetActive(false);
        this.isConver = false;
    }
    void ShowConverBlock(bool fromLeft)
    {
        // A hit from the left while facing right, or from the right while facing left, comes from
        // behind, so the back arrows are used.
        if(fromLeft && FaceToRight || !fromLeft && !FaceToRight)
        {
            foreach(var arrow in ConverBlockB)
            {
                // Only the first inactive arrow is shown for each hit; when every arrow is already
                // active, nothing is shown and no sound plays.
                if(!arrow.activeSelf)
                {
                    arrow.SetActive(true);
                    AudioTools.instance.GetAudioManager().PlaySE("block", 0f);
                    break;
                }
            }
        }
        else
        {
            foreach (var arrow in ConverBlockF)
            {
                if (!arrow.activeSelf)
                {
                    arrow.SetActive(true);
                    AudioTools.instance.GetAudioManager().PlaySE("block", 0f);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// time is how long the shield and its defence bonus last; StateEnter passes 12 seconds.
    /// </summary>
    public void ShowEffectDun(float time)
    {
        addDef = this.RoleInfo.GetSkillByActiveName(ActiveSkillConfig.Skill8).GetActiveSkillParam1();
        this.EffectDun.SetActive(true);
        this.AttrInfo.AddDefMult(addDef);
        // Invoke finds the method by its name string, so renaming HideEffectDun would stop the
        // bonus from being removed.
        Invoke("HideEffectDun", time);
    }
    public void HideEffectDun()
    {
        this.AttrInfo.AddDefMult(-addDef);
        this.EffectDun.SetActive(false);
    }
    public override void BeAttacked(ControllerBase.HurtInfo info, Vector2 pt, bool fromLeft)
    {
        // Hits are ignored while the game is paused or the character is dead.
        if (Singleton<GameManager>.Instance.isPause)
            return;
        if (isDie)
        {
            return;
        }
        if(animator.GetCurrentAnimatorStateInfo(0).IsName(Skill5Anim))
        {
            // A hit from the front during Skill5Anim starts a block and deals no damage; hits from
            // behind fall through to the normal checks.
            if((fromLeft && !FaceToRight) || (!fromLeft && FaceToRight))
            {
                StartCoroutine(DoBlock());
                return;
            }
        }
        if(isConver)
        {
            ShowConverBlock(fromLeft);
        }
        else
        {

            base.BeAttacked(info, pt, fromLeft);
        }
    }
    /// <summary>
    /// When flipping is allowed, this starts a combo by setting KeyAttack to 1; otherwise it raises
    /// curComboCount by one step for the attack now playing, up to 5, and does nothing during
    /// Attack5.
    /// </summary>
    protected override void Attack()
    {
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        if (isFlipEnabled())
        {
            animator.SetInteger(ControllerBase.KeyAttack, 1);
            curComboCount = 1;
        }

        else if (info.IsName(Attack1Anim))
        {
            curComboCount = 2;
        }
        else if (info.IsName(Attack2Anim))
        {
            curComboCount = 3;
        }
        else if (info.IsName(Attack3Anim))
        {
            curComboCount = 4;
        }
        else if (info.IsName(Attack4Anim))
        {
            curComboCount = 5;
        }
    }
    public override void StateEnter(AnimatorStateInfo stateInfo)
    {
        if (stateInfo.IsName(Skill1Anim))
        {
        }
        else if (stateInfo.IsName(Skill2Anim))
        {
            Singleton<GameManager>.Instance.CameraShakeDuration(3f, 0.3f);
        }
        else if (stateInfo.IsName(Skill3Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(0.4f, 0.3f);
        }
        else if (stateInfo.IsName(Skill4Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(1.0f, 0.3f);
        }
        else if(stateInfo.IsName(Skill5Anim))
        {
            this.EffectDun.SetActive(true);
        }
        else if (stateInfo.IsName(Skill6Anim))
        {
        }
        else if (stateInfo.IsName(Skill7Anim))
        {
        }
        else if (stateInfo.IsName(Skill8Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(0.2f, 0.3f);
            ShowEffectDun(12f);
        }
        else if (stateInfo.IsName(Skill9Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(2f, 0.3f);
        }
        else if (stateInfo.IsName(Skill10Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(0.2f, 0.3f);
        }


        // The effects for this character run before the base enter logic.
        base.StateEnter(stateInfo);
    }
    public override void StateExit(AnimatorStateInfo stateInfo)
    {
        if (stateInfo.IsName(Skill5Anim))
        {
            // DoBlock also hides EffectDun, so leaving Skill5Anim after a block does no harm.
            this.EffectDun.SetActive(false);
        }
        base.StateExit(stateInfo);
    }
}
