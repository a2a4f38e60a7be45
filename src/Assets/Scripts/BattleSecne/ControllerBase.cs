/*
 * Runs one battle character: each frame it turns the current animator state into a velocity,
 * applies it to the Rigidbody2D and keeps the body inside the map's vertical bounds. An attacker
 * packs its stats into a HurtInfo with GetHurtInfo, and the receiver's BeAttacked filters pause,
 * death, invincibility and dodge, then blocks or applies GetDamage. TriggerAnimator then sends an
 * "OnHurt" event to the BehaviorTree to pick a back, down, fly, vertigo, block or die reaction.
 * StateEnter and StateExit react to animator state changes by setting CurrAtkState and turning the
 * stored hurtInfo into knockback speed. Wander helpers pick WanderPos around TargetCtrl, clamped
 * to the map and camera. AttrInfo must be set through Init before most members are used.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using CodeStage.AntiCheat.ObscuredTypes;

public class ControllerBase : MonoBehaviour, IStateChange
{
    public GameObject HurtBox;
    /// <summary>
    /// Optional effect objects. DieEnd hides the buff ones only when they are assigned, but
    /// EffectBlock, BuffAddHP and EffectVertigo are used directly by their show and hide helpers,
    /// so those must be assigned.
    /// </summary>
    public GameObject BuffBoss;
    public GameObject BuffYB;
    public GameObject BuffHP;
    public GameObject BuffJY;
    public GameObject BuffAddHP;
    public GameObject EffectVertigo;
    public GameObject EffectBlock;
    /// <summary>
    /// DoFengYin plays this effect and EndFengYin hides it; ShowFengYin turns it 180 degrees on Y
    /// when the character faces right.
    /// </summary>
    public AnimBase EffectFengYin;
    public GameObject AuraSpDown;
    public GameObject BuffSpeedDown;

    [HideInInspector]
    public EffectController effectCtrl;

    // 状态机property
    protected static readonly string KeySkill1 = "Skill1";
    protected static readonly string KeySkill2 = "Skill2";
    protected static readonly string KeySkill3 = "Skill3";
    protected static readonly string KeySkill4 = "Skill4";
    protected static readonly string KeySkill5 = "Skill5";
    protected static readonly string KeySkill6 = "Skill6";
    protected static readonly string KeySkill7 = "Skill7";
    protected static readonly string KeySkill8 = "Skill8";
    protected static readonly string KeySkill9 = "Skill9";
    protected static readonly string KeySkill10 = "Skill10";
    protected static readonly string KeyRun = "StateRun";
    protected static readonly string KeyAttack = "StateAttack";
    protected static readonly string KeyHurt = "StateHurt";
    protected static readonly string KeyDie = "StateDie";
    protected static readonly string KeyDown = "StateDown";
    protected static readonly string KeyUp = "StateUp";
    protected static readonly string KeyBlock = "StateBlock";
    protected static readonly string KeyFly = "StateFly";
    protected static readonly string KeyVertigo = "StateVertigo";
    protected static readonly string KeyFixed = "StateFixed";
    protected static readonly string KeyVertigoTimeout = "StateVertigoTimeout";

    // state
    [HideInInspector]
    public bool isRecoveryed = false;
    /// <summary>
    /// Full layer-qualified state names compared with AnimatorStateInfo.IsName; they must match the
    /// animator controller exactly, or every state check here quietly fails.
    /// </summary>
    protected string Attack1Anim = "BaseLayer.Attack";
    protected string Attack2Anim = "BaseLayer.Attack2";
    protected string Attack3Anim = "BaseLayer.Attack3";
    protected string Attack4Anim = "BaseLayer.Attack4";
    protected string Attack5Anim = "BaseLayer.Attack5";
    protected string Skill1Anim = "BaseLayer.Skill1";
    protected string Skill2Anim = "BaseLayer.Skill2";
    protected string Skill3Anim = "BaseLayer.Skill3";
    protected string Skill4Anim = "BaseLayer.Skill4";
    protected string Skill5Anim = "BaseLayer.Skill5";
    protected string Skill6Anim = "BaseLayer.Skill6";
    protected string Skill7Anim = "BaseLayer.Skill7";
    protected string Skill8Anim = "BaseLayer.Skill8";
    protected string Skill9Anim = "BaseLayer.Skill9";
    protected string Skill10Anim = "BaseLayer.Skill10";
    protected string IdelAnim = "BaseLayer.Idel";
    protected string RunAnim = "BaseLayer.Run";
    protected string DieAnim = "BaseLayer.Die";
    protected string HurtAnim = "BaseLayer.Hurt";
    protected string DownAnim = "BaseLayer.Down";
    protected string DropAnim = "BaseLayer.Drop";
    protected string UpAnim = "BaseLayer.Up";
    protected string BlockAnim = "BaseLayer.Block";
    protected string FlyAnim = "BaseLayer.Fly";
    protected string VertigoAnim = "BaseLayer.Vertigo";
    protected string FixedAnim = "BaseLayer.Fixed";
    /// <summary>
    /// In PK mode Init instantiates a red ring for the Enemy group and a blue one otherwise,
    /// parented at the character's origin; DieEnd hides it.
    /// </summary>
    protected GameObject RingPK = null;

    // PK 专属下一个攻击
    protected string NextAtkName = ActiveSkillConfig.ATK1;
    [HideInInspector]
    public bool isAtking = false;
    /// <summary>
    /// isForcePatrol is cleared by AtWander on arrival. isForceBlock turns the next hit that passes
    /// the dodge check into a block, whatever CanBlock says, and is then cleared.
    /// </summary>
    protected bool isForcePatrol = false;
    protected bool isForceBlock = false;

    // property
    protected Vector2 currentSpeed = Vector2.zero;

    // obj
    [HideInInspector]
    public SkeletonAnimator sAnimator;

    // runtime
    [HideInInspector]
    public Animator animator = null;
    [HideInInspector]
    public bool FaceToRight = false;
    /// <summary>
    /// How far beyond the target's half width this character can reach. SetNextAtk loads it from
    /// ATK1's Range, and isTargetInAtkRange replaces 0 with 2.
    /// </summary>
    [HideInInspector]
    public float AtkDis = 3.2f;
    /// <summary>
    /// Body width and depth on the ground plane. Init sets VolumeX to collider width times zoom;
    /// players get VolumeY equal to it, others 0.7 of it. Width 2 at zoom 1.5 gives 3 and, for a
    /// non-player, a depth of 2.1.
    /// </summary>
    [HideInInspector]
    public float VolumeX = 1.0f;
    [HideInInspector]
    public float VolumeY = 1.0f;
    [HideInInspector]
    public bool isDie = false;
    /// <summary>
    /// Skill key of the attack now playing, or "" when none; StateEnter sets it and StateExit
    /// clears it.
    /// </summary>
    [HideInInspector]
    public string CurrAtkState;
    [HideInInspector]
    public ControllerBase TargetCtrl = null;
    [HideInInspector]
    public bool isBallistic = false;
    /// <summary>
    /// AtkCount rises in DoAtk; ComboHurtCount rises for every hit that BeAttacked applies as
    /// damage. Init resets both.
    /// </summary>
    [HideInInspector]
    public int AtkCount = 0;
    [HideInInspector]
    public int ComboHurtCount = 0;

    /// <summary>
    /// Group1 and Player are aliases of Self, so they compare equal to Self.
    /// </summary>
    public enum EGroup
    {
        Self,           // 本方
        Enemy,          // 敌方
        Group1 = Self, Player = Self,
    }

    [HideInInspector]
    public EGroup Group = EGroup.Enemy;
    /// <summary>
    /// Paired with CurrAtkState to look up the StateConfig that decides endure and invincibility.
    /// StateEnter sets Release on every state entry, and SkillReleaseEnd moves it to After.
    /// </summary>
    public enum AttackStage
    {
        Before = 0,     // Trigger之前
        Release,        // Trigger之后
        After,          // 攻击通过弹道/碰撞体结算
    };

    protected AttackStage AtkStage = AttackStage.Before;
    protected BaseBehaviour BaseSmb;
    public BaseInfo AttrInfo;
    protected HurtInfo hurtInfo;
    /// <summary>
    /// Signed horizontal knockback speed worked out by CalcuBackVelocity or DoFly from backDist;
    /// its sign is the push direction.
    /// </summary>
    private float backVelocity = 0;
    protected Vector2 runDirection = Vector2.zero;
    /// <summary>
    /// isInvi is switched by EnableInvincible and DisableInvincible; isStateEndure by EnableEndure,
    /// DisableEndure and StateEndureEnd.
    /// </summary>
    private bool isInvi = false;
    private bool isStateEndure = false;
    [HideInInspector]
    public ControllerBase TauntedTarget = null;
    [HideInInspector]
    public bool isFlyCombo = false;

    [HideInInspector]
    public Vector2 WanderPos = Vector2.zero;

    /// <summary>
    /// Choose methods return early while WanderType already equals their mode, so a spot is picked
    /// once per mode until EnableWanderPos sets Normal again.
    /// </summary>
    public enum EWanderType
    {
        Normal,
        MerPatrol,
        TargetBorder,
        TargetBack,
        SelfBack,
        Disable,
    }

    [HideInInspector]
    public EWanderType WanderType = EWanderType.Normal;
    /// <summary>
    /// While true, TriggerAnimator only shakes the body and plays the hurt sound; BeAttacked still
    /// applies damage.
    /// </summary>
    protected bool isFengYining = false;
    /// <summary>
    /// Set by CalcuBackVelocity and cleared when FixedEnd runs after the skill's FixedTime; while
    /// set, the hurt, down, fly and die states get no knockback speed.
    /// </summary>
    private bool isFixed = false;

    /// <summary>
    /// Signed knockback distance from CalculateBackDist; _g is the gravity DoFly uses for its arcs.
    /// </summary>
    private float backDist = 0.0f;
    private float _g = 70;

    /// <summary>
    /// The slow is subtracted only once; later slowing hits just restart the timer, and
    /// HideSPEffect adds back the stored spDownVal.
    /// </summary>
    private bool isShowSpEffect = false;
    private float spDownVal = 0;

    /// <summary>
    /// Running animator speed multiplier built up by AddSpeedPre. Pause zeroes animator.speed
    /// without touching it, so Continue's AddSpeedPre(0) brings the old speed back.
    /// </summary>
    private float speedPre = 1.0f;

    // AI
    private ExternalBehavior behaviorTree;
    private bool DefaultAISaved = false;

    public bool isInAtkState()
    {
        return CurrAtkState != "";
    }

    /// <summary>
    /// Snapshot of the attacker at the moment the hit is built. Crit is decided here, so every
    /// target given the same HurtInfo shares one crit result.
    /// </summary>
    public struct HurtInfo
    {
        public ObscuredBool isPlayer;
        public ObscuredBool isEnemyPlayer;
        public ObscuredBool isPlayerFake;
        public ObscuredInt atk;
        public ObscuredFloat skillAdd;
        public ObscuredFloat CritDamage;
        public ObscuredBool isCrit;
        public ObscuredFloat acc;
        public ObscuredBool faceToRight;

        public ObscuredVector2 pos;
        public ObscuredFloat vertigoTime;
        public ObscuredFloat volumeY;

        public TriggerState triggerState;
        public ActiveSkillConfig aSkillConfig;
    }

    public enum TriggerState
    {
        Back,
        Down,
        Fly,
        Vertigo
    }

    /// <summary>
    /// Describes a hit from the attack now playing, looking skill data up by CurrAtkState.
    /// </summary>
    public HurtInfo GetHurtInfo()
    {
        HurtInfo hurtInfo;
        hurtInfo.isPlayer = Equals(GameManager.Instance.PlayerCtrl);
        hurtInfo.isEnemyPlayer = Equals(GameManager.Instance.EnemyPlayerCtrl);
        hurtInfo.isPlayerFake = (this is ControllerBoyFake || this is ControllerGirlFake);
        hurtInfo.atk = AttrInfo.GetATKCurr();
        hurtInfo.skillAdd = AttrInfo.GetSkillAdd(CurrAtkState);
        hurtInfo.CritDamage = AttrInfo.GetCritDamage();
        hurtInfo.isCrit = AttrInfo.isCrit();
        hurtInfo.acc = AttrInfo.GetAccuracy();
        hurtInfo.faceToRight = FaceToRight;

        hurtInfo.pos = GetPosition();
        hurtInfo.volumeY = VolumeY;
        hurtInfo.vertigoTime = AttrInfo.GetVertigoTime(CurrAtkState);
        hurtInfo.triggerState = AttrInfo.GetSkillTrigger(CurrAtkState);
        hurtInfo.aSkillConfig = AttrInfo.GetASkillConfig(CurrAtkState);
        return hurtInfo;
    }

    /// <summary>
    /// Same as the other overload, except the skill name comes from the caller, so a hit can be
    /// described without the attacker being in that animator state.
    /// </summary>
    public HurtInfo GetHurtInfo(string skillName)
    {
        HurtInfo hurtInfo;
        hurtInfo.isPlayer = Equals(GameManager.Instance.PlayerCtrl);
        hurtInfo.isEnemyPlayer = Equals(GameManager.Instance.EnemyPlayerCtrl);
        hurtInfo.isPlayerFake = (this is ControllerBoyFake || this is ControllerGirlFake);
        hurtInfo.atk = AttrInfo.GetATKCurr();
        hurtInfo.skillAdd = AttrInfo.GetSkillAdd(skillName);
        hurtInfo.CritDamage = AttrInfo.GetCritDamage();
        hurtInfo.isCrit = AttrInfo.isCrit();
        hurtInfo.acc = AttrInfo.GetAccuracy();
        hurtInfo.faceToRight = FaceToRight;

        hurtInfo.pos = GetPosition();
        hurtInfo.volumeY = VolumeY;
        hurtInfo.vertigoTime = AttrInfo.GetVertigoTime(skillName);
        hurtInfo.triggerState = AttrInfo.GetSkillTrigger(skillName);
        hurtInfo.aSkillConfig = AttrInfo.GetASkillConfig(skillName);
        return hurtInfo;
    }

    /// <summary>
    /// Caches the Animator and SkeletonAnimator on this object; most members use them with no null
    /// check.
    /// </summary>
    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();
        sAnimator = GetComponent<SkeletonAnimator>();
    }

    protected virtual void Start()
    {
        // Requires a BaseBehaviour on the animator; handing it this controller as BaseMb lets the
        // state machine call back into it.
        BaseSmb = animator.GetBehaviour<BaseBehaviour>();
        BaseSmb.BaseMb = this;
        UpdateHealthBar();
    }

    /// <summary>
    /// Takes a ready BaseInfo. The id and level overload builds one through InitAttrInfo, which is
    /// empty here, so a subclass must fill AttrInfo. Both set Group first because Init picks the PK
    /// ring colour from it.
    /// </summary>
    public virtual void Init(BaseInfo info, EGroup group)
    {
        Group = group;
        AttrInfo = info;
        Init();
    }

    public virtual void Init(int id, int lvl, EGroup group)
    {
        Group = group;
        InitAttrInfo(id, lvl);
        Init();
    }

    /// <summary>
    /// Resets per-battle state: scale from zoom, volumes, counters, the attack flag and the next
    /// attack.
    /// </summary>
    protected virtual void Init()
    {
        isRecoveryed = false;
        float zoom = AttrInfo.GetZoom();
        transform.localScale = new Vector3(zoom, zoom, 1);
        Vector2 size = GetComponent<BoxCollider2D>().size;
        VolumeX = size.x * zoom;

        if (this is ControllerPlayer)
        {
            VolumeY = VolumeX;
        }
        else
        {
            VolumeY = VolumeX * 0.7f;
        }

        isBallistic = false;

        AtkCount = 0;
        ComboHurtCount = 0;

        isAtking = false;

        // BaseSmb is fetched again here, with null checks, because Init does not rely on Start
        // having run.
        if (animator != null)
        {
            BaseSmb = animator.GetBehaviour<BaseBehaviour>();
            if (BaseSmb != null)
            {
                BaseSmb.BaseMb = this;
            }
        }
        // Needs AttrInfo, since it reads ATK1's config to set AtkDis.
        SetNextAtk();

        // pk 模式位置环
        if (GameManager.Instance.GameType == GameManager.EGameType.PK)
        {
            if (this.Group == EGroup.Enemy)
            {
                RingPK = LoadResource.GetResource<GameObject>("Prefab/BattleSecne/red");
            }
            else
            {
                RingPK = LoadResource.GetResource<GameObject>("Prefab/BattleSecne/blue");
            }

            if (RingPK != null)
            {
                RingPK = GameObject.Instantiate(RingPK);
                RingPK.transform.SetParent(this.transform);
                RingPK.transform.localPosition = Vector3.zero;
            }
        }
        
        if (GameManager.Instance.GameType == GameManager.EGameType.PK)
        {
            // In PK mode AttrInfo.SetArenaHPCurr is called after the ring is set up.
            AttrInfo.SetArenaHPCurr();
        }
    }

    public void Pause()
    {
        // Freezes the character: the AI stops, and animator speed 0 also zeroes movement because
        // FixedUpdate multiplies velocity by animator.speed.
        var tree = GetComponent<BehaviorTree>();
        if (tree != null)
        {
            tree.DisableBehavior();
        }

        animator.speed = 0;
        currentSpeed = Vector2.zero;
    }

    public virtual void Continue()
    {
        var tree = GetComponent<BehaviorTree>();
        if (tree != null)
        {
            tree.EnableBehavior();
        }

        // DORestart restarts DOTween tweens whose target is the animator, and AddSpeedPre(0)
        // writes speedPre back to animator.speed.
        animator.DORestart();
        AddSpeedPre(0);
    }

    
    public virtual void SetNextAtk()
    {
        // The base version always queues ATK1 and takes its Range as the attack reach.
        var aTestC = AttrInfo.GetASkillConfig(ActiveSkillConfig.ATK1);
        NextAtkName = ActiveSkillConfig.ATK1;
        AtkDis = aTestC.Range;
    }

    public virtual void DoAtk()
    {
        // Run is turned off before the trigger so the animator can leave Run for the attack; the
        // next attack is queued right away.
        animator.SetBool(KeyRun, false);

        if (NextAtkName == ActiveSkillConfig.ATK1)
        {
            animator.SetTrigger("Attack");
        }
        else
        {
            animator.SetTrigger(NextAtkName);
        }

        SetNextAtk();
        AtkCount++;

        isAtking = true;
    }

    /// <summary>
    /// Pause between attacks. With a base interval of 2 the result is uniform in 1.5 to 2.5. When
    /// ballistic, draws 0 to 29 of 0 to 99 (30%) return 0.1 at once; otherwise 2 is halved to 1 and
    /// jittered to 0.5 to 1.5. A base of 0.3 gives minus 0.2 to 0.8, with negatives clamped to 0.
    /// </summary>
    public virtual float GetInterval()
    {
        float interval = AttrInfo.GetInterval();
        if (isBallistic)
        {
            int rnd = UnityEngine.Random.Range(0, 100);
            if (rnd < 30)
            {
                return 0.1f;
            }
            else
            {
                interval = interval / 2;
            }
        }
        interval = UnityEngine.Random.Range(interval - 0.5f, interval + 0.5f);
        if (interval < 0)
        {
            interval = 0;
        }
        return interval;
    }

    public virtual bool isNeedPatrol()
    {
        return false;
    }

    /// <summary>
    /// Spawns a pooled number 3.5 units above the body; ShowAddMPNumb and ShowDamageNumb place
    /// theirs the same way.
    /// </summary>
    public void ShowAddHPNumb(int hp)
    {
        // 冒血数值
        var ft = GameManager.Instance.Scene.Pool.Spawn("NumberHurt");
        ft.position = new Vector3(GetPosition().x, GetPosition().y + 3.5f, 0f);
        NumberHurt nh = ft.GetComponent<NumberHurt>();
        nh.AddHP(hp);
    }

    public void ShowAddMPNumb(int mp)
    {
        // 冒血数值
        var ft = GameManager.Instance.Scene.Pool.Spawn("NumberHurt");
        ft.position = new Vector3(GetPosition().x, GetPosition().y + 3.5f, 0f);
        NumberHurt nh = ft.GetComponent<NumberHurt>();
        nh.AddMP(mp);
    }

    public void ShowDamageNumb(int damage, bool isCrit)
    {
        // 冒血数值
        var ft = GameManager.Instance.Scene.Pool.Spawn("NumberHurt");
        ft.position = new Vector3(GetPosition().x, GetPosition().y + 3.5f, 0f);
        NumberHurt nh = ft.GetComponent<NumberHurt>();
        // The last argument tells NumberHurt whether the damaged character is the player.
        nh.SetNumber(damage, isCrit, Equals(GameManager.Instance.PlayerCtrl));

        // A crit also plays a second pooled animation 2 units to the right.
        if (isCrit)
        {
            var ft2 = GameManager.Instance.Scene.Pool.Spawn("baoji");
            ft2.position = new Vector3(GetPosition().x + 2, GetPosition().y + 3.5f, 0f);
            AnimBase ab = ft2.GetComponent<AnimBase>();
            ab.Play();
        }

        // Damage dealt to Enemy-group characters is reported to the scene's maximum-hit record.
        if (Group == EGroup.Enemy)
        {
            GameManager.Instance.Scene.UpdateMaxHurt(damage);
        }
    }

    public void ShowDodge()
    {
        var ft2 = GameManager.Instance.Scene.Pool.Spawn("shanbi");
        ft2.position = new Vector3(GetPosition().x + 2, GetPosition().y + 3.5f, 0f);
        AnimBase ab2 = ft2.GetComponent<AnimBase>();
        ab2.Play();
    }

    /// <summary>
    /// Reads the Rigidbody2D, not the transform, so movement code and the physics body agree.
    /// </summary>
    public Vector2 GetPosition()
    {
        return GetComponent<Rigidbody2D>().position;
    }

    public void SetPosition(Vector2 pos)
    {
        GetComponent<Rigidbody2D>().position = pos;
        // Lower y draws in front: y = -2.5 gives order 250. Update uses 1 - y * 100, one step
        // higher, each frame.
        this.GetComponent<Renderer>().sortingOrder = (int)(pos.y * (0-100));
    }

    /// <summary>
    /// Filters run in order: pause, death, invincibility, then the accuracy roll; any of them drops
    /// the hit with no effect, and a failed roll only shows the dodge effect.
    /// </summary>
    public virtual void BeAttacked(HurtInfo info, Vector2 pt, bool fromLeft)
    {
        if (GameManager.Instance.isPause)
        {
            return;
        }

        if (isDie)
        {
            return;
        }

        if (isInvincible())
        {
            return;
        }

        // 闪避
        if (!AttrInfo.isHit(info.acc))
        {
            ShowDodge();
            return;
        }

        // hurtInfo must be stored before CalculateBackDist, because BackDir, CanBlock and the
        // later state callbacks all read it.
        hurtInfo = info;
        CalculateBackDist(hurtInfo.aSkillConfig.BackDist);
        // A forced block wins over the normal block roll and is used up by this one hit.
        if (isForceBlock)
        {
            isForceBlock = false;
            LookAtPos(info.pos);
            TriggerAnimator(true);
        }
        else if (CanBlock() && AttrInfo.isBlock())
        {
            LookAtPos(info.pos);
            TriggerAnimator(true);
        }
        else
        {
            // Damage path. Only ATK-type hits from the player or the enemy player call DoVampire
            // on that controller, and only player hits shake the camera and show the combo
            // counter.
            int dmg = GetDamage(info);

            if (info.isPlayer)
            {
                GameManager.Instance.Scene.gameScenePanel.ShowCombo();
                if (info.aSkillConfig.isATK())
                {
                    GameManager.Instance.CameraPunch(0);
                    ((ControllerPlayer)GameManager.Instance.PlayerCtrl).DoVampire(dmg);
                }
            }
            else if (info.isEnemyPlayer)
            {
                if (info.aSkillConfig.isATK())
                {
                    ((ControllerPlayer)GameManager.Instance.EnemyPlayerCtrl).DoVampire(dmg);
                }   
            }
            
            // HP is reduced before TriggerAnimator runs, so a lethal hit takes the die branch
            // there.
            KillHp(dmg);
            ShowDamageNumb(dmg, info.isCrit);

            UpdateHealthBar();
            TriggerAnimator(false);
            ShowHurtEffect();
            GameManager.Instance.Scene.ShowHurt2(pt, fromLeft);
            ComboHurtCount ++;
        }
    }

    public virtual void KillHp(int dmg)
    {
        AttrInfo.KillHp(dmg);
    }

    public virtual void InitAttrInfo(int id, int lvl)
    {

    }

    public virtual void SetTarget()
    {

    }

    /// <summary>
    /// A block needs a blockable skill, an attacker in front and an Idle, Run or Hurt state. Facing
    /// right with BackDir -1 means the hit pushes left, so it came from the front.
    /// </summary>
    private bool CanBlock()
    {
        if (AttrInfo.isCanBlock() && hurtInfo.aSkillConfig.BlockAble())
        {
            if ((FaceToRight && BackDir() == -1) || ((!FaceToRight) && BackDir() == 1))
            {
                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName(IdelAnim) || stateInfo.IsName(RunAnim) || stateInfo.IsName(HurtAnim))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Only Idle, Run, Hurt, Vertigo and the five normal attack states can be stunned; skills
    /// cannot.
    /// </summary>
    public bool CanVertigo()
    {
        if (AttrInfo.isCanVertigo())
        {
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsName(IdelAnim) || stateInfo.IsName(RunAnim) || stateInfo.IsName(HurtAnim) || stateInfo.IsName(VertigoAnim) ||
                stateInfo.IsName(Attack1Anim) || stateInfo.IsName(Attack2Anim) || stateInfo.IsName(Attack3Anim) || stateInfo.IsName(Attack4Anim) || stateInfo.IsName(Attack5Anim))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Hides the attack effect only while an attack or Skill1 or Skill2 clip is still in its first
    /// play (normalizedTime below 1) and the effect belongs to the current attack.
    /// </summary>
    private void AtkInterrupted()
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName(Attack1Anim) || stateInfo.IsName(Attack2Anim) || stateInfo.IsName(Attack3Anim) || stateInfo.IsName(Attack4Anim) || stateInfo.IsName(Attack5Anim) || stateInfo.IsName(Skill1Anim) || stateInfo.IsName(Skill2Anim))
        {
            if (stateInfo.normalizedTime < 1.0f)
            {
                if (effectCtrl != null)
                {
                    if (effectCtrl.SkillName == CurrAtkState)
                    {
                        Debug.Log(" do hide effect!! ");
                        effectCtrl.HideEffect();
                    }
                }
            }
        }
    }

    

    void DoShake()
    {
        transform.DOShakePosition(0.5f, 0.2f);
    }

    /// 触发动画
    public virtual void TriggerAnimator(bool block = false)
    {
        if (isDie)
        {
            return;
        }

        if (isFengYining)
        {
            DoShake();
            AudioTools.instance.GetAudioManager().PlaySEHurt(AttrInfo.GetPortrait());
            return;
        }

        // A lethal hit from skill id 6 also starts a short freeze before dying.
        if (AttrInfo.GetHPCurr() <= 0)
        {
            if (hurtInfo.aSkillConfig._id == 6)
            {
                StartCoroutine(SkillPause());
            }

            DoDie();
            return;
        }

        if (block)
        {
            ShowBlockEffect();
            GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Block);
        }
        else
        {
            // The slow is applied even when endure then cancels the reaction.
            if (hurtInfo.aSkillConfig.SPDown == 1)
            {
                ShowSPEffect();
            }

            // Endure cancels only the reaction; damage was already taken in BeAttacked.
            if (isEndure())
            {
                return;
            }
            AudioTools.instance.GetAudioManager().PlaySEHurt(AttrInfo.GetPortrait());
            // When the requested reaction is not allowed, the hit falls back to a fly combo if the
            // character is already in Fly, and otherwise to a plain back push.
            switch (hurtInfo.triggerState)
            {
                case TriggerState.Back:
                    
                    if (animator.GetCurrentAnimatorStateInfo(0).IsName(FlyAnim))
                    {
                        isFlyCombo = true;
                        GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Fly);
                    }
                    else
                    {
                        GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Back);
                        AtkInterrupted();
                    }
                    break;
                case TriggerState.Down:
                    if (AttrInfo.isCanDown())
                    {
                        if (hurtInfo.aSkillConfig._id == 6)
                        {
                            StartCoroutine(SkillPause());
                        }

                        GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Down);
                        AtkInterrupted();
                    }
                    else if (animator.GetCurrentAnimatorStateInfo(0).IsName(FlyAnim))
                    {
                        isFlyCombo = true;
                        GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Fly);
                    }
                    else
                    {
                        GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Back);
                        AtkInterrupted();
                    }
                    break;
                case TriggerState.Fly:
                    AudioTools.instance.GetAudioManager().PlaySEHurt(AttrInfo.GetPortrait());
                    if (AttrInfo.isCanFly())
                    {
                        isFlyCombo = animator.GetCurrentAnimatorStateInfo(0).IsName(FlyAnim);
                        GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Fly);
                        AtkInterrupted();
                    }
                    else
                    {
                        GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Back);
                        AtkInterrupted();
                    }
                    break;
                // The stun timer is restarted, so another stun extends it rather than stacking.
                // KeyVertigoTimeout stays false until VertigoEnd sets it.
                case TriggerState.Vertigo:
                    if (CanVertigo())
                    {
                        CancelInvoke("VertigoEnd");
                        Invoke("VertigoEnd", hurtInfo.vertigoTime);
                        animator.SetBool(KeyVertigoTimeout, false);
                        GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Vertigo);
                        AtkInterrupted();
                    }
                    else if (animator.GetCurrentAnimatorStateInfo(0).IsName(FlyAnim))
                    {
                        isFlyCombo = true;
                        GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Fly);
                    }
                    else
                    {
                        GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Back);
                        AtkInterrupted();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Freezes 0.1 s after the hit for 0.3 s. Pause sets animator speed, not Time.timeScale, so
    /// WaitForSeconds keeps counting.
    /// </summary>
    IEnumerator SkillPause()
    {
        yield return new WaitForSeconds(0.1f);
        Pause();
        yield return new WaitForSeconds(0.3f);
        Continue();
    }

    IEnumerator SkillPauseEnd()
    {
        yield return new WaitForSeconds(0.5f);
        Continue();
        if (AttrInfo.GetHPCurr() <= 0)
        {
            DoDie();
        }
        else
        {
            GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Down);
        }
    }

    /// <summary>
    /// currentSpeed is zeroed each frame, so only the Run state and the reaction states in
    /// UpdateHurtSpeed move the body.
    /// </summary>
    protected virtual void Update()
    {
        if (isRecoveryed)
        {
            return;
        }

        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

        currentSpeed = Vector2.zero;

        GetComponent<Renderer>().sortingOrder = (int)(1 - GetPosition().y * 100);

        if (stateInfo.IsName(RunAnim))
        {
            // Run speed comes from runDirection, which MoveTo and MoveLine set; outside the Run
            // state those calls move nothing.
            currentSpeed = runDirection * AttrInfo.GetSpeedCurr();
        }

        UpdateHurtSpeed(stateInfo);
    }

    /// <summary>
    /// A skill Range of exactly 1.0 pushes the body radially away from the hit point with
    /// GetBombSpeed. Otherwise backVelocity is scaled: Hurt 1x, Down 1.5x and Die 2x during the
    /// first 70% of the clip, Fly 1x, Block and Vertigo a third during the first half.
    /// </summary>
    public virtual void UpdateHurtSpeed(AnimatorStateInfo stateInfo)
    {
        if (stateInfo.IsName(HurtAnim))
        {
            if (!isFixed)
            {
                if (hurtInfo.aSkillConfig.Range == 1.0f)
                {
                    currentSpeed.x = GetBombSpeed().x;
                    currentSpeed.y = GetBombSpeed().y;
                }
                else
                {
                    currentSpeed.x = backVelocity;
                }
            }
        }
        else if (stateInfo.IsName(DownAnim))
        {
            if (!isFixed)
            {
                if (stateInfo.normalizedTime < 0.7f)
                {
                    if (hurtInfo.aSkillConfig.Range == 1.0f)
                    {
                        currentSpeed.x = GetBombSpeed().x;
                        currentSpeed.y = GetBombSpeed().y;
                    }
                    else
                    {
                        currentSpeed.x = backVelocity * 1.5f;
                    }
                }
            }
        }
        else if (stateInfo.IsName(FlyAnim))
        {
            if (!isFixed)
            {
                currentSpeed.x = backVelocity;
            }
        }
        else if (stateInfo.IsName(BlockAnim))
        {
            if (stateInfo.normalizedTime < 0.5f)
            {
                currentSpeed.x = backVelocity / 3;
            }
        }
        else if (stateInfo.IsName(VertigoAnim))
        {
            if (stateInfo.normalizedTime < 0.5f)
            {
                currentSpeed.x = backVelocity / 3;
            }
        }
        else if (stateInfo.IsName(DieAnim))
        {
            if (!isFixed && hurtInfo.aSkillConfig != null)
            {
                if (stateInfo.normalizedTime < 0.7f)
                {
                    if (hurtInfo.aSkillConfig.Range == 1.0f)
                    {
                        currentSpeed.x = GetBombSpeed().x;
                        currentSpeed.y = GetBombSpeed().y;
                    }
                    else
                    {
                        currentSpeed.x = backVelocity*2;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A pause zeroes the speed; the body is then clamped between MapBottom and MapTop.
    /// </summary>
    protected virtual void FixedUpdate()
    {
        if (GameManager.Instance.isPause)
        {
            currentSpeed = Vector2.zero;
        }

        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        GetComponent<Rigidbody2D>().velocity = currentSpeed * animator.speed;

        // 矫正边界
        Vector2 pos = GetComponent<Rigidbody2D>().position;
        if (GetComponent<Rigidbody2D>().position.y > GameManager.Instance.MapTop)
        {
            pos.y = GameManager.Instance.MapTop;
        }
        else if (GetComponent<Rigidbody2D>().position.y < GameManager.Instance.MapBottom)
        {
            pos.y = GameManager.Instance.MapBottom;
        }
        GetComponent<Rigidbody2D>().position = pos;
    }

    public void MoveToWanderPos()
    {
      
        MoveTo(WanderPos);
    }

    /// <summary>
    /// Arrival threshold is one frame of travel: speed 5, animator speed 1 and deltaTime 0.02 give
    /// 0.1 units. Inside it the body snaps exactly onto pos, which lets AtWander compare positions
    /// with ==.
    /// </summary>
    public void MoveTo(Vector2 pos)
    {
        if (Vector2.Distance(pos, GetPosition()) <= AttrInfo.GetSpeedCurr() * animator.speed * Time.deltaTime)
        {
            //行走过多目标点，可能卡顿。
            currentSpeed = Vector2.zero;
            runDirection = Vector2.zero;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            SetPosition(pos);
            return;
        }
        
        runDirection = (pos - GetPosition()).normalized; 
    }

    public enum MoveLineType
    {
        Left,
        Right,
        Up,
        Down
    }

    public void MoveLine(MoveLineType type)
    {
        switch (type)
        {
            case MoveLineType.Left:
                runDirection = new Vector2(-1, 0);
                break;
            case MoveLineType.Right:
                runDirection = new Vector2(1, 0);
                break;
            case MoveLineType.Up:
                runDirection = new Vector2(0, 1); 
                break;
            case MoveLineType.Down:
                runDirection = new Vector2(0, -1);
                break;
            default:
                break;
        }
    }

    public void LookAtWanderPos()
    {
        LookAtPos(WanderPos);
    }

    /// <summary>
    /// Rotating 180 degrees on Y means facing right. An equal x leaves the facing unchanged.
    /// </summary>
    public virtual void LookAtPos(Vector2 pos)
    {
        if (GetPosition().x < pos.x)
        {
            // 右边
            if (!FaceToRight)
            {

                transform.eulerAngles = new Vector3(0, 180, 0);
                FaceToRight = true;
            }
        }
        else if (GetPosition().x > pos.x)
        {
            // 左边
            if (FaceToRight)
            {

                transform.eulerAngles = new Vector3(0, 0, 0);
                FaceToRight = false;
            }
        }
    }

    public virtual void LookAtRight()
    {
        SetLookAt(true);
    }

    public virtual void SetLookAt(bool right)
    {
        if (right)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
            FaceToRight = true;
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
            FaceToRight = false;
        }
    } 

    /// <summary>
    /// Requires TargetCtrl. x is within 2 units of the target; y is drawn from a one-unit band at
    /// the map edge on this character's half of the map, then clamped by CheckWanderPos.
    /// </summary>
    public void ChooseBorderWanderPos()
    {
        if (WanderType == EWanderType.TargetBorder)
        {
            return;
        }

        WanderType = EWanderType.TargetBorder;

        Vector2 pos = GetPosition();
        Vector2 targetPos = TargetCtrl.GetPosition();
        float top = GameManager.Instance.MapTop;
        float bottom = GameManager.Instance.MapBottom;
        if (pos.y > (top + bottom) / 2)
        {
            WanderPos = new Vector2(UnityEngine.Random.Range(targetPos.x - 2.0f, targetPos.x + 2.0f), UnityEngine.Random.Range(top, top - 1));
        }
        else
        {
            WanderPos = new Vector2(UnityEngine.Random.Range(targetPos.x - 2.0f, targetPos.x + 2.0f), UnityEngine.Random.Range(bottom, bottom - 1));
        }

        CheckWanderPos();
    }

    /// <summary>
    /// Requires TargetCtrl. The spot is on the side the target faces away from: target x 10,
    /// VolumeX 2, AtkDis 3.2 and facing right give a centre of x 5.8, plus a random offset within
    /// radius 3.2.
    /// </summary>
    public void ChooseTargetBackWanderPos()
    {
        if (WanderType == EWanderType.TargetBack)
        {
            return;
        }

        WanderType = EWanderType.TargetBack;

        Vector2 targetPos = TargetCtrl.GetPosition();
        if (TargetCtrl.FaceToRight)
        {
            WanderPos = UnityEngine.Random.insideUnitCircle * AtkDis + new Vector2(targetPos.x - TargetCtrl.VolumeX / 2 - AtkDis, targetPos.y);
        }
        else
        {
            WanderPos = UnityEngine.Random.insideUnitCircle * AtkDis + new Vector2(targetPos.x + TargetCtrl.VolumeX / 2 + AtkDis, targetPos.y);
        }
        CheckWanderPos();
    }

    /// <summary>
    /// Picks a point on a random side of the target, within AtkDis of its edge and within its
    /// depth. Target x 10, VolumeX 2, AtkDis 3.2 gives x in 5.8 to 9 or 11 to 14.2.
    /// </summary>
    public virtual void ChooseAtkPos()
    {
        if (TargetCtrl == null)
        {
            return;
        }

        Vector2 pos = GetPosition();
        Vector2 targetPos = TargetCtrl.GetPosition();
        
        float x;
        float y = UnityEngine.Random.Range(targetPos.y - TargetCtrl.VolumeY / 2, targetPos.y + TargetCtrl.VolumeY / 2);
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            x = UnityEngine.Random.Range(targetPos.x - TargetCtrl.VolumeX / 2 - AtkDis, targetPos.x - TargetCtrl.VolumeX / 2);
        }
        else
        {
            x = UnityEngine.Random.Range(targetPos.x + TargetCtrl.VolumeX / 2, targetPos.x + TargetCtrl.VolumeX / 2 + AtkDis);
        }

        WanderPos = new Vector2(x, y);
        CheckWanderPos();
    }

    /// <summary>
    /// Exact equality works because MoveTo snaps onto the target point.
    /// </summary>
    public virtual bool AtWander()
    {
        if (GetPosition() == WanderPos)
        {
            if (isForcePatrol)
            {
                isForcePatrol = false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same box test as isTargetInAtkRange, measured from WanderPos. Depths 1.4 and 2.1 allow |dy|
    /// up to 1.75; AtkDis 3.2 with target width 2 allows |dx| up to 4.2.
    /// </summary>
    public virtual bool isWanderInAtkRange()
    {
        if (!isTargetEnable())
        {
            return false;
        }

        Vector2 dir = WanderPos - TargetCtrl.GetPosition();
        if (Mathf.Abs(dir.y) > (TargetCtrl.VolumeY + VolumeY) / 2)
        {
            return false;
        }

        if (Mathf.Abs(dir.x) > AtkDis + TargetCtrl.VolumeX / 2)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks only for null, not for death or screen, unlike isWanderInAtkRange.
    /// </summary>
    public virtual bool isTargetInAtkRange()
    {
        if (TargetCtrl == null)
        {
            return false;
        }

        if (AtkDis == 0)
        {
            AtkDis = 2.0f;
        }
        Vector2 dir = GetPosition() - TargetCtrl.GetPosition();
        if (Mathf.Abs(dir.y) > (TargetCtrl.VolumeY + VolumeY) / 2)
        {
            return false;
        }

        if (Mathf.Abs(dir.x) > AtkDis + TargetCtrl.VolumeX / 2)
        {
            return false;
        }

        return true;
    }

    public bool isWanderPosEnable()
    {
        return WanderType != EWanderType.Disable;
    }

    public virtual void EnableWanderPos()
    {
        WanderPos = Vector2.zero;
        WanderType = EWanderType.Normal;
    }

    public void DisableWanderPos()
    {
        WanderType = EWanderType.Disable;
    }

    /// <summary>
    /// y is clamped to the map in every case; x is clamped to the camera view unless the camera is
    /// moving or the mode is WorldBoss.
    /// </summary>
    public void CheckWanderPos()
    {
        // 边界范围
        if (WanderPos.y > GameManager.Instance.MapTop)
        {
            WanderPos.y = GameManager.Instance.MapTop;
        }
        else if (WanderPos.y < GameManager.Instance.MapBottom)
        {
            WanderPos.y = GameManager.Instance.MapBottom;
        }

        if (GameManager.Instance.isStartCameraMove)
        {
            return;
        }

        if (GameManager.Instance.GameType == GameManager.EGameType.WorldBoss)
        {
            return;
        }

        // The viewport is projected at this character's depth so the edges are world x values on
        // its plane.
        var disZ = transform.position.z - Camera.main.transform.position.z;
        float cameraLeftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, disZ)).x;
        float cameraRightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, disZ)).x;

        if (WanderPos.x > cameraRightBorder)
        {
            WanderPos.x = cameraRightBorder;
        }
        else if (WanderPos.x < cameraLeftBorder)
        {
            WanderPos.x = cameraLeftBorder;
        }
    }

    public bool isInScreen()
    {
        var disZ = transform.position.z - Camera.main.transform.position.z;
        float cameraLeftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, disZ)).x;
        float cameraRightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, disZ)).x;

        // A 1.5 unit margin counts characters just past the camera edge as on screen.
        if (GetPosition().x < cameraLeftBorder - 1.5f || GetPosition().x > cameraRightBorder + 1.5f)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// If HP is still 0 or less after 1.5 s, the skeleton fades out over 0.5 s and DieEnd runs; if
    /// HP came back in that time, nothing happens.
    /// </summary>
    IEnumerator WaitDestroy()
    {
        yield return new WaitForSeconds(1.5f);
        if (AttrInfo.GetHPCurr() <= 0)
        {
            DOTween.To(() => sAnimator.skeleton.a, x => sAnimator.skeleton.a = x, 0, 0.5f);
            yield return new WaitForSeconds(0.5f);
            DieEnd();
        }
    }

    public virtual void DieEnd()
    {
        // The GameObject is not destroyed here; the flag stops Update and the loop below hides any
        // assigned effects.
        isRecoveryed = true;

        var health = GetComponentInChildren<PlayerHealth>();
        if (health != null)
        {
            health.HideMark();
        }

        if (BuffBoss != null)
        {
            BuffBoss.SetActive(false);
        }
        if (BuffHP != null)
        {
            BuffHP.SetActive(false);
        }
        if (BuffJY != null)
        {
            BuffJY.SetActive(false);
        }
        if (BuffYB != null)
        {
            BuffYB.SetActive(false);
        }
        if (BuffAddHP != null)
        {
            BuffAddHP.SetActive(false);
        }
        if (AuraSpDown != null)
        {
            AuraSpDown.SetActive(false);
        }
        if (BuffSpeedDown != null)
        {
            BuffSpeedDown.SetActive(false);
        }
        if (RingPK != null)
        {
            RingPK.SetActive(false);
        }
    }

    /// <summary>
    /// Stops running and shows the effect; EndFengYin runs after the given time.
    /// </summary>
    public void DoFengYin(float time)
    {
        isFengYining = true;
        animator.SetBool(KeyRun, false);
        ShowFengYin();
        Invoke("EndFengYin", time);
    }

    public void EndFengYin()
    {
        isFengYining = false;
        HideFengYin();
        Continue();
        // A lethal hit taken during the effect only shook the body, so TriggerAnimator runs now to
        // carry out the death.
        if (AttrInfo.GetHPCurr() <= 0)
        {
            TriggerAnimator();
        }

        // Boss enemies also switch the music back via PlayPrevBGM.
        if (this is ControllerEnemy && ((ControllerEnemy)this).isBoss)
        {
            AudioTools.instance.GetAudioManager().PlayPrevBGM();
        }
    }

    void ShowFengYin()
    {
        if (EffectFengYin != null)
        {
            EffectFengYin.Play();
        }

        if (FaceToRight && EffectFengYin != null)
        {
            EffectFengYin.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
    }

    void HideFengYin()
    {
        if (EffectFengYin != null)
        {
            EffectFengYin.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every entry clears CurrAtkState and sets AtkStage to Release before the state is matched.
    /// ATK1 and the skills spawn an effect through PlaySkill; ATK2 to ATK5 only set the state and
    /// play a sound.
    /// </summary>
    public virtual void StateEnter(AnimatorStateInfo stateInfo)
    {
        CurrAtkState = "";
        AtkStage = AttackStage.Release;
        if (stateInfo.IsName(Attack1Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySEAttack(AttrInfo.GetPortrait(),1);

            CurrAtkState = ActiveSkillConfig.ATK1;
            PlaySkill();
        }
        else if (stateInfo.IsName(Attack2Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySEAttack(AttrInfo.GetPortrait(),2);

            CurrAtkState = ActiveSkillConfig.ATK2;
        }
        else if (stateInfo.IsName(Attack3Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySEAttack(AttrInfo.GetPortrait(),3);

            CurrAtkState = ActiveSkillConfig.ATK3;
        }
        else if (stateInfo.IsName(Attack4Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySEAttack(AttrInfo.GetPortrait(), 4);

            CurrAtkState = ActiveSkillConfig.ATK4;
        }
        else if (stateInfo.IsName(Attack5Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySEAttack(AttrInfo.GetPortrait(), 5);

            CurrAtkState = ActiveSkillConfig.ATK5;
        }
        else if (stateInfo.IsName(Skill1Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySESkill(AttrInfo.GetPortrait(), 1);

            CurrAtkState = ActiveSkillConfig.Skill1;
            PlaySkill();
        }
        else if (stateInfo.IsName(Skill2Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySESkill(AttrInfo.GetPortrait(), 2);

            CurrAtkState = ActiveSkillConfig.Skill2;
            PlaySkill();
        }
        else if (stateInfo.IsName(Skill3Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySESkill(AttrInfo.GetPortrait(), 3);

            CurrAtkState = ActiveSkillConfig.Skill3;
            PlaySkill();
        }
        else if (stateInfo.IsName(Skill4Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySESkill(AttrInfo.GetPortrait(), 4);

            CurrAtkState = ActiveSkillConfig.Skill4;
            PlaySkill();
        }
        else if (stateInfo.IsName(Skill5Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySESkill(AttrInfo.GetPortrait(), 5);

            CurrAtkState = ActiveSkillConfig.Skill5;
            PlaySkill();
        }
        else if (stateInfo.IsName(Skill6Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySESkill(AttrInfo.GetPortrait(), 6);

            CurrAtkState = ActiveSkillConfig.Skill6;
            PlaySkill();
        }
        else if (stateInfo.IsName(Skill7Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySESkill(AttrInfo.GetPortrait(), 7);

            CurrAtkState = ActiveSkillConfig.Skill7;
            PlaySkill();
        }
        else if (stateInfo.IsName(Skill8Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySESkill(AttrInfo.GetPortrait(), 8);

            CurrAtkState = ActiveSkillConfig.Skill8;
            PlaySkill();
        }
        else if (stateInfo.IsName(Skill9Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySESkill(AttrInfo.GetPortrait(), 9);

            CurrAtkState = ActiveSkillConfig.Skill9;
            PlaySkill();
        }
        else if (stateInfo.IsName(Skill10Anim))
        {
            AudioTools.instance.GetAudioManager().PlaySESkill(AttrInfo.GetPortrait(), 8);

            CurrAtkState = ActiveSkillConfig.Skill10;
            PlaySkill();
        }
        else if (stateInfo.IsName(HurtAnim))
        {
            // The ratio passed to CalcuBackVelocity is the share of the clip spent moving,
            // matching the windows in UpdateHurtSpeed.
            CalcuBackVelocity(stateInfo);
        }
        else if (stateInfo.IsName(DownAnim))
        {
            CalcuBackVelocity(stateInfo, 0.7f);
        }
        else if (stateInfo.IsName(DieAnim))
        {
            CalcuBackVelocity(stateInfo, 0.7f);
        }
        else if (stateInfo.IsName(BlockAnim))
        {
            // Entering Block gives one second of invincibility; a new block restarts that second.
            EnableInvincible();
            CancelInvoke("DisableInvincible");
            Invoke("DisableInvincible", 1.0f);
            CalcuBackVelocity(stateInfo, 0.5f);
        }
        else if (stateInfo.IsName(VertigoAnim))
        {
            EffectVertigo.SetActive(true);
            CalcuBackVelocity(stateInfo, 0.5f);
        }
        else if (stateInfo.IsName(FlyAnim))
        {
            CalcuBackVelocity(stateInfo, 0.7f);
            DoFly();
        }
    }

    /// <summary>
    /// Attack and skill exits clear isAtking, and a Vertigo exit hides its effect; CurrAtkState is
    /// cleared on leaving any state.
    /// </summary>
    public virtual void StateExit(AnimatorStateInfo stateInfo)
    {
        if (stateInfo.IsName(Attack1Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(Attack2Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(Attack3Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(Attack4Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(Attack5Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(Skill1Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(Skill2Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(Skill3Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(Skill4Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(Skill5Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(Skill6Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(Skill7Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(Skill8Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(Skill9Anim))
        {
            isAtking = false;
        }
        else if (stateInfo.IsName(VertigoAnim))
        {
            EffectVertigo.SetActive(false);
        }

        CurrAtkState = "";
    }

    /// <summary>
    /// Direction away from the hit position, with magnitude |backVelocity|.
    /// </summary>
    protected Vector2 GetBombSpeed()
    {
        Vector2 pos = GetComponent<Rigidbody2D>().position;

        var dir = pos - (Vector2)hurtInfo.pos;
        return dir.normalized * Mathf.Abs(backVelocity);
    }

    protected void FixedEnd()
    {
        isFixed = false;
    }

    /// <summary>
    /// Movement time is clip length times ratio, minus FixedTime. backDist 2, clip 1 s, ratio 0.7
    /// and FixedTime 0.2 give 2 / 0.5 = 4; a FixedTime of 0.7 or more gives 0. Skills with no
    /// config are ignored.
    /// </summary>
    public void CalcuBackVelocity(AnimatorStateInfo stateInfo, float ratio = 1f)
    {
        if (hurtInfo.aSkillConfig == null)
        {
            return;
        }
        isFixed = true;
        float fixTime = hurtInfo.aSkillConfig.FixedTime;
        CancelInvoke("FixedEnd");
        Invoke("FixedEnd", fixTime);
        
        // 要动的时间
        float moveTime = stateInfo.length * ratio;
        // Non-boss enemies that go down or die are pushed at least 2 units.
        if ((stateInfo.IsName(DieAnim) || stateInfo.IsName(DownAnim))&& this is ControllerEnemy && !((ControllerEnemy)this).isBoss)
        {
            if (backDist >= 0 && backDist < 2.0f)
            {
                backDist = 2.0f;
            }

            if (backDist < 0 && backDist > -2.0f)
            {
                backDist = -2.0f;
            }
        }
        if (fixTime >= moveTime)
        {
            backVelocity = 0;
        }
        else
        {
            backVelocity = backDist / (moveTime - fixTime);
        }
    }

    /// <summary>
    /// dist / weight * (1 - resistance) * BackDir: 3 with weight 1.5, resistance 0.2 and BackDir -1
    /// gives -1.6.
    /// </summary>
    public void CalculateBackDist(float dist)
    {
        backDist = dist * (1 / AttrInfo.GetWeight()) * (1 - AttrInfo.GetBackResistance()) * BackDir();
    }

    /// <summary>
    /// Launch speed is FlyPower / weight, so peak height is P² / (2g w²), then divided by the root
    /// bone's Y scale. P 35, w 1, g 70 give 8.75 and rise time 0.5 s; falling to 0.5 takes about
    /// 0.49 s, and backVelocity spreads backDist over that whole time.
    /// </summary>
    protected void DoFly()
    {
        Bone man = sAnimator.skeleton.FindBone("root");
        float fPower = hurtInfo.aSkillConfig.GetFlyPower();
        float weight = AttrInfo.GetWeight();
        float fixTime = hurtInfo.aSkillConfig.FixedTime;
        float startHeight = fPower * fPower / (2 * _g * weight * weight);
        startHeight = startHeight / man.scaleY;
        float middleHeight = startHeight / 4;
        float uptime = Mathf.Sqrt(2 * _g * startHeight) / _g;

        Bone man2 = sAnimator.skeleton.FindBone("root1");
        float height = man2.Y;
        // KeyUp is set true only when the fall tween lands on 0.5, which ends the airborne state.
        animator.SetBool(KeyUp, false);
        if (!isFlyCombo)
        {
            // Tweens carry this GameObject as id, so killing them stops an earlier arc from
            // fighting the new one.
            DOTween.Kill(gameObject); // 在你执行下一段tween之前清除上一段的tween  
            DOTween.To(() => { return man2.Y; }, x => man2.Y = x, startHeight, uptime).SetEase(Ease.OutCubic).SetId(gameObject);
            DOTween.To(() => { return man2.Y; }, x => man2.Y = x, 0.5f, Mathf.Sqrt((startHeight - 0.5f) * 2 / _g)).SetEase(Ease.InCubic).SetDelay(uptime).SetId(gameObject).OnComplete(() =>
            {
                animator.SetBool(KeyUp, true);
            });
            backVelocity = backDist / (uptime + Mathf.Sqrt((startHeight - 0.5f) * 2 / _g));
        }
        else
        {
            DOTween.Kill(gameObject); // 在你执行下一段tween之前清除上一段的tween  
            // A re-hit below launch height rises a further quarter of that height after FixedTime
            // and then falls; from higher up it only falls.
            if (height < startHeight)
            {
                DOTween.To(() => { return man2.Y; }, x => man2.Y = x, height + middleHeight, Mathf.Sqrt(middleHeight * 2 / _g)).SetEase(Ease.OutCubic).SetDelay(fixTime).SetId(gameObject).OnComplete(() => { });
                DOTween.To(() => { return man2.Y; }, x => man2.Y = x, 0.5f, Mathf.Sqrt((height + middleHeight - 0.5f) * 2 / _g)).SetEase(Ease.InCubic).SetId(gameObject).SetDelay(Mathf.Sqrt(middleHeight * 2 / _g) + fixTime).OnComplete(() =>
                {
                    animator.SetBool(KeyUp, true);
                });
                backVelocity = backDist / (Mathf.Sqrt((height + middleHeight - 0.5f) * 2 / _g));
            }
            else
            {
                DOTween.To(() => { return man2.Y; }, x => man2.Y = x, 0.5f, Mathf.Sqrt(((height - 0.5f) * 2 / _g))).SetEase(Ease.InCubic).SetDelay(fixTime).SetId(gameObject).OnComplete(() =>
                {
                    animator.SetBool(KeyUp, true);
                });
                backVelocity = backDist / (Mathf.Sqrt(((height - 0.5f) * 2 / _g)));
            }
        }
    }

    /// <summary>
    /// Hides any effect still held before asking the scene for a new one.
    /// </summary>
    public void PlaySkill()
    {
        if (effectCtrl != null)
        {
            Debug.LogWarning(" ~~~~~~~~~~~~~~  there are more than one effect at the same time!! ");
            effectCtrl.HideEffect();
        }
        GameManager.Instance.Scene.ShowAtkEffect(this, null, 0f);
    }

    /// <summary>
    /// The release stage sets which StateConfig entry isEndure and isInvincible read.
    /// </summary>
    public void SkillRelease()
    {
        AtkStage = AttackStage.Release;
    }
    public void SkillReleaseEnd()
    {
        AtkStage = AttackStage.After;
    }

    public void ShowTauntMark()
    {
        var health = GetComponentInChildren<PlayerHealth>();
        if (health != null)
        {
            health.SetMark(PlayerHealth.MarkType.Taunt);
        }
    }

    public void HidMark()
    {
        var health = GetComponentInChildren<PlayerHealth>();
        if (health != null)
        {
            health.HideMark();
        }
    }

    /// <summary>
    /// The float cast avoids integer division: 30 of 120 gives 0.25 instead of 0.
    /// </summary>
    public virtual void UpdateHealthBar()
    {
        var health = GetComponentInChildren<PlayerHealth>();
        if (health != null)
        {
            health.UpdateHealthBar(AttrInfo.GetHPCurr() / (float)AttrInfo.GetHPInit());
        }
    }

    /// <summary>
    /// (ATK - DEF) times skill bonus, times 0.9 to 1.1, times crit factor, divided by the skill's
    /// Combo count, floored at 1. ATK 100, DEF 40, bonus 1.5, roll 1.0 and Combo 3 give 30. If DEF
    /// exceeds ATK the result is negative and the floor lifts it to 1.
    /// </summary>
    public virtual int GetDamage(HurtInfo info)
    {
        float damage = info.atk - AttrInfo.GetDEFCurr();
        damage *= info.skillAdd;
        damage *= UnityEngine.Random.Range(0.9f, 1.1f);

        if (info.isCrit)
        {
            float crit;
            // Defence lowers the crit multiplier, but never below 1.2.
            crit = info.CritDamage - AttrInfo.GetDEFCurr() * GameConfig.REDUCE_CRIT_DAMAGE_PRE_DEF;
            if (crit < 1.2f)
            {
                crit = 1.2f;
            }

            damage *= crit;
        }

        damage /= info.aSkillConfig.Combo;

        if (damage <= 1.0f)
        {
            damage = 1.0f;
        }
        return (int)damage;
    }

    /// <summary>
    /// isDie is set first so later BeAttacked and TriggerAnimator calls return at once.
    /// </summary>
    public virtual void DoDie()
    {
        isDie = true;
        StartCoroutine (this.WaitDestroy());

        GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Die);
        AtkInterrupted();
    }

    /// <summary>
    /// AddHP and AddMp both refresh the bar, which shows only HP.
    /// </summary>
    public void AddHP(int hp)
    {
        AttrInfo.AddHp(hp);
        UpdateHealthBar();
        ShowAddHPNumb(hp);
    }

    public void AddMp(int mp)
    {
        AttrInfo.AddMp(mp);
        UpdateHealthBar();
        ShowAddMPNumb(mp);
    }

    /// <summary>
    /// Stores the taunter, lets SetTarget choose, shows the mark and ends the taunt after 12 s via
    /// DisTaunt.
    /// </summary>
    public void BeTaunt(ControllerBase Target)
    {
        TauntedTarget = Target;
        SetTarget();
        ShowTauntMark();
        Invoke("DisTaunt", 12.0f);
    }

    public void DisTaunt()
    {
        HidMark();
        // TargetCtrl is cleared too, so SetTarget starts from no target.
        TargetCtrl = null;
        TauntedTarget = null;
        SetTarget();
    }

    /// <summary>
    /// Order: the endure flag, a character that can't be pushed back, the current attack's
    /// StateConfig, then the Vertigo, Down and Up states. During an attack with no config, endure
    /// is false.
    /// </summary>
    public virtual bool isEndure()
    {
        if (isStateEndure)
        {
            return true;
        }

        if (!AttrInfo.isCanBack())
        {
            return true;
        }

        if (CurrAtkState != "")
        {
            StateConfig state = AttrInfo.GetStateConfig(CurrAtkState, AtkStage);
            if (state != null)
            {
                return state.isEndure == 1;
            }
            else
            {
                return false;
            }
        }

        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        return stateInfo.IsName(VertigoAnim) || stateInfo.IsName(DownAnim) || stateInfo.IsName(UpAnim);
    }

    public virtual bool canFly()
    {
        return true;
    }

    public virtual bool canDown()
    {
        return true;
    }

    /// <summary>
    /// Order: the flag, the Block state, then the current attack's StateConfig; an attack with no
    /// config gives false.
    /// </summary>
    public bool isInvincible()
    {
        if (isInvi)
        {
            return true;
        }

        if (animator.GetCurrentAnimatorStateInfo(0).IsName(BlockAnim))
        {
            return true;
        }

        if (CurrAtkState != "")
        {
            StateConfig state = AttrInfo.GetStateConfig(CurrAtkState, AtkStage);
            if (state != null)
            {
                return state.isInvincible == 1;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    public virtual void EnableInvincible()
    {
        isInvi = true;
    }

    public virtual void DisableInvincible()
    {
        isInvi = false;
    }

    public void EnableEndure()
    {
        isStateEndure = true;
    }

    public void DisableEndure()
    {
        isStateEndure = false;
    }

    void VertigoEnd()
    {
        // Lets the animator leave the Vertigo state.
        animator.SetBool(KeyVertigoTimeout, true);
    }

    void StateEndureEnd()
    {
        isStateEndure = false;
    }

    /// <summary>
    /// +1 pushes toward +x. For Range 1.0 hits the push is away from the hit x, and an equal x
    /// gives -1; other hits push the way the attacker faced.
    /// </summary>
    public int BackDir()
    {
        if (hurtInfo.aSkillConfig.Range == 1.0f)
        {
            var target = hurtInfo.pos.x;
            var dir = target - GetPosition().x;
            return dir < 0 ? 1 : (-1);
        }
        else
        {
            return hurtInfo.faceToRight ? 1 : (-1);
        }
    }

    /// <summary>
    /// Depths must overlap: depths 2.1 and 1.4 allow |dy| up to 1.75. ATK hits also miss a target
    /// more than 2 units behind the attacker. A zero effectPos counts as none.
    /// </summary>
    public bool isInAtkRange(HurtInfo info, Vector2 effectPos = default (Vector2))
    {
        var selfPos = GetPosition();
        var dir = selfPos - (Vector2)info.pos;

        // 非碰撞技能提供弹道特效
        if (!info.aSkillConfig.isATK() && effectPos != Vector2.zero)
        {
            dir = selfPos - effectPos;
        }

        if (Mathf.Abs(dir.y) > (VolumeY + (float)info.volumeY) / 2)
        {
            return false;
        }

        if (info.aSkillConfig.isATK())
        {
            // 闪现技能并没有正常计算位移，这里先忽略掉。
            if ((info.faceToRight && selfPos.x + 2.0f < info.pos.x) || ((!info.faceToRight) && selfPos.x - 2.0f > info.pos.x))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Dead or null targets fail; off-screen targets count only in WorldBoss mode.
    /// </summary>
    public bool isTargetEnable()
    {
        if (TargetCtrl != null)
        {
            if (TargetCtrl.isDie)
            {
                return false;
            }
            if (TargetCtrl.isInScreen())
            {
                return true;
            }
            if (GameManager.Instance.GameType == GameManager.EGameType.WorldBoss)
            {
                return true;
            }
        }

        return false;
    }

    public bool isSelfEnable()
    {
        if (this.isDie == false)
        {
            if (this.isInScreen())
            {
                return true;
            }
            if (GameManager.Instance.GameType == GameManager.EGameType.WorldBoss)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Standing at the same x counts as looking at the target.
    /// </summary>
    public bool isLookAtTarget()
    {
        if (!isTargetEnable())
        {
            return false;
        }

        if (GetPosition().x < TargetCtrl.GetPosition().x)
        {
            if (!FaceToRight)
            {
                return false;
            }
        }
        else if (GetPosition().x > TargetCtrl.GetPosition().x)
        {
            if (FaceToRight)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Takes 100000 HP and sends the Die event, but doesn't set isDie or start the fade here.
    /// </summary>
    public void BeKilled()
    {
        if (isDie)
            return;

        AttrInfo.KillHp(100000);
        UpdateHealthBar();
        GetComponent<BehaviorTree>().SendEvent<object>("OnHurt", TaskTriggerType.Die);
    }

    /// <summary>
    /// Runs once: sets the boss anger display, adds 1 to the animator speed (1 becomes 2) and flips
    /// ghosting, which also shortens GetInterval.
    /// </summary>
    public void StartBallistic()
    {
        if (!isBallistic)
        {
            GameManager.Instance.Scene.gameScenePanel.SetBossAnger(true);
            isBallistic = true;
            AddSpeedPre(1);
            SwitchPower();
        }
    }

    public void SwitchPower()
    {
        // A toggle, so a second call turns ghosting back off.
        SkeletonGhost rm = GetComponent<SkeletonGhost>();
        if (rm != null)
        {
            rm.ghostingEnabled = !rm.ghostingEnabled;
        }
    }

    /// <summary>
    /// Tints the skeleton red for 0.3 s; a new hit restarts the timer.
    /// </summary>
    public void ShowHurtEffect()
    {
        CancelInvoke("HideHurtEffect");
        sAnimator.skeleton.r = 0.7f;
        sAnimator.skeleton.g = 0.0f;
        sAnimator.skeleton.b = 0.0f;
        Invoke("HideHurtEffect", 0.3f);
    }

    void HideHurtEffect()
    {
        sAnimator.skeleton.r = 1f;
        sAnimator.skeleton.g = 1f;
        sAnimator.skeleton.b = 1f;
    }

    /// <summary>
    /// The block effect and BuffAddHP both use restartable Invoke timers, like the hurt tint.
    /// </summary>
    public void ShowBlockEffect()
    {
        AudioTools.instance.GetAudioManager().PlaySE("block", 0f);
        CancelInvoke("HideBlackEffect");
        EffectBlock.SetActive(true);
        Invoke("HideBlackEffect", 0.3f);
    }

    void HideBlackEffect()
    {
        EffectBlock.SetActive(false);
    }

    public void ShowHPEffect()
    {
        CancelInvoke("HideHPEffect");
        BuffAddHP.SetActive(true);
        Invoke("HideHPEffect", 1.5f);
    }

    void HideHPEffect()
    {
        BuffAddHP.SetActive(false);
    }

    /// <summary>
    /// Needs BuffSpeedDown and a skill config. SPDownVal 0.3 lowers speedPre from 1 to 0.7; the
    /// timer restarts on each slowing hit.
    /// </summary>
    public void ShowSPEffect()
    {
        if (BuffSpeedDown == null || hurtInfo.aSkillConfig == null)
        {
            return;
        }

        CancelInvoke("HideSPEffect");
        Invoke("HideSPEffect", hurtInfo.aSkillConfig.SPDownTime);
        if (!isShowSpEffect)
        {
            isShowSpEffect = true;
            BuffSpeedDown.SetActive(true);
            spDownVal = hurtInfo.aSkillConfig.SPDownVal;
            AddSpeedPre(-spDownVal);
        }
    }

    void HideSPEffect()
    {
        isShowSpEffect = false;
        AddSpeedPre(spDownVal);
        BuffSpeedDown.SetActive(false);
    }

    /// <summary>
    /// Adds to the multiplier and applies it at once; Pause can override animator.speed until
    /// Continue.
    /// </summary>
    public void AddSpeedPre(float pre)
    {
        speedPre += pre;
        animator.speed = speedPre;
    }

    /// <summary>
    /// Skips dead and off-screen foes (allowed in WorldBoss), returns null if none qualify, and the
    /// first of equally near foes wins.
    /// </summary>
    public ControllerBase GetNearstEnemy()
    {
        float dis = float.MaxValue;
        ControllerBase nearest = null;

        foreach (ControllerBase ctrl in GameManager.Instance.GetEnemyList(Group))
        {
            if (!ctrl.isSelfEnable())
            {
                continue;
            }
            float thisDis = Vector2.Distance(ctrl.GetPosition(), GetPosition());
            if (thisDis < dis)
            {
                nearest = ctrl;
                dis = thisDis;
            }
        }
        return nearest;
    }

    public bool isHurtState()
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        return stateInfo.IsName(HurtAnim) || stateInfo.IsName(FlyAnim) || stateInfo.IsName(VertigoAnim) || stateInfo.IsName(DownAnim) || stateInfo.IsName(DieAnim);
    }

    /// <summary>
    /// Only the first call saves, so later AI swaps can't replace the default.
    /// </summary>
    public void SaveDefaultAI()
    {
        if (!DefaultAISaved)
        {
            var behavior = gameObject.GetComponent<Behavior>();
            if (behavior != null)
            {
                behaviorTree = behavior.ExternalBehavior;
            }
            DefaultAISaved = true;
        }
    }

    public void SetDefaultAI()
    {
        if (behaviorTree != null)
        {
            var behavior = gameObject.GetComponent<Behavior>();
            if (behavior != null)
            {
                behavior.ExternalBehavior = behaviorTree;
            }
        }
    }
}
