/*
 * Runs a boss that can bring in two shadow copies of itself. Init(id, lvl, group) pre-builds two
 * inactive copies, and ShowCopy1 and ShowCopy2 fade them in six units ahead of and behind the
 * boss. The copies are re-initialised through base.Init, so they never build copies of their own.
 * isCopy decides what each instance does: copies never choose Skill3, never start Skill2, deal
 * 1.5x damage and skip the base health-bar update. The first drop below 75% HP starts Skill2,
 * which sends the boss toward the screen centre until ShowCopy3 ends it.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Controller205ZombieKing : ControllerEnemy{

    /// <summary>
    /// Filled only by CopyInit; index 0 serves ShowCopy1 and index 1 serves ShowCopy2.
    /// </summary>
    private List<Controller205ZombieKing> CopyList;

    /// <summary>
    /// Set to true by ShowAtPosition when it wakes an inactive instance.
    /// </summary>
    private bool isCopy = false;

    #region 主动技能CD
    private bool isCDPatrol = false;
    private float CDPatrolTime = 10f;//强行靠近cd

    private bool isCDSkill3 = false;
    private float CDSkill3Time = 10f;//技能3时间
    #endregion

    /// <summary>
    /// Counts Skill2 starts so that the 75% HP trigger fires only once.
    /// </summary>
    private int skill2Count = 0;
    /// <summary>
    /// While this is true, ChoosePatrolWanderPos aims at the screen centre.
    /// </summary>
    private bool isDoSkill2 = false;
    private void CopyInit()
    {
        CopyList = new List<Controller205ZombieKing>();
        GameObject copy1 = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/205Zombie king");
        // Built from the same prefab as the boss, placed under the same parent, and kept inactive
        // until shown.
        copy1 = Instantiate(copy1);
        copy1.transform.parent = gameObject.transform.parent;
        CopyList.Add(copy1.GetComponent<Controller205ZombieKing>());
        copy1.SetActive(false);
        GameObject copy2 = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/205Zombie king");
        copy2 = Instantiate(copy2);
        copy2.transform.parent = gameObject.transform.parent;
        CopyList.Add(copy2.GetComponent<Controller205ZombieKing>());
        copy2.SetActive(false);
    }

    private void ShowAtPosition(Vector2 pos)
    {
        if (!gameObject.activeSelf)
        {
            // Calls ControllerEnemy's Init directly, skipping this class's override, so no further
            // copies are built. The stats come from the current Boss's id and level.
            isCopy = true;
            base.Init(Singleton<GameManager>.Instance.Boss.AttrInfo.GetId(), Singleton<GameManager>.Instance.Boss.AttrInfo.GetLv(false), ControllerBase.EGroup.Enemy);
            gameObject.SetActive(true);
        }
        PlayerHealth health = GetComponentInChildren<PlayerHealth>();
        if (health != null)
        {
            health.gameObject.SetActive(false);
        }
        SetPosition(pos);
        // The instance stays invincible with its behaviour tree off for about 1.7 s: a 0.2 s alpha
        // ramp, then a 1.5 s fill fade that starts after a 0.2 s delay.
        EnableInvincible();
        GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().DisableBehavior();
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        int fill = Shader.PropertyToID("_FillPhase");
        int color = Shader.PropertyToID("_FillColor");
        // A fill phase of 1 with black paints the skeleton solid black, and the second tween
        // drains the phase to 0.
        block.SetFloat(fill, 1F);
        block.SetColor(color, Color.black);
        meshRenderer.SetPropertyBlock(block);
        sAnimator.skeleton.a = 0.0f;
        DG.Tweening.DOTween.To(() => sAnimator.skeleton.a, x => sAnimator.skeleton.a = x, 1, 0.2f);
        DG.Tweening.DOTween.To(() => block.GetFloat("_FillPhase"), x => block.SetFloat("_FillPhase", x), 0, 1.5f).SetDelay(0.2f).OnUpdate(() =>
        {
            // MaterialPropertyBlock changes take effect only when pushed to the renderer, so every
            // tween step pushes the block again.
            meshRenderer.SetPropertyBlock(block);
        }).OnComplete(() =>
        {
            DisableInvincible();
            GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().EnableBehavior();
            // Control returns only when the fade finishes.
            BuffBoss.SetActive(true);
        });
    }

    public void ShowCopy1()
    {
        Vector2 pos = Singleton<GameManager>.Instance.Boss.GetPosition();
        // For example, a boss at (10, 2) facing right puts copy 1 at (16, 2) here and copy 2 at
        // (4, 2).
        if (Singleton<GameManager>.Instance.Boss.FaceToRight)
        {
            pos = pos + new Vector2(6f, 0);
        }
        else
        {
            pos = pos + new Vector2(-6f, 0);
        }
        CopyList[0].ShowAtPosition(pos);
        // Adds the copy to EnemyList alongside the other enemies.
        Singleton<GameManager>.Instance.EnemyList.Add(CopyList[0].GetComponent<Controller205ZombieKing>());
    }

    public void ShowCopy2()
    {
        Vector2 pos = Singleton<GameManager>.Instance.Boss.GetPosition();
        if (Singleton<GameManager>.Instance.Boss.FaceToRight)
        {
            pos = pos + new Vector2(-6f, 0);
        }
        else
        {
            pos = pos + new Vector2(6f, 0);
        }
        CopyList[1].ShowAtPosition(pos);
        Singleton<GameManager>.Instance.EnemyList.Add(CopyList[1].GetComponent<Controller205ZombieKing>());
    }

    public void ShowCopy3() {
        // Plays the fade-in again at the current position and ends Skill2, which restores normal
        // wander targets.
        ShowAtPosition(GetPosition());
        isDoSkill2 = false;
    }


    public override void Init(MercenarInfo info, EGroup group, EMerType type){
        // This overload builds no copies; only Init(id, lvl, group) calls CopyInit.
        SummonBossSkill = ControllerBase.KeySkill3;
        isCopy = false;
        base.Init(info, group, type);
    }

    public override void Init(int id, int lvl, EGroup group)
    {
        SummonBossSkill = ControllerBase.KeySkill3;
        isCopy = false;
        CopyInit();
        PlayerHealth health = GetComponentInChildren<PlayerHealth>();
        if (health != null) {
            health.gameObject.SetActive(false);
        }
        base.Init(id, lvl, group);
    }

    public override void StateEnter(AnimatorStateInfo stateInfo)
    {
        if (stateInfo.IsName(Skill1Anim))
        {
            Singleton<GameManager>.Instance.CameraShake(0.3f,0.3f);
        }else if (stateInfo.IsName(Skill3Anim))
        {
Singleton<GameManager>.Instance.CameraShakeDuration(1f,0.3f);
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
            if (!isCopy && !isCDSkill3) {
                ActiveSkillConfig config = AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill3);
                NextAtkName = ActiveSkillConfig.Skill3;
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
        // When too close, it takes a forced patrol and skips this attack if the cooldown allows.
        // Otherwise a pending Skill3 becomes Skill1.
        if (Vector2.Distance(TargetCtrl.GetPosition(), GetPosition()) < AttrInfo.GetMinRange()) {
            if (!isCDPatrol) {
                ForcePatrol();
                return;
            }else if(NextAtkName == ActiveSkillConfig.Skill3){
                NextAtkName = ActiveSkillConfig.Skill1;
            } 
        }

        if (NextAtkName == ActiveSkillConfig.Skill3)
        {
            DoSkill3();
        }

        base.DoAtk();
    }

    protected override void FixedUpdate(){
        // Only the original, and only while Skill3 is ready, replaces the pending attack when the
        // target is beyond max range.
        if (!isCopy && isTargetEnable() && Vector2.Distance(TargetCtrl.GetPosition(), GetPosition()) > AttrInfo.GetMaxRange()) {
            if (!isCDSkill3) {
                ActiveSkillConfig config = AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill3);
                NextAtkName = ActiveSkillConfig.Skill3;
                AtkDis = config.Range;
            }
        }
        base.FixedUpdate();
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
        Invoke("CDPatrol", CDPatrolTime);
    }

    public override void ChoosePatrolWanderPos()
    {
        if (isDoSkill2) {
            // This is the depth from the camera to the object, so viewport centre (0.5, 0.5) lands
            // on the object's own z-plane. For example, an object at z 0 with the camera at z -10
            // gives 10.
            float distance = transform.position.z - Camera.main.transform.position.z;
            Vector3 pos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, distance));
            WanderPos = new Vector2(pos.x, pos.y);
        }else if (TargetCtrl == null)
        {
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

    private void CDSkill3() {
        isCDSkill3 = false;
    }

    private void DoSkill3() {
        isCDSkill3 = true;
        if (isBallistic)
        {
            // The 10 s wait becomes 5 s in low-HP mode.
            Invoke("CDSkill3", CDSkill3Time/2f);
        }
        else
        {
            Invoke("CDSkill3", CDSkill3Time);
        }

    }

    public override int GetDamage(HurtInfo info)
    {
        if (isCopy)
        {
            // Copies deal 1.5x damage, truncated; for example, a base of 101 gives 151.
            return (int)(base.GetDamage(info) * 1.5f);
        }
        return base.GetDamage(info);
    }

    public override void UpdateHealthBar()
    {
        // Only the original checks the 75% mark. For example, 740/1000 starts Skill2, and
        // skill2Count blocks any repeat.
        if (!isCopy && (float)AttrInfo.GetHPCurr()/(float)AttrInfo.GetHPInit() < 0.75) {
            if (skill2Count == 0) {
                DoSkill2();
                skill2Count++;
            }
        }
        // This also applies to copies, each judged on its own HP.
        if ((float)AttrInfo.GetHPCurr() / (float)AttrInfo.GetHPInit() < 0.3) {
            StartBallistic();
        }
        // Copies skip the base health-bar update.
        if (!isCopy)
        {
            base.UpdateHealthBar();
        }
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

    private void DoSkill2() {
        // isDoSkill2 stays set until ShowCopy3, and ForcePatrol adds speed and starts the patrol
        // cooldown.
        isDoSkill2 = true;
        ForcePatrol();
        NextAtkName = ActiveSkillConfig.Skill2;
    }
}
