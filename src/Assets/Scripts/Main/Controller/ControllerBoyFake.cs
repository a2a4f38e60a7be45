/*
 * Runs an AI-controlled copy of ControllerBoy whose attacks are chosen at random and whose health
 * and mana bar updates do nothing. SetNextAtk picks the next attack and its reach (AtkDis) ahead
 * of time, DoAtk carries it out, and Reset revives the copy at a fixed position and restarts its
 * BehaviorTree.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using BehaviorDesigner.Runtime;

public class ControllerBoyFake : ControllerBoy
{
    public void Reset()
    {
        AttrInfo.ResetCurrentPro();
        isRecoveryed = false;
        if(animator != null)
        {
            animator.Play(IdelAnim);
        }
        if(sAnimator != null)
        {
            // Restores full skeleton alpha.
            sAnimator.skeleton.a = 1f;
        }
        isDie = false;
        SetPosition(new Vector3(-20,-3,0));
        gameObject.SetActive(true);
        GetComponent<BehaviorTree>().DORestart(true);
        SetAuto(true);
    }
    public override void Init(RoleData roleData, EGroup group)
    {
        this.RoleInfo = roleData;
        base.Init(0, 0, group);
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
        // Half the time a random battle skill is tried; atkIdx is one-based, and 0 means a basic
        // attack. For example, idx 2 gives atkIdx 3, and DoSkill then reads skill 2 again. A null
        // skill or a roll of 50 or more falls back to ATK1's range.
        int idxRoll = Random.Range(0, 100);
        if (idxRoll < 50)
        {
            int idx = Random.Range(0, this.RoleInfo.BattleUsedSkillList.Count);
            SkillInfo info = this.RoleInfo.GetBattleSkillByIdx(idx);
            if (info != null)
            {
                AtkDis = info.GetRoleAskillConfig().Range;
                atkIdx = idx + 1;
                return;
            }
        }
        ActiveSkillConfig atkConfig = AttrInfo.GetASkillConfig(ActiveSkillConfig.ATK1);
        AtkDis = atkConfig.Range;
        atkIdx = 0;
    }
    /// <summary>
    /// Performs the attack chosen by the previous SetNextAtk, then picks the next one at once, so
    /// AtkDis always describes the next attack.
    /// </summary>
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
        SetNextAtk();
        AtkCount++;
        isAtking = true;
    }
    override protected void DoSkill(int idx)
    {
        SkillInfo aInfo = this.RoleInfo.GetBattleSkillByIdx(idx - 1);
        // The trigger name comes from the skill config's SkillNumb.
        animator.SetTrigger(aInfo.GetRoleAskillConfig().SkillNumb);
    }
}
