/*
 * Drives a scene character that acts either as a mercenary fighting beside the player or as a
 * hostile monster, and most overridden methods branch on MonType to choose between the two. The
 * Init overloads set the type, group and stats. The behaviour tree then calls SetTarget,
 * ChoosePatrolWanderPos and DoAtk, which read GameManager's player, boss and enemy lists and split
 * on AI mode and on whether the game type is PK. Mercenary and boss health go to the scene panel.
 * Death either hides a mercenary's mark or counts a kill, and the boss's death wins the scene.
 * DoBossSkill plays a timed white-flash entrance and summon trigger, then deactivates the object.
 */
using System.Collections;
using BehaviorDesigner.Runtime;
using DG.Tweening;
using UnityEngine;

public class ControllerEnemy : ControllerBase
{
    public enum EType
    {
        Mer,
        Monster,
    }

    /// <summary>
    /// Selects which panel HP slot UpdateHealthBar writes for a mercenary; Boss matches neither
    /// slot, so it updates nothing there.
    /// </summary>
    public enum EMerType
    {
        Mer1,
        Mer2,
        Boss,
    }

    /// <summary>
    /// SetAI maps each mode to a follow distance and a health-bar mark, and SetMerTarget maps each
    /// mode to a targeting strategy.
    /// </summary>
    public enum MerAI
    {
        Bold,
        Protect,
        Guerrilla,
    }
    public GameObject EffectBossShow;
    [HideInInspector] public int Idx;
    /// <summary>
    /// Radius around the player for mercenary wandering; SetAI overwrites it with 6, 4 or 8.
    /// </summary>
    [HideInInspector] public float FollowDis = 4f;
    [HideInInspector] public MerAI AI = MerAI.Bold;
    [HideInInspector] public EMerType MerType = EMerType.Mer1;
    [HideInInspector] public EType MonType = EType.Monster;

    /// <summary>
    /// Animator trigger fired midway through StartBossSkill.
    /// </summary>
    protected string SummonBossSkill = ControllerBase.KeySkill2;

    /// <summary>
    /// meshRenderer and block are assigned only in DoBossSkill and reused by the tween in
    /// StartBossSkill, so the coroutine relies on DoBossSkill having run first.
    /// </summary>
    private MeshRenderer meshRenderer;
    private MaterialPropertyBlock block;
    /// <summary>
    /// Set by SetBoss; routes HP to the boss bar and makes this enemy's death win the scene.
    /// </summary>
    [HideInInspector] public bool isBoss = false;

    public void Init(BaseInfo info, EGroup group, EMerType type)
    {
        // MonType is set before base.Init so that any override reached during base initialisation
        // takes the mercenary branch.
        MonType = EType.Mer;
        base.Init(info, group);
        MerType = type;
        GetComponentInChildren<PlayerHealth>().UpdateHealthBar(0f);
        // The YB buff marker is shown only outside PK mode.
        if (BuffYB != null && Singleton<GameManager>.Instance.GameType != GameManager.EGameType.PK)
        {
            BuffYB.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike the BaseInfo overload, this one also applies the AI mode and starts the behaviour
    /// tree.
    /// </summary>
    public virtual void Init(MercenarInfo info, EGroup group, EMerType type)
    {
        MonType = EType.Mer;
        AttrInfo = info;
        AttrInfo.ResetCurrentPro();
        // InitAttrInfo returns early for mercenaries, so the AttrInfo assigned above is not
        // replaced if base initialisation asks for one; the id and level of 0 are only
        // placeholders for that call.
        base.Init(0, 0, group);
        MerType = type;
        SetAI(AI);
        GetComponent<BehaviorTree>().EnableBehavior();
        GetComponentInChildren<PlayerHealth>().UpdateHealthBar(0f);
        if (BuffYB != null && Singleton<GameManager>.Instance.GameType != GameManager.EGameType.PK)
        {
            BuffYB.SetActive(true);
        }
    }
    
    public void Init(int id, int lvl, EGroup group, EMerType type)
    {
        MonType = EType.Mer;
        base.Init(id, lvl, group);
        MerType = type;
        SetAI(AI);
        GetComponent<BehaviorTree>().EnableBehavior();
        GetComponentInChildren<PlayerHealth>().UpdateHealthBar(0f);
        if (BuffYB != null && Singleton<GameManager>.Instance.GameType != GameManager.EGameType.PK)
        {
            BuffYB.SetActive(true);
        }
    }

    /// <summary>
    /// Revives a mercenary: restores stats, idle pose, alpha and the dead flag, then places it near
    /// the player and restarts its behaviour tree.
    /// </summary>
    public void Reset()
    {
        MonType = EType.Mer;
        AttrInfo.ResetCurrentPro();
        isRecoveryed = false;
        if (animator != null)
        {
            animator.Play(IdelAnim);
        }

        if (sAnimator != null)
        {
            sAnimator.skeleton.a = 1;
        }

        isDie = false;
        // Places the mercenary up to 3 units from the player; with the player at (10, 0), it lands
        // anywhere within radius 3 of that point.
        SetPosition(Singleton<GameManager>.Instance.PlayerCtrl.GetPosition() + Random.insideUnitCircle * 3);
        gameObject.SetActive(true);
        GetComponent<BehaviorTree>().DORestart(true);
        SetAI(AI);
        UpdateHealthBar();
    }

    /// <summary>
    /// Compares the wander point against the player rather than against this mercenary; in Protect
    /// mode (4), a wander point 5 units from the player returns true.
    /// </summary>
    public virtual bool isWanderOutFollowDis()
    {
        return Vector2.Distance(Singleton<GameManager>.Instance.PlayerCtrl.GetPosition(), WanderPos) > FollowDis;
    }

    /// <summary>
    /// Sets the follow radius and the matching mark together, so the two never disagree about the
    /// mode.
    /// </summary>
    public void SetAI(MerAI ai)
    {
        AI = ai;
        switch (AI)
        {
            case MerAI.Bold:
                FollowDis = 6;
                GetComponentInChildren<PlayerHealth>().SetMark(PlayerHealth.MarkType.MerBold);
                break;
            case MerAI.Protect:
                FollowDis = 4;
                GetComponentInChildren<PlayerHealth>().SetMark(PlayerHealth.MarkType.MerProtect);
                break;
            case MerAI.Guerrilla:
                FollowDis = 8;
                GetComponentInChildren<PlayerHealth>().SetMark(PlayerHealth.MarkType.MerGuerrilla);
                break;
        }
    }

    public void SetMerTarget()
    {
        switch (AI)
        {
            case MerAI.Bold:
                SetTargetBold();
                break;
            case MerAI.Protect:
                SetTargetProtect();
                break;
            case MerAI.Guerrilla:
                SetTargetGuerrilla();
                break;
        }
    }

    private void SetTargetBold()
    {
        if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.PK)
        {
            SetTargetBoldPVP();
        }
        else
        {
            SetTargetBoldPVE();
        }
    }

    /// <summary>
    /// A living boss always takes priority. Otherwise the current target is kept while valid, or
    /// replaced by a random enemy; with an empty list, the target stays unchanged.
    /// </summary>
    private void SetTargetBoldPVE()
    {
        if (Singleton<GameManager>.Instance.Boss != null)
        {
            if (!ReferenceEquals(TargetCtrl, Singleton<GameManager>.Instance.Boss))
            {
                TargetCtrl = Singleton<GameManager>.Instance.Boss;
            }
        }
        else if (!isTargetEnable())
        {
            if (Singleton<GameManager>.Instance.EnemyList.Count != 0)
            {
                // The int overload of Random.Range excludes its upper bound, giving indices from 0
                // to Count-1.
                int randomNum = Random.Range(0, Singleton<GameManager>.Instance.EnemyList.Count);
                TargetCtrl = Singleton<GameManager>.Instance.EnemyList[randomNum];
            }
        }
    }

    /// <summary>
    /// Switches to the opposing player whenever the target is not a player. Group1 attacks
    /// EnemyPlayerCtrl and any other group attacks PlayerCtrl. If that choice is invalid, it falls
    /// back to the nearest enemy.
    /// </summary>
    private void SetTargetBoldPVP()
    {
        if (TargetCtrl == null || !(TargetCtrl is ControllerPlayer))
        {
            if (Group == EGroup.Group1)
            {
                TargetCtrl = Singleton<GameManager>.Instance.EnemyPlayerCtrl;
            }
            else
            {
                TargetCtrl = Singleton<GameManager>.Instance.PlayerCtrl;
            }
        }

        if (!isTargetEnable())
        {
            TargetCtrl = GetNearstEnemy();
        }
    }

    private void SetTargetProtect()
    {
        if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.PK)
        {
            SetTargetProtectPVP();
        }
        else
        {
            SetTargetProtectPVE();
        }
    }

    /// <summary>
    /// Keeps a valid target that is attacking the player. The scan for another enemy attacking the
    /// player runs only while the current target is valid. An invalid target is replaced at random.
    /// </summary>
    private void SetTargetProtectPVE()
    {
        if (isTargetEnable() && ReferenceEquals(TargetCtrl.TargetCtrl, Singleton<GameManager>.Instance.PlayerCtrl))
        {
            return;
        }

        if (isTargetEnable())
        {
            foreach (ControllerBase item in Singleton<GameManager>.Instance.EnemyList)
            {
                if (ReferenceEquals(item.TargetCtrl, Singleton<GameManager>.Instance.PlayerCtrl))
                {
                    TargetCtrl = item;
                    return;
                }
            }
        }
        if (!isTargetEnable())
        {
            if (Singleton<GameManager>.Instance.EnemyList.Count != 0)
            {
                int randomNum = Random.Range(0, Singleton<GameManager>.Instance.EnemyList.Count);
                TargetCtrl = Singleton<GameManager>.Instance.EnemyList[randomNum];
            }
        }
    }

    /// <summary>
    /// PK version of Protect: any player counts as the protected side, candidates come from the
    /// group's enemy list, and the fallback is the nearest enemy.
    /// </summary>
    private void SetTargetProtectPVP()
    {
        if (isTargetEnable() && TargetCtrl.TargetCtrl is ControllerPlayer)
        {
            return;
        }

        if (isTargetEnable())
        {
            foreach (ControllerBase item in Singleton<GameManager>.Instance.GetEnemyList(Group))
            {
                if (item.TargetCtrl is ControllerPlayer)
                {
                    TargetCtrl = item;
                    return;
                }
            }
        }

        if (!isTargetEnable())
        {
            TargetCtrl = GetNearstEnemy();
        }
    }

    private void SetTargetGuerrilla()
    {
        if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.PK)
        {
            SetTargetGuerrillaPVP();
        }
        else
        {
            SetTargetGuerrillaPVE();
        }
    }

    /// <summary>
    /// Prefers enemies whose own target is this mercenary, so a Guerrilla fights whatever is
    /// chasing it.
    /// </summary>
    private void SetTargetGuerrillaPVE()
    {
        if (isTargetEnable() && ReferenceEquals(TargetCtrl.TargetCtrl, this))
        {
            return;
        }

        if (isTargetEnable())
        {
            foreach (ControllerBase item in Singleton<GameManager>.Instance.EnemyList)
            {
                if (ReferenceEquals(item.TargetCtrl, this))
                {
                    TargetCtrl = item;
                    return;
                }
            }
        }

        if (!isTargetEnable())
        {
            if (Singleton<GameManager>.Instance.EnemyList.Count != 0)
            {
                int randomNum = Random.Range(0, Singleton<GameManager>.Instance.EnemyList.Count);
                TargetCtrl = Singleton<GameManager>.Instance.EnemyList[randomNum];
            }
        }
    }

    private void SetTargetGuerrillaPVP()
    {
        if (isTargetEnable() && ReferenceEquals(TargetCtrl.TargetCtrl, this))
        {
            return;
        }

        if (isTargetEnable())
        {
            foreach (ControllerBase item in Singleton<GameManager>.Instance.GetEnemyList(Group))
            {
                if (ReferenceEquals(item.TargetCtrl, this))
                {
                    TargetCtrl = item;
                    return;
                }
            }
        }

        if (!isTargetEnable())
        {
            TargetCtrl = GetNearstEnemy();
        }
    }
    
    /// <summary>
    /// Prepares the entrance: links the animator's state behaviour to this object, makes it
    /// invincible, stops the behaviour tree, hides the buff marker and sets up the flash before
    /// starting the timed sequence.
    /// </summary>
    public void DoBossSkill()
    {
        BaseSmb = animator.GetBehaviour<BaseBehaviour>();
        BaseSmb.BaseMb = this;
        EnableInvincible();
        GetComponent<BehaviorTree>().DisableBehavior();
        if (BuffYB != null)
        {
            BuffYB.SetActive(false);
        }
        if (EffectBossShow != null)
        {
            EffectBossShow.SetActive(true);
        }
        meshRenderer = GetComponent<MeshRenderer>();
        block = new MaterialPropertyBlock();
        int m_ParamFillPhase = Shader.PropertyToID("_FillPhase");
        int m_ParamFillColor = Shader.PropertyToID("_FillColor");
        // Fill phase starts at 1 with a white fill colour; StartBossSkill tweens it to 0.
        block.SetFloat(m_ParamFillPhase, 1f);
        block.SetColor(m_ParamFillColor, Color.white);
        meshRenderer.SetPropertyBlock(block);
        
        // The skeleton is fully transparent for the first second of the sequence.
        sAnimator.skeleton.a = 0;
        StartCoroutine(StartBossSkill());
    }

    /// <summary>
    /// Timeline from start: shown at 1 s, fill tween starts at 1.2 s and runs 1.5 s, summon trigger
    /// at 2.0 s, fade-out starts at 5.0 s, and the object ends at about 5.5 s.
    /// </summary>
    private IEnumerator StartBossSkill()
    {
        yield return new WaitForSeconds(1f);
        sAnimator.skeleton.a = 1;
        yield return new WaitForSeconds(0.2f);
        DOTween.To(() => block.GetFloat("_FillPhase"), x => block.SetFloat("_FillPhase", x), 0, 1.5f)
            .OnUpdate(() =>
            {
                // Changing the block alone does not reach the renderer, so it is reapplied on
                // every tween step.
                meshRenderer.SetPropertyBlock(block);
            });
        yield return new WaitForSeconds(0.8f);
        animator.SetTrigger(SummonBossSkill);
        yield return new WaitForSeconds(3f);
        DOTween.To(() => sAnimator.skeleton.a, x => sAnimator.skeleton.a = x, 0, 0.5f);
        yield return new WaitForSeconds(0.5f);
        EndBossSkill();
    }

    private void EndBossSkill()
    {
        if (EffectBossShow != null)
        {
            EffectBossShow.SetActive(false);
        }
        // The object is only deactivated, not destroyed.
        gameObject.SetActive(false);
    }

    #region override

    private void ForcePatrol()
    {
        isForcePatrol = true;
    }

    /// <summary>
    /// Monster initialisation resets the idle pose, alpha, dead flag and wander mode before
    /// resuming. Ids strictly between 100 and 200 turn on BuffJY, so 150 does and 100 or 200 do
    /// not.
    /// </summary>
    public override void Init(BaseInfo info, EGroup group)
    {
        base.Init(info, group);
        if (animator != null)
        {
            animator.Play(IdelAnim);
        }

        if (sAnimator != null)
        {
            sAnimator.skeleton.a = 1;
        }

        isDie = false;
        WanderType = EWanderType.Normal;
        Continue();
        UpdateHealthBar();
        if (info.GetId() > 100 && info.GetId() < 200)
        {
            if (BuffJY != null)
            {
                BuffJY.SetActive(true);
            }
        }
    }

    public override void Init(int id, int lvl, EGroup group)
    {
        base.Init(id, lvl, group);
        if (animator != null)
        {
            animator.Play(IdelAnim);
        }

        if (sAnimator != null)
        {
            sAnimator.skeleton.a = 1;
        }

        isDie = false;
        WanderType = EWanderType.Normal;
        Continue();
        UpdateHealthBar();
        if (id > 100 && id < 200)
        {
            if (BuffJY != null)
            {
                BuffJY.SetActive(true);
            }
        }

        // Also turns body colliders back on and resets any aura components, so state from an
        // earlier use does not carry over.
        EnableBodyBox();
        AuraHP tmpAuraHP = GetComponent<AuraHP>();
        if (tmpAuraHP != null)
        {
            tmpAuraHP.Reset();
        }
        AuraSpeedDown tmpSpeedDown = GetComponent<AuraSpeedDown>();
        if (tmpSpeedDown != null)
        {
            tmpSpeedDown.Reset();
        }
    }

    /// <summary>
    /// Enables every collider in the table of each follower whose current attachment name contains
    /// "Body"; followers with no current attachment are skipped.
    /// </summary>
    private void EnableBodyBox()
    {
        BoundingBoxFollower[] arr = GetComponentsInChildren<BoundingBoxFollower>();
        foreach (var item in arr)
        {
            if (item.CurrentAttachmentName != null && item.CurrentAttachmentName.Contains("Body"))
            {
                foreach (var item2 in item.attachmentNameTable)
                {
                    var boundingBoxCollider = item.colliderTable[item2.Key];
                    boundingBoxCollider.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Registering in GameManager.Boss is what makes Bold mercenaries in PVE lock onto this enemy.
    /// The world-space health bar is hidden because boss HP goes to the panel.
    /// </summary>
    public void SetBoss()
    {
        isBoss = true;
        Singleton<GameManager>.Instance.Boss = this;
        if (BuffBoss != null)
        {
            BuffBoss.SetActive(true);
        }

        PlayerHealth health = GetComponentInChildren<PlayerHealth>();
        if (health != null)
        {
            health.gameObject.SetActive(false);
        }
        Singleton<GameManager>.Instance.Scene.gameScenePanel.ShowBossWaring(AttrInfo);
    }

    /// <summary>
    /// A taunt always overrides the target. Otherwise a new target is chosen only when the current
    /// one is invalid.
    /// </summary>
    public void SetEnemyTarget()
    {
        if (TauntedTarget != null)
        {
            TargetCtrl = TauntedTarget;
        }
        else if (!isTargetEnable())
        {
            // Range(0, 2) yields 0 or 1, so this is a 50% chance to try a random mercenary,
            // falling back to the player if none is alive.
            int randomNum = Random.Range(0, 2);
            if (randomNum == 0)
            {
                ControllerBase tmp = Singleton<GameManager>.Instance.GetRandomMer();
                if (tmp != null && !tmp.isDie)
                {
                    TargetCtrl = tmp;
                }
                else
                {
                    TargetCtrl = Singleton<GameManager>.Instance.PlayerCtrl;
                }
            }
            else
            {
                TargetCtrl = Singleton<GameManager>.Instance.PlayerCtrl;
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void FixedUpdate()
    {
        // Zeroing speed before base.FixedUpdate makes this physics step move by nothing;
        // mercenaries ignore the flag.
        if (MonType != EType.Mer && isFengYining)
        {
            currentSpeed = Vector2.zero;
        }

        base.FixedUpdate();
    }
    
    /// <summary>
    /// Mercenaries keep the AttrInfo given to Init, and monsters build a MonsterInfo from id and
    /// level.
    /// </summary>
    public override void InitAttrInfo(int id, int lvl)
    {
        if (MonType == EType.Mer)
        {
            return;
        }

        AttrInfo = new MonsterInfo(id, lvl);
    }
    
    public override void UpdateHealthBar()
    {
        // The boss bar update is added on top of the normal health-bar path below.
        if (isBoss)
        {
            Singleton<GameManager>.Instance.Scene.gameScenePanel.UpdateBossHP(AttrInfo.GetHPCurr());
        }

        if (MonType == EType.Mer)
        {
            if (MerType == EMerType.Mer1)
            {
                // Scene can be absent, so the panel is touched only when it exists.
                if (Singleton<GameManager>.Instance.Scene != null)
                {
                    Singleton<GameManager>.Instance.Scene.gameScenePanel.UpdateMer1HP(AttrInfo.GetHPCurr(), Group);
                }
            }
            else if (MerType == EMerType.Mer2)
            {
                if (Singleton<GameManager>.Instance.Scene != null)
                {
                    Singleton<GameManager>.Instance.Scene.gameScenePanel.UpdateMer2HP(AttrInfo.GetHPCurr(), Group);
                }
            }
        }
        else
        {
            base.UpdateHealthBar();
        }

        
    }

    /// <summary>
    /// Mercenary deaths only hide the AI mark; monster deaths add to the kill count, and the boss's
    /// death also wins the scene.
    /// </summary>
    public override void DoDie()
    {
        base.DoDie();
        AudioTools.instance.GetAudioManager()
            .PlaySEDie(AttrInfo.GetPortrait());
        if (MonType == EType.Mer)
        {
            GetComponentInChildren<PlayerHealth>().HideMark();
        }
        else
        {
            Singleton<GameManager>.Instance.Scene.AddKillCount();
            if (isBoss)
            {
                Singleton<GameManager>.Instance.Scene.Win();
            }
        }
    }

    /// <summary>
    /// Monsters leave the enemy list and deactivate before the base cleanup, so target pickers stop
    /// choosing them.
    /// </summary>
    public override void DieEnd()
    {
        if (MonType == EType.Mer)
        {
            base.DieEnd();
        }
        else
        {
            Singleton<GameManager>.Instance.RemoveEnemy(this);
            gameObject.SetActive(false);
            base.DieEnd();
        }
    }
    
    public override void SetTarget()
    {
        if (MonType == EType.Mer)
        {
            SetMerTarget();
        }
        else
        {
            SetEnemyTarget();
        }
    }

    /// <summary>
    /// After ForcePatrol, a monster keeps patrolling as long as its target stays valid; the flag is
    /// not cleared here.
    /// </summary>
    public override bool isNeedPatrol()
    {
        if (MonType == EType.Monster)
        {
            if (isForcePatrol && isTargetEnable())
            {
                return true;
            }
        }
        return base.isNeedPatrol();
    }

    /// <summary>
    /// Mercenaries pick a random point within FollowDis of the player. A monster with a valid
    /// target picks one of four 25% options: 2 units up, 2 units down, past the target, or 4 units
    /// along x. A monster without one keeps its previous point. CheckWanderPos then processes the
    /// result.
    /// </summary>
    public virtual void ChoosePatrolWanderPos()
    {
        if (MonType == EType.Mer)
        {
            WanderPos = (Random.insideUnitCircle * FollowDis) + Singleton<GameManager>.Instance.PlayerCtrl.GetPosition();
        }
        else
        {
            if (isTargetEnable())
            {
                int randomNum = Random.Range(0, 100);
                if (randomNum < 25)
                {
                    WanderPos = GetPosition() + new Vector2(0, 2);
                } 
                else if (randomNum < 50)
                {
                    WanderPos = GetPosition() + new Vector2(0, -2);
                }
                else if (randomNum < 75)
                {
                    // Mirrors this enemy through the target: self at (0, 0) and target at (3, 1)
                    // give (6, 2).
                    WanderPos = TargetCtrl.GetPosition() + (TargetCtrl.GetPosition() - GetPosition());
                }
                else
                {
                    if (GetPosition().x > TargetCtrl.GetPosition().x)
                    {
                        WanderPos = GetPosition() + new Vector2(4, 0);
                    }
                    else
                    {
                        WanderPos = GetPosition() + new Vector2(4, 0);
                    }
                }
            }
        }
        CheckWanderPos();
    }

    /// <summary>
    /// Monsters running the external behaviour named "NewMonster" with a valid target patrol
    /// instead of attacking 40% of the time (rolls 0 to 39 out of 0 to 99).
    /// </summary>
    public override void DoAtk()
    {
        if (GetComponent<BehaviorTree>().ExternalBehavior.name == "NewMonster"
            && MonType == EType.Monster
            && isTargetEnable())
        {
            if (Random.Range(0, 100) < 40)
            {
                ForcePatrol();
            }
            else 
            {
                base.DoAtk();
            }
        }
        else
        {
            base.DoAtk();
        }
    }
    #endregion
}
