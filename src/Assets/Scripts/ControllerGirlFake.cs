/*
 * An automatically driven copy of the girl controller whose health and mana bar updates do
 * nothing. Reset restores it to full state at a fixed spot and restarts its behaviour tree.
 * SetNextAtk picks the next move and its range at random. DoAtk plays the chosen move and then
 * picks the following one, so atkIdx and AtkDis always describe the upcoming attack: 0 means a
 * basic attack, and n means battle skill n-1.
 */
using BehaviorDesigner.Runtime;
using DG.Tweening;
using UnityEngine;

public class ControllerGirlFake : ControllerGirl
{
    public void Reset()
    {
        AttrInfo.ResetCurrentPro();
        isRecoveryed = false;
        if (animator != null)
        {
            animator.Play(IdelAnim);
        }

        if (sAnimator != null)
        {
            // Restores full skeleton alpha in case the character was left faded.
            sAnimator.skeleton.a = 1;
        }

        isDie = false;
        SetPosition(new Vector3(-20, -3f, 0));
        gameObject.SetActive(true);
        GetComponent<BehaviorTree>().DORestart();
        SetAuto(true);
    }
    public override void Init(RoleData roleData, EGroup group)
    {
        RoleInfo = roleData;
        base.Init(0,0,group);
        
        SetAuto(true);
    }

    public override void UpdateHealthBar()
    {
        
    }
    
    public override void UpdateManaBar()
    {
        
    }
    
    
    public override void SetNextAtk()
    {
        var ran = Random.Range(0, 100);
        // A roll of 0–49 out of 0–99 tries a skill, a 50% chance. For example, idx 2 gives atkIdx
        // 3, which DoSkill maps back to index 2.
        if (ran < 50)
        {
            var idx = Random.Range(0, RoleInfo.BattleUsedSkillList.Count);
            var skillInfo = RoleInfo.GetBattleSkillByIdx(idx);
            if (skillInfo != null)
            {
                AtkDis = skillInfo.GetRoleAskillConfig().Range;
                atkIdx = idx + 1;
                return;
            }
        }

        // A null skill or a failed roll falls back to the basic attack's range.
        var cfg = AttrInfo.GetASkillConfig(ActiveSkillConfig.ATK1);
        AtkDis = cfg.Range;
        atkIdx = 0;
    }

    public override void DoAtk()
    {
        animator.SetBool(KeyRun, false);
        if (atkIdx == 0)
        {
            Attack();
        }
        else
        {
            DoSkill(atkIdx);
        }
        // The next attack is chosen right after this one starts, so AtkDis is ready for the
        // following range check.
        SetNextAtk();
        AtkCount++;
        isAtking = true;
        
    }
    
    protected override void DoSkill(int idx)
    {
        // Subtracts 1 to undo the +1 offset from SetNextAtk; the animator trigger is the skill's
        // SkillNumb.
        SkillInfo skillInfo = RoleInfo.GetBattleSkillByIdx(idx - 1);
        animator.SetTrigger(skillInfo.GetRoleAskillConfig().SkillNumb);
    }
}
