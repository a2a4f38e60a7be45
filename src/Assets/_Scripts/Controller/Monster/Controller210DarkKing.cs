/*
 * Drives a boss enemy that registers its claw effect with the scene at init, picks its next attack
 * by weighted chance, overrides that pick by target distance just before attacking, and targets
 * the nearest opponent. SetNextAtk and DoAtk both write NextAtkName and AtkDis, so DoAtk's
 * distance rule wins whenever it applies. Entering the Attack1 animation state starts a coroutine
 * that spawns timed claw effects with sounds, while the two skill states shake the camera instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Controller210DarkKing : ControllerEnemy
{

    public override void Init(MercenarInfo info, ControllerBase.EGroup group, ControllerEnemy.EMerType type)
    {
        Singleton<GameManager>.Instance.Scene.GenerateAtkEffect("210Dark king_Claws", 4);
        base.Init(info, group, type);
    }

    public override void Init(int id, int lvl, ControllerBase.EGroup group)
    {
        Singleton<GameManager>.Instance.Scene.GenerateAtkEffect("210Dark king_Claws", 4);
        base.Init(id, lvl, group);
    }

    public override void StateEnter(AnimatorStateInfo stateInfo)
    {
        base.StateEnter(stateInfo);
        if (stateInfo.IsName(Attack1Anim))
        {
            StartCoroutine(DoRandomClaws());
        }
        else if (stateInfo.IsName(Skill1Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(1f, 0.5f);
        }
        else if (stateInfo.IsName(Skill2Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(1.5f, 0.5f);
        }
    }

    public override void SetNextAtk()
    {
        // Range(0, 100) on ints yields 0 to 99, so ATK1 gets 40%, Skill1 30% (40 to 69) and Skill2
        // 30% (70 to 99); for example odds 55 picks Skill1.
        var odds = UnityEngine.Random.Range(0, 100);
        if (odds < 40)
        {
            var config = AttrInfo.GetASkillConfig(ActiveSkillConfig.ATK1);
            NextAtkName = ActiveSkillConfig.ATK1;
            AtkDis = config.Range;
        }
        else if (odds < 70)
        {
            var config = AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill1);
            NextAtkName = ActiveSkillConfig.Skill1;
            AtkDis = config.Range;
        }
        else
        {
            var config = AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill2);
            NextAtkName = ActiveSkillConfig.Skill2;
            AtkDis = config.Range;
        }
    }

    public override void DoAtk()
    {
        // Under 3 units forces Skill1 and over 20 forces ATK1; between 3 and 20 the random pick
        // from SetNextAtk stands, e.g. distance 25 switches to ATK1 before the base attack runs.
        if(isTargetEnable())
        {
            float distance = Vector2.Distance(TargetCtrl.GetPosition(), GetPosition());
            if(distance < 3f)
            {
                var config = AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill1);
                NextAtkName = ActiveSkillConfig.Skill1;
                AtkDis = config.Range;
            }
            else if(distance > 20f)
            {
                var config = AttrInfo.GetASkillConfig(ActiveSkillConfig.ATK1);
                NextAtkName = ActiveSkillConfig.ATK1;
                AtkDis = config.Range;
            }
        }
        base.DoAtk();
    }

    public override void SetTarget()
    {
        // The strict less-than keeps the first of equally near opponents, and an empty list leaves
        // TargetCtrl unchanged.
        float smallestDis = float.MaxValue;
        foreach (ControllerBase x in (IEnumerable)Singleton<GameManager>.Instance.GetEnemyList(Group))
        {
            var distance = Vector2.Distance(x.GetPosition(), GetPosition());
            if (distance < smallestDis)
            {
                TargetCtrl = x;
                smallestDis = distance;
            }
        }
    }

    IEnumerator DoRandomClaws()
    {
        // The first claw aims at the player's position and the next three use a zero vector, so
        // claws appear at 0.5, 0.7, 0.9 and 1.1 seconds after the state starts.
        yield return new WaitForSeconds(0.5f);
        Singleton<GameManager>.Instance.Scene.ShowRandomSkill(this, "210Dark king_Claws", Singleton<GameManager>.Instance.PlayerCtrl.GetPosition());
        AudioTools.instance.GetAudioManager().PlaySE("210Dark king_Claws");
        yield return new WaitForSeconds(0.2f);
        for(int i = 1; i <= 3; ++i)
        {
            Singleton<GameManager>.Instance.Scene.ShowRandomSkill(this, "210Dark king_Claws", new Vector2());
            AudioTools.instance.GetAudioManager().PlaySE("210Dark king_Claws");
            yield return new WaitForSeconds(0.2f);
        }
        yield break;
    }

    /// <summary>
    /// Left empty, so requests to face a position have no effect on this enemy.
    /// </summary>
    public override void LookAtPos(Vector2 pos)
    {
        //Do nothing
    }

}
