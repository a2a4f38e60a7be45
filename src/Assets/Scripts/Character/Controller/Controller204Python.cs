/*
 * Runs a boss whose AttrInfo is a WBossInfo and whose HP is shown on the scene's boss panel
 * instead of through UpdateHealthBar. A coroutine started in Start pushes the HP to that panel
 * every second. DoAtk falls back through Skill1 and then Skill2 when the chosen attack cannot
 * reach, and death ends the scene with Win.
 */
using System.Collections;
using UnityEngine;

public class Controller204Python : ControllerEnemy{
    public override void StateEnter(AnimatorStateInfo stateInfo)
    {
        if (stateInfo.IsName(Skill1Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(1f,0.5f);
        }
        base.StateEnter(stateInfo);
    }

    public override void InitAttrInfo(int id, int lvl)
    {
        AttrInfo = new WBossInfo(id, lvl);
    }

    protected override void Start()
    {
        base.Start();

        StartCoroutine(UpdateHealth());
    }

    protected override void Update()
    {
        base.Update();
    }

    public override void SetNextAtk()
    {
        //释放普攻
        //释放技能1
        int randomNum = Random.Range(0, 100);
        if (randomNum < 50) {
            ActiveSkillConfig config = AttrInfo.GetASkillConfig(ActiveSkillConfig.ATK1);
            NextAtkName = ActiveSkillConfig.ATK1;
            AtkDis = config.Range;
        } else if (randomNum < 80){
            ActiveSkillConfig config = AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill1);
            NextAtkName = ActiveSkillConfig.Skill1;
            AtkDis = config.Range;
        } else {
            ActiveSkillConfig config = AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill2);
            NextAtkName = ActiveSkillConfig.Skill2;
            AtkDis = config.Range;
        }
    }

    public override void DoAtk()
    {
        // The reach is tried in order: the original pick, then Skill1, then Skill2. If none is in
        // range, nothing fires on this call.
        if (!isTargetInAtkRange())
        {
            ActiveSkillConfig config = AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill1);
            NextAtkName = ActiveSkillConfig.Skill1;
            AtkDis = config.Range;
        }

        if (!isTargetInAtkRange())
        {
            ActiveSkillConfig config = AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill2);
            NextAtkName = ActiveSkillConfig.Skill2;
            AtkDis = config.Range;
        }
        if (isTargetInAtkRange()) {
            base.DoAtk();
        }
    }

    /// <summary>
    /// Left empty so that the UpdateHealth coroutine is the only HP display.
    /// </summary>
    public override void UpdateHealthBar() {
    }

    IEnumerator UpdateHealth() {
        // The first push comes after 5 s and then one every second until isDie is set. Zero HP
        // calls TriggerAnimator(false) on each pass while the loop still runs.
        yield return new WaitForSeconds(5f);
        while (!isDie)
        {
            Singleton<GameManager>.Instance.Scene.gameScenePanel.UpdateBossHP(AttrInfo.GetHPCurr());
            if (AttrInfo.GetHPCurr() <= 0)
            {
                TriggerAnimator(false);
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public override void SetTarget()
    {
        // Picks the nearest entry in the group's enemy list. The strict < keeps the first entry on
        // a tie, and an empty list leaves TargetCtrl unchanged.
        float shortDis = float.MaxValue;
        foreach (ControllerBase item in Singleton<GameManager>.Instance.GetEnemyList(Group))
        {
            float dis = Vector2.Distance(item.GetPosition(), GetPosition());
            if ( dis < shortDis) {
                TargetCtrl = item;
                shortDis = dis;
            }
        }
    }
    public override void DoDie()
    {
        base.DoDie();
        Singleton<GameManager>.Instance.Scene.Win();
    }

    public void DoBallistic() {
        // Runs only once: after isBallistic is set, later calls do nothing.
        if (!isBallistic)
        {
            isBallistic = true;
            AddSpeedPre(0.5f);
            SwitchPower();
        }
    }

    public override void KillHp(int dmg)
    {
        // Damage is ignored while hurtInfo is flagged isPlayerFake.
        if (!hurtInfo.isPlayerFake){
            AttrInfo.KillHp(dmg);
        }
    }

    public override void LookAtPos(Vector2 pos) {
        
    }
}
