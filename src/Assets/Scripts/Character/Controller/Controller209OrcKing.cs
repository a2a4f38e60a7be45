/*
 * Runs a boss whose answer to a close target is Skill2. Inside min range it uses Skill2 if that is
 * ready and otherwise retreats through a forced patrol. Skill2 has a 10 s cooldown that is halved
 * once HP falls below 30% and isBallistic turns on. A forced patrol adds 0.5 speed until AtWander
 * reaches the wander point.
 */
using UnityEngine;

public class Controller209OrcKing : ControllerEnemy{

    #region 主动技能CD
    private bool isCDPatrol = false;
    private float CDPatrolTime = 10f;//强行靠近cd

    private bool isCDSkill2 = false;
    private float CDSkill2Time = 10f;//技能2时间
    #endregion

    public override void StateEnter(AnimatorStateInfo stateInfo)
    {
        // Skill1 and Skill2 shake the camera in the same way.
        if (stateInfo.IsName(Skill1Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(1f,0.5f);
        }else if (stateInfo.IsName(Skill2Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(1f,0.5f);
        }
        base.StateEnter(stateInfo);
    }

    public override void SetNextAtk()
    {
        //释放普攻
        //释放技能1
        int randomNum = Random.Range(0, 100);
        if (randomNum < 60) {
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
        // When crowded it tries Skill2 first. It retreats and skips the attack only while Skill2
        // is cooling down.
        if (Vector2.Distance(TargetCtrl.GetPosition(), GetPosition()) < AttrInfo.GetMinRange()) {
            if (!isCDSkill2) {
                NextAtkName = ActiveSkillConfig.Skill2;
            } else {
                ForcePatrol();
                return;
            }

        }

        // Every Skill2 that fires restarts its cooldown timer.
        if (NextAtkName == ActiveSkillConfig.Skill2)
        {
            DoSkill2();
        }

        base.DoAtk();
    }

    public override bool isNeedPatrol()
    {
        return isForcePatrol || !isTargetEnable();
    }

    private void CDPatrol() {
        isCDPatrol = false;
    }

    private void ForcePatrol() {
        isForcePatrol = true;
        AddSpeedPre(0.5f);

        isCDPatrol = true;
        // Invoke finds CDPatrol by name, so renaming that method breaks this timer.
        Invoke("CDPatrol", CDPatrolTime);
    }

    public override void ChoosePatrolWanderPos()
    {
        if (TargetCtrl == null)
        {
            WanderPos = Utils.randomOnUnitCircle() *
                        Random.Range(AttrInfo.GetMinRange(), AttrInfo.GetMaxRange()) +
                        Singleton<GameManager>.Instance.PlayerCtrl.GetPosition();
        }
        else
        {
            // The wander point is a random offset between min and max range around the target, or
            // around the player when there is no target.
            WanderPos = Utils.randomOnUnitCircle() *
                        Random.Range(AttrInfo.GetMinRange(), AttrInfo.GetMaxRange()) +
                        TargetCtrl.GetPosition();
        }

        CheckWanderPos();
    }

    public override bool AtWander()
    {
        // Arriving ends a forced patrol and removes the 0.5 speed it added.
        if (GetPosition() == WanderPos)
        {
            if (isForcePatrol)
            {
                isForcePatrol = false;
                AddSpeedPre(-0.5f);
            }
            return true;
        }
        return false;
    }

    private void CDSkill2() {
        isCDSkill2 = false;
    }

    private void DoSkill2() {
        isCDSkill2 = true;
        if (isBallistic)
        {
            // The wait is 10 s normally and 5 s once isBallistic is on.
            Invoke("CDSkill2", CDSkill2Time/2f);
        }
        else
        {
            Invoke("CDSkill2", CDSkill2Time);
        }
    }

    public override void UpdateHealthBar() {
        // Below 30% HP, for example 299/1000, this switches to low-HP mode; the check repeats on
        // every health-bar update.
        if ((float)AttrInfo.GetHPCurr() / (float)AttrInfo.GetHPInit() < 0.3f) {
            StartBallistic();
        }
        base.UpdateHealthBar();
    }

    public override void BeAttacked(HurtInfo info, Vector2 pt, bool fromLeft)
    {
        base.BeAttacked(info, pt, fromLeft);
        // The sixth combo hit resets the count and forces a block.
        if (ComboHurtCount >= 6)
        {
            ComboHurtCount = 0;
            isForceBlock = true;
        }
    }

    public override void DoDie() {
        SwitchPower();
        base.DoDie(); 
    }
}
