/*
 * Runs one enemy type's attack choice, skill cooldowns and movement on top of ControllerEnemy.
 * SetNextAtk makes a weighted random pick. FixedUpdate can replace that pick with Skill2 when the
 * target is beyond max range, and DoAtk can replace it again at close range before it starts the
 * chosen skill's cooldown. Each cooldown is a bool that is set when the skill fires and cleared by
 * an Invoke-scheduled method, and the wait is halved once isBallistic is on. SkillStart and
 * SkillEnd bracket a loop that spawns blizzard effects.
 */
using System.Collections;
using UnityEngine;

public class Controller203Nieyao : ControllerEnemy{

    /// <summary>
    /// Stop flag for the DoRandomBomb loop; true means no loop is spawning.
    /// </summary>
    private bool isSkillEnd = true;

    #region 主动技能CD
    private bool isCDPatrol = false;
    private float CDPatrolTime = 10f;//强行靠近cd

    private bool isCDSkill1 = false;
    private float CDSkill1Time = 10f;//技能1时间

    private bool isCDSkill2 = false;
    private float CDSkill2Time = 15f;//技能2时间
    #endregion

    public override void Init(MercenarInfo info, EGroup group, EMerType type){
        // Uses the same effect name that DoRandomBomb later passes to ShowRandomSkill, and runs
        // before base.Init in both overloads.
        Singleton<GameManager>.Instance.Scene.GenerateAtkEffect("203Nieyao_Blizzard", 20);
        base.Init(info, group, type);
    }

    public override void Init(int id, int lvl, EGroup group)
    {
        Singleton<GameManager>.Instance.Scene.GenerateAtkEffect("203Nieyao_Blizzard", 20);
        base.Init(id, lvl, group);
    }

    public override void StateEnter(AnimatorStateInfo stateInfo)
    {
        if (stateInfo.IsName(Skill1Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(0.5f,0.3f);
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
        } else if (randomNum < 85){
            ActiveSkillConfig config = AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill1);
            NextAtkName = ActiveSkillConfig.Skill1;
            AtkDis = config.Range;
        } else {
            if (!isCDSkill2) {
                ActiveSkillConfig config = AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill2);
                NextAtkName = ActiveSkillConfig.Skill2;
                AtkDis = config.Range;
            }else {
                ActiveSkillConfig config = AttrInfo.GetASkillConfig(ActiveSkillConfig.ATK1);
                NextAtkName = ActiveSkillConfig.ATK1;
                AtkDis = config.Range;
            }
            
        }
    }

    public override void DoAtk()
    {
        // When closer than min range, it retreats through a forced patrol and skips this attack if
        // the patrol cooldown allows. Otherwise it swaps to Skill1 if that is ready, else to ATK1.
        if (Vector2.Distance(TargetCtrl.GetPosition(), GetPosition()) < AttrInfo.GetMinRange()) {
            if (!isCDPatrol) {
                ForcePatrol();
                return;
            }else if(!isCDSkill1){
                NextAtkName = ActiveSkillConfig.Skill1;
            }else {
                NextAtkName = ActiveSkillConfig.ATK1;
            }
        }

        // Cooldowns start here rather than in SetNextAtk, so only attacks that actually fire lock
        // their skill.
        if (NextAtkName == ActiveSkillConfig.Skill1)
        {
            DoSkill1();
        }else if (NextAtkName == ActiveSkillConfig.Skill2)
        {
            DoSkill2();
        }

        base.DoAtk();
    }

    protected override void FixedUpdate(){
        // This runs every physics step, so Skill2 keeps replacing the pending pick while the
        // target stays beyond max range and the skill is ready.
        if (isTargetEnable() && Vector2.Distance(TargetCtrl.GetPosition(), GetPosition()) > AttrInfo.GetMaxRange()) {
            if (!isCDSkill2) {
                ActiveSkillConfig config = AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill2);
                NextAtkName = ActiveSkillConfig.Skill2;
                AtkDis = config.Range;
            }
        }
        base.FixedUpdate();
    }

    private void SkillStart() {
        isSkillEnd = false;
        // Each call starts its own coroutine, which stops within 0.05 s of SkillEnd setting
        // isSkillEnd.
        StartCoroutine(DoRandomBomb());
    }

    private void SkillEnd() {
        isSkillEnd = true;
    }


    IEnumerator DoRandomBomb() {
        while (!isSkillEnd)
        {
            // Spawns one effect every 0.05 s, about 20 per second, tagged as Skill2.
            Singleton<GameManager>.Instance.Scene.ShowRandomSkill(this, "203Nieyao_Blizzard", default(Vector2), ActiveSkillConfig.Skill2);
            yield return new WaitForSeconds(0.05f);
        }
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
            // The wander point is an offset scaled to a random distance between min and max range,
            // placed around the target, or around the player when there is no target, and then
            // passed through CheckWanderPos.
            WanderPos = Utils.randomOnUnitCircle() *
                        Random.Range(AttrInfo.GetMinRange(), AttrInfo.GetMaxRange()) +
                        Singleton<GameManager>.Instance.PlayerCtrl.GetPosition();
        }
        else
        {
            WanderPos = Utils.randomOnUnitCircle() *
                        Random.Range(AttrInfo.GetMinRange(), AttrInfo.GetMaxRange()) +
                        TargetCtrl.GetPosition();
        }

        CheckWanderPos();
    }

    public override bool AtWander()
    {
        // Vector2 == is Unity's approximate comparison. Arriving ends a forced patrol and removes
        // the same 0.5 speed that ForcePatrol added.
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

    private void CDSkill1() {
        isCDSkill1 = false;
    }

    private void DoSkill1() {
        isCDSkill1 = true;
        // Low-HP mode halves the wait: 10 s becomes 5 s here, and Skill2's 15 s becomes 7.5 s.
        if (isBallistic)
        {
            Invoke("CDSkill1", CDSkill1Time/2f);
        }
        else
        {
            Invoke("CDSkill1", CDSkill1Time);
        }
    }

    private void CDSkill2() {
        isCDSkill2 = false;
    }

    private void DoSkill2() {
        isCDSkill2 = true;
        if (isBallistic)
        {
            Invoke("CDSkill2", CDSkill2Time/2f);
        }
        else
        {
            Invoke("CDSkill2", CDSkill2Time);
        }
    }

    public override void UpdateHealthBar() {
        // The casts keep the ratio fractional; for example, 290/1000 = 0.29 triggers
        // StartBallistic, and the check repeats on every health-bar update.
        if ((float)AttrInfo.GetHPCurr() / (float)AttrInfo.GetHPInit() < 0.3f) {
            StartBallistic();
        }
        base.UpdateHealthBar();
    }

    public override void BeAttacked(HurtInfo info, Vector2 pt, bool fromLeft)
    {
        base.BeAttacked(info, pt, fromLeft);
        // This is read after base.BeAttacked, so the current hit is already counted; the sixth
        // combo hit resets the count and forces a block.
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
