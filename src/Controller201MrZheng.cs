/*
 * Drives a boss enemy whose attack choice, patrol and shield skill react to distance, cooldowns
 * and remaining HP. SetNextAtk picks ATK1 or Skill2. When the target is closer than the minimum
 * range, DoAtk overrides that choice by forcing a faster patrol or by falling back to Skill1 or
 * Skill2. The cooldown flags are cleared later through Invoke by method name. UpdateHealthBar
 * triggers the Skill3 shield at 70 and 45 percent HP and calls StartBallistic below 30 percent.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Controller201MrZheng : ControllerEnemy
{
    /// <summary>
    /// Counts the Skill3 casts triggered by HP thresholds, which caps them at two.
    /// </summary>
    private int skill3Count = 0;
    private bool isCDPatrol = false;
    private float CDPatrolTime = 10;
    private bool isCDSkill1 = false;
    private float CDSkill1Time = 10;

    public override void StateEnter(AnimatorStateInfo stateInfo)
    {
        if (stateInfo.IsName(Skill1Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(0.3f, 0.3f);
        }
        
        base.StateEnter(stateInfo);
    }

    public override void SetNextAtk()
    {
        // Range(0, 100) on ints returns 0 to 99, so ATK1 comes up for 75 of the 100 values and
        // Skill2 for the rest.
        int random = UnityEngine.Random.Range(0, 100);

        if (random < 75)
        {
            ActiveSkillConfig config = AttrInfo.GetASkillConfig(ActiveSkillConfig.ATK1);

            NextAtkName = ActiveSkillConfig.ATK1;
            AtkDis = config.Range;
        }
        else
        {
            ActiveSkillConfig config = AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill2);

            NextAtkName = ActiveSkillConfig.Skill2;
            AtkDis = config.Range;
        }
    }

    public override void DoAtk()
    {
        // Inside the minimum range, it patrols instead of attacking when the patrol cooldown is
        // free and no Skill3 shield is tracked; otherwise it uses Skill1 if that is off cooldown,
        // else Skill2.
        if (UnityEngine.Vector2.Distance(TargetCtrl.GetPosition(), GetPosition()) < AttrInfo.GetMinRange())
        {
            if (!isCDPatrol && skill3Ctrl == null)
            {
                ForcePatrol();
                return;
            }
            else
            {
                if (!isCDSkill1)
                {
                    NextAtkName = ActiveSkillConfig.Skill1;
                }
                else
                {
                    NextAtkName = ActiveSkillConfig.Skill2;
                }
            }
        }

        // Skill1 starts its cooldown here, before the base attack runs.
        if (NextAtkName == ActiveSkillConfig.Skill1)
        {
            DoSkill1();
        }

        base.DoAtk();
    }

    public override bool isNeedPatrol()
    {
        if(isForcePatrol)
        {
            return true;
        }

        return !isTargetEnable();
    }

    public override void ChoosePatrolWanderPos()
    {
        if (TargetCtrl == null)
        {
            WanderPos = Utils.randomOnUnitCircle() * UnityEngine.Random.Range(AttrInfo.GetMinRange(), AttrInfo.GetMaxRange()) + Singleton<GameManager>.Instance.PlayerCtrl.GetPosition();
        }
        else
        {
            WanderPos = Utils.randomOnUnitCircle() * UnityEngine.Random.Range(AttrInfo.GetMinRange(), AttrInfo.GetMaxRange()) + TargetCtrl.GetPosition();
        }
        

        CheckWanderPos();
    }

    /// <summary>
    /// Reaching the wander point ends a forced patrol and takes back the 0.5 speed bonus that
    /// ForcePatrol added.
    /// </summary>
    public override bool AtWander()
    {
        if (GetPosition() == WanderPos)
        {
            if (isForcePatrol)
            {
                isForcePatrol = false;
                AddSpeedPre(-0.5f);
            }
            
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void UpdateHealthBar()
    {
        // Thresholds are checked from high to low on each call. Example: dropping straight from 80
        // to 40 percent HP casts Skill3 twice in one call, as skill3Count goes from 0 to 1 to 2.
        if ((float)AttrInfo.GetHPCurr() / AttrInfo.GetHPInit() < 0.7)
        {
            if (skill3Count == 0)
            {
                DoSkill3();
                skill3Count++;
            }
        }
        if ((float)AttrInfo.GetHPCurr() / AttrInfo.GetHPInit() < 0.45)
        {
            if (skill3Count <= 1)
            {
                DoSkill3();
                skill3Count++;
            }
        }
        // Below 30 percent, StartBallistic is called on every health update.
        if ((float)AttrInfo.GetHPCurr() / AttrInfo.GetHPInit() < 0.3)
        {
            StartBallistic();
        }

        base.UpdateHealthBar();
    }

    public override void BeAttacked(HurtInfo info, UnityEngine.Vector2 pt, bool fromLeft)
    {
        base.BeAttacked(info, pt, fromLeft);

        // Six or more hits in a combo reset the count and set isForceBlock.
        if(ComboHurtCount >= 6)
        {
            ComboHurtCount = 0;
            isForceBlock = true;
        }
    }

    public override void DoDie()
    {
        SwitchPower();
        base.DoDie();
    }

    private void CDPatrol()
    {
        isCDPatrol = false;
    }

    private void ForcePatrol()
    {
        isForcePatrol = true;
        AddSpeedPre(0.5f);

        isCDPatrol = true;
        Invoke("CDPatrol",CDPatrolTime);
    }

    private void CDSkill1()
    {
        isCDSkill1 = false;
    }

    /// <summary>
    /// When isBallistic is set, the Skill1 cooldown is halved, from 10 seconds to 5.
    /// </summary>
    private void DoSkill1()
    {
        isCDSkill1 = true;

        if(isBallistic)
        {
            Invoke("CDSkill1", CDSkill1Time / 2);
        }
        else
        {
            Invoke("CDSkill1", CDSkill1Time);
        }
    }

    EffectController skill3Ctrl = null;
    /// <summary>
    /// A shield still tracked in skill3Ctrl is ended first. The new effect is spawned at this
    /// enemy's position under the same parent, and the skill stops there if loading fails or the
    /// effect has no EffectController. Otherwise endure is enabled and EndSkill3 is scheduled 20
    /// seconds later.
    /// </summary>
    private void DoSkill3()
    {
        if (skill3Ctrl != null)
        {
            CancelInvoke("EndSkill3");
            EndSkill3();
        }

        string effectName = "201Mr Zheng_SkillDun";
        UnityEngine.GameObject effect = LoadResource.GetResource<UnityEngine.GameObject>("SpineRes/Prefabs/Effect/" + effectName);
        if (effect == null)
        {
            return;
        }

        effect = UnityEngine.GameObject.Instantiate(effect) as UnityEngine.GameObject;
        effect.transform.parent = gameObject.transform.parent;
        effect.transform.position = transform.position;
        

        skill3Ctrl = effect.GetComponent<EffectController>();
        if(skill3Ctrl == null)
        {
            return;
        }

        skill3Ctrl.Init(this, ActiveSkillConfig.Skill3, true);

        animator.SetTrigger("Skill3");
        Invoke("EndSkill3", 20);

        EnableEndure();
    }

    private void EndSkill3()
    {
        skill3Ctrl.HideEffect();
        skill3Ctrl = null;
        DisableEndure();
    }
}
