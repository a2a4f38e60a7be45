/*
 * Drives a player fighter on top of ControllerBase. Each frame, Update reads the virtual joystick
 * and keyboard. In auto mode it hands control to a BehaviorTree. Otherwise it moves and flips the
 * character and chains combo attacks from the current animator state. In PK mode, SetNextAtk and
 * DoAtk choose the next arena skill or a basic attack and set AtkDis to that attack's range. Start
 * launches two coroutines that regenerate mana and HP every two seconds, and FixedUpdate clamps
 * the rigidbody inside the camera's horizontal view. Invincibility is shared state between
 * EnableInvincible, DisableInvincible, StateEnter's down handling and Revive, shown as a looping
 * alpha tween that DisableInvincible rewinds.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Spine;
using System.Collections.Generic;
using DG.Tweening;
using System;
using BehaviorDesigner.Runtime;
using ETCInput = ETCBase.ETCInput;

/// <summary>
/// 玩家角色控制，移动、方向、跳跃、落地、死亡。
/// 状态：待机、移动、跳跃、落地
/// </summary>
[RequireComponent (typeof(SkeletonAnimator))]
[RequireComponent(typeof(Rigidbody2D))]
public class ControllerPlayer : ControllerBase
{
    public GameObject EffectFight;
    private MeshRenderer meshRenderer;//人物图片渲染
    /// <summary>
    /// meshRenderer and block are assigned only in ToWhite, and WhiteToNormal reads both, so
    /// ToWhite has to run before WhiteToNormal.
    /// </summary>
    private MaterialPropertyBlock block;
    /// <summary>
    /// Holds the looping alpha tween created by EnableInvincible, so that DisableInvincible can
    /// rewind it to full opacity.
    /// </summary>
    private Tweener fade;
    protected float walkVelocity = 1;                      // 走路速度         
    protected float AssaultVelocity = 10;                // 冲刺速度
    //连击计数
    [HideInInspector]
    public int curComboCount = 0;
    //是否是自动状态
    private bool isAuto = false;
    /// <summary>
    /// A 1-based cursor over the four arena skill slots. GetEnableIdx wraps it back into 1..4, and
    /// DoAtk advances it after each skill.
    /// </summary>
    protected int ArenaSkillIdx = 0;//玩家奖池技能索引
    /// <summary>
    /// 0 selects the basic Attack; 1 to 4 selects the skill slot that DoAtk passes to DoSkill.
    /// </summary>
    protected int atkIdx = 0;//下次技能
    protected RoleData RoleInfo = null;//角色信息
    /// <summary>
    /// True from EnableInvincible until DisableInvincible. StateEnter reads it so that a repeated
    /// down state does not start a second fade tween.
    /// </summary>
    private bool isDownInvincible = false;
    /// <summary>
    /// awake.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }
    /// <summary>
    /// start.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        // An unrotated transform faces right (LookAtPos uses y = 0 for right), so the flag starts
        // matching it. The two regen coroutines have no stop in this class and run for the
        // object's lifetime.
        FaceToRight = true;
        UpdateManaBar();
        StartCoroutine(ManaBack());
        StartCoroutine(HPBack());
    }
    /// <summary>
    /// 设置自动托管模式
    /// </summary>
    /// <param name="auto"></param>
    public void SetAuto(bool auto)
    {
        // Expects a BehaviorTree component on the same GameObject. The flag and the tree's enabled
        // state change together.
        isAuto = auto;
        if (isAuto)
        {
            this.GetComponent<BehaviorTree>().EnableBehavior();
        }
        else
        {
            this.GetComponent<BehaviorTree>().DisableBehavior();
        }
    }

    /// <summary>
    /// 自动开关
    /// </summary>
    public void SwitchAuto()
    {
        SetAuto(!isAuto);
    }

    /// <summary>
    /// 设置攻击目标
    /// </summary>
    public override void SetTarget()
    {
        // TargetCtrl becomes the result of GetNearstEnemy.
        TargetCtrl = GetNearstEnemy();
    }

    //从争夺场随机技能池里选择技能
    private int GetEnableIdx()
    {
        //争夺场技能池
        if (isAuto == false)
        {
            // Returns -1 when not in auto mode, so in PK a manually controlled player's SetNextAtk
            // always falls back to the basic attack.
            return -1;
        }
        // Finds the first non-zero skill id. The id itself is only used as a flag; if every entry
        // is 0, no arena skill is configured and the method returns -1.
        var skilllist = RoleInfo.GetArenaUsedSkillList();
        int idx = 0;
        foreach (int skill in skilllist)
        {
            if (skill != 0)
            {
                idx = skill;
                break;
            }
        }
        if (idx == 0)
        {
            return -1;
        }

        while (true)
        {
            // Any cursor outside 1..4 wraps to slot 1. For example, after DoAtk moves it from 4 to
            // 5, the next call starts again at slot 1.
            if (ArenaSkillIdx <= 0 || ArenaSkillIdx > 4)
            {
                ArenaSkillIdx = 1;
            }
            // The cursor is 1-based and the list is 0-based. An empty slot advances the cursor.
            // For example, with list {0, 12, 0, 7} and cursor 1, slot 1 is skipped and slot 2 is
            // tested.
            if (skilllist[ArenaSkillIdx - 1] == 0)
            {
                ArenaSkillIdx++;
            }
            else if ((Singleton<GameManager>.Instance.Scene.gameScenePanel as UIGameSceneArena).GetSkillIsEnable(ArenaSkillIdx, Group))
            {
                // The arena panel decides per group whether this slot can be used right now.
                return ArenaSkillIdx;
            }
            else
            {
                // A filled but unusable slot ends the search with -1 instead of trying later
                // slots. The cursor stays put, so the same slot is tested again next time.
                return -1;
            }
        }
    }

    /// <summary>
    /// 设置下次攻击状态
    /// </summary>
    public override void SetNextAtk()
    {
        // In PK the slot comes from GetEnableIdx, and idx - 1 converts it to the arena list's
        // 0-based index. AtkDis takes the chosen skill's Range.
        if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.PK)
        {
            int idx = GetEnableIdx();
            if (idx != -1)
            {
                SkillInfo skill = RoleInfo.GetArenaSkillByIdx(idx - 1);
                AtkDis = skill.GetRoleAskillConfig().Range;
                atkIdx = idx;
            }
            else
            {
                // Fallback: the basic attack's ATK1 config supplies the range, and atkIdx 0 means
                // Attack.
                var config = AttrInfo.GetASkillConfig(ActiveSkillConfig.ATK1);
                AtkDis = config.Range;
                atkIdx = 0;
            }
            return;
        }

        // Outside PK the first releasable skill button wins, checked in order 1 to 4. atkIdx n
        // maps to battle skill index n - 1.
        var Scene = Singleton<GameManager>.Instance.Scene;
        var BtnSkill1 = Scene.BtnSkill1;
        var BtnSkill2 = Scene.BtnSkill2;
        var BtnSkill3 = Scene.BtnSkill3;
        var BtnSkill4 = Scene.BtnSkill4;

        if (BtnSkill1.CanRelease())
        {
            var skillInfo = RoleInfo.GetBattleSkillByIdx(0);
            AtkDis = skillInfo.GetRoleAskillConfig().Range;
            atkIdx = 1;
        }
        else if (BtnSkill2.CanRelease())
        {
            var skillInfo = RoleInfo.GetBattleSkillByIdx(1);
            AtkDis = skillInfo.GetRoleAskillConfig().Range;
            atkIdx = 2;
        }
        else if (BtnSkill3.CanRelease())
        {
            var skillInfo = RoleInfo.GetBattleSkillByIdx(2);
            AtkDis = skillInfo.GetRoleAskillConfig().Range;
            atkIdx = 3;
        }
        else if (BtnSkill4.CanRelease())
        {
            var skillInfo = RoleInfo.GetBattleSkillByIdx(3);
            AtkDis = skillInfo.GetRoleAskillConfig().Range;
            atkIdx = 4;
        }
        else
        {
            var config = AttrInfo.GetASkillConfig(ActiveSkillConfig.ATK1);
            AtkDis = config.Range;
            atkIdx = 0;
        }
    }

    /// <summary>
    /// 攻击
    /// </summary>
    public override void DoAtk()
    {
        // Stops the run animation before acting. ArenaSkillIdx advances after any skill, so the
        // arena rotation moves on to the next slot.
        animator.SetBool(KeyRun, false);
        if (atkIdx == 0)
        {
            Attack();
        }
        else
        {
            DoSkill(atkIdx);
            ArenaSkillIdx++;
        }

        // Recomputes atkIdx and AtkDis immediately, so the choice is always made one attack ahead
        // of use.
        SetNextAtk();
        AtkCount++;
        isAtking = true;
    }

    /// <summary>
    /// 看向某位置
    /// </summary>
    public override void LookAtPos(Vector2 pos)
    {
        // An equal x leaves the facing unchanged. Facing left is a 180-degree turn about y, which
        // mirrors the sprite.
        if (GetPosition().x < pos.x)
        {
            if (!FaceToRight)
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
                FaceToRight = true;
            }
        }
        else if (GetPosition().x > pos.x)
        {
            if (FaceToRight)
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
                FaceToRight = false;
            }
        }
    }

    public override void SetLookAt(bool right)
    {
        // Unlike LookAtPos, this sets the rotation even when the facing already matches.
        if (right)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
            FaceToRight = true;
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
            FaceToRight = false;
        }
    }
    //统计间隔斯时间
    public override float GetInterval()
    {
        // Always returns 0.
        float currInterval = 0;
        return currInterval;
    }
    //玩家每2秒回复精气
    IEnumerator ManaBack()
    {
        // Every 2 seconds, adds GetMPBack() times GetMPInit(), truncated to int. For example, 0.05
        // × 100 = 5 mana, while 0.05 × 30 = 1.5 becomes 1. The wait continues even while dead or
        // paused, so ticks are skipped, not queued.
        while (true)
        {
            if (!isDie && !Singleton<GameManager>.Instance.isPause)
            {
                AttrInfo.AddMp((int)(AttrInfo.GetMPBack() * AttrInfo.GetMPInit()));
                UpdateManaBar();
            }
            yield return new WaitForSeconds(2);
        }
    }

    //玩家每2秒回复生命
    IEnumerator HPBack()
    {
        while (true)
        {
            // Same cadence and truncation as ManaBack, applied to HP and refreshing the health
            // bar.
            if (!isDie && !Singleton<GameManager>.Instance.isPause)
            {
                AttrInfo.AddHp((int)(AttrInfo.GetHPBack() * AttrInfo.GetHPInit()));
                UpdateHealthBar();
            }
            yield return new WaitForSeconds(2);
        }
    }

    public void DoVampire(int dmg)
    {
        // Heals a GetVampireBack() fraction of the damage dealt, truncated. For example, 0.1 × 57
        // = 5.7 gives 5 HP.
        AttrInfo.AddHp((int)(AttrInfo.GetVampireBack() * dmg));
        UpdateHealthBar();
    }

    /// <summary>
    /// 获取角色数据
    /// </summary>
    /// <returns></returns>
    public RoleData GetRoleData()
    {
        return RoleInfo;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Init(RoleData roleData, EGroup group)
    {
        // RoleInfo has to be stored before base.Init, because InitAttrInfo dereferences it. The id
        // and level passed as 0 are ignored by that override.
        RoleInfo = roleData;

        base.Init(0, 0, group);
    }

    public override void InitAttrInfo(int id, int lvl)
    {
        // Ignores id and lvl. Attributes come from the role data and are cast to RoleInfo so that
        // totals can be recomputed.
        AttrInfo = RoleInfo.GetRoleInfo();
        (AttrInfo as RoleInfo).ResetCurrentPro();//根据等级装备属性计算总属性
    }

    /// <summary>
    /// 复活
    /// </summary>
    public void Revive()
    {
        (AttrInfo as RoleInfo).ResetCurrentPro();//根据等级装备属性计算总属性
        animator.Play(IdelAnim);
        UpdateHealthBar();
        UpdateManaBar();
        Singleton<GameManager>.Instance.Scene.CleanSkillCD();
        EnableInvincible();//开始无敌
        // Cancelling first leaves one pending DisableInvincible, so an earlier 3-second down timer
        // cannot end the 5-second revive window early. isDie is cleared last.
        CancelInvoke("DisableInvincible");
        Invoke("DisableInvincible", 5f);//5秒后无敌结束
        isDie = false;
    }

    //受击动作    
    public override void TriggerAnimator(bool block = false)
    {
        // Death is checked before any hurt reaction and skipped entirely in Tutorial mode, where
        // HP at or below zero never kills here.
        if (AttrInfo.GetHPCurr() <= 0 && Singleton<GameManager>.Instance.GameType != GameManager.EGameType.Tutorial)
        {
            isDie = true;
            animator.SetTrigger("Die");
            DoDie();
            return;
        }
        // The SP effect is shown even when endure later suppresses the hurt reaction.
        if (hurtInfo.aSkillConfig.SPDown == 1)
        {
            ShowSPEffect();
        }
        // When this returns, no hurt sound plays and no reaction trigger is set.
        if (isEndure() && !isAtkState())//霸体自身攻击状态不受霸体状态影响
        {
            return;
        }
        AudioTools.instance.GetAudioManager().PlayPlayerHurt(AttrInfo.GetPortrait());
        // Five or more combo hits force a Down reaction, and the counter is reset so the next
        // chain starts over.
        if (ComboHurtCount >= 5)
        {
            hurtInfo.triggerState = TriggerState.Down;
            ComboHurtCount = 0;
        }
        switch (hurtInfo.triggerState)
        {
            case TriggerState.Back://击退
                // This branch is reached while enduring only in an attack state, and then no Back
                // reaction is played at all.
                if (isEndure() == false)
                {
                    if (animator.GetCurrentAnimatorStateInfo(0).IsName(FlyAnim))
                    {
                        isFlyCombo = true;
                        animator.SetTrigger("Fly");
                    }
                    else
                    {
                        animator.SetTrigger("Hurt");
                    }
                }
                break;
            case TriggerState.Down:
                // Each case falls back in the same order: its own reaction if the attributes allow
                // it, then Fly if already airborne, then Hurt.
                if (AttrInfo.isCanDown())
                {
                    animator.SetTrigger("Down");//倒地状态
                }
                else if (animator.GetCurrentAnimatorStateInfo(0).IsName(FlyAnim))
                {
                    isFlyCombo = true;
                    animator.SetTrigger("Fly");
                }
                else
                {
                    animator.SetTrigger("Hurt");//受击状态
                }
                break;
            case TriggerState.Fly:
                if (AttrInfo.isCanFly())
                {
                    // isFlyCombo is true only when the character was already in the fly animation,
                    // marking a juggle.
                    isFlyCombo = animator.GetCurrentAnimatorStateInfo(0).IsName(FlyAnim); ;
                    animator.SetTrigger("Fly");
                }
                else
                {
                    animator.SetTrigger("Hurt");//受击状态
                }
                break;
            case TriggerState.Vertigo:
                if (CanVertigo())
                {
                    // Cancelling restarts the stun timer, so a new stun always lasts its full
                    // VertigoTime from this hit.
                    CancelInvoke("VertigoEnd");
                    Invoke("VertigoEnd", hurtInfo.aSkillConfig.VertigoTime);
                    animator.SetBool(KeyVertigoTimeout, false);
                    animator.SetTrigger("Vertigo");//眩晕状态
                }
                else if (animator.GetCurrentAnimatorStateInfo(0).IsName(FlyAnim))
                {
                    isFlyCombo = true;
                    animator.SetTrigger("Fly");
                }
                else
                {
                    animator.SetTrigger("Hurt");//受击状态
                }
                break;
        }
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public override void DoDie()
    {
        //副本界面假角色按基类死亡处理
        if (this is ControllerBoyFake || this is ControllerGirlFake)
        {
            // Fake characters take the base death path, with no death sound and no win or lose.
            base.DoDie();
            return;
        }

        AudioTools.instance.GetAudioManager().PlayPlayerDie(AttrInfo.GetPortrait());//死亡
        // This controller's group decides the result: an Enemy-group death is a win, and any other
        // group's death is a loss.
        if (Group == EGroup.Enemy)
        {

            Singleton<GameManager>.Instance.Scene.Win();
        }
        else
        {
            Singleton<GameManager>.Instance.Scene.Lose();
        }

    }

    /// <summary>
    /// 更新
    /// </summary>
    protected override void Update()
    {
        // Attack uses GetButton, which is true while held, so it fires every frame. Skills use
        // GetButtonUp, which fires once on release.
        bool normalAtk = ETCInput.GetButton("BtnAtk");
        bool btnSkill1 = ETCInput.GetButtonUp("Skill1");
        bool btnSkill2 = ETCInput.GetButtonUp("Skill2");
        bool btnSkill3 = ETCInput.GetButtonUp("Skill3");
        bool btnSkill4 = ETCInput.GetButtonUp("Skill4");
        float x = ETCInput.GetAxis("Horizontal");
        float y = ETCInput.GetAxis("Vertical");
        //PVE自动停止
        if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.Normal)
        {
            // In Normal mode, any button or stick input cancels auto mode and resets the UI toggle
            // to match.
            if (normalAtk || btnSkill1 || btnSkill2 || btnSkill3 || btnSkill4 || x != 0 || y != 0)
            {
                SetAuto(false);
                Singleton<GameManager>.Instance.Scene.gameScenePanel.SetAutoBtn(false);
            }
        }

        // One state snapshot serves the whole frame. currentSpeed is then zeroed, so only the
        // branches below can set movement.
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);

        //移动速度  
        currentSpeed = Vector2.zero;

        // In auto mode the behaviour tree drives actions. This branch only clears isAtking in idle
        // and blocks combo continuation (KeyAttack 0) in the listed states, then returns before
        // manual input.
        if (isAuto)
        {
            if (info.IsName(IdelAnim))
            {
                isAtking = false;
            }
            //攻击时方向不改变也不改变方向
            if (info.IsName(Attack5Anim) || info.IsName(FlyAnim) || info.IsName(DieAnim) || info.IsName(HurtAnim) || info.IsName(DownAnim) ||
                (!isLookAtTarget() && info.IsName(Attack3Anim)) || (this is ControllerGirl && info.IsName(Attack4Anim)))
            {
                animator.SetInteger(KeyAttack, 0);
            }
            base.Update();

            return;
        }

        // PK returns here, so manual movement and skill input never apply in the arena.
        if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.PK)
            return;
        //受击后速度修改
        UpdateHurtSpeed(info);

        // The joystick direction takes priority, and the keyboard direction below is used only
        // when the joystick gives zero.
        Vector2 dir = new Vector2(x, y).normalized;  //取归一化的方向

        //取键盘移动信息
        float dpx = UnityEngine.Input.GetAxis("Horizontal");
        float dpy = UnityEngine.Input.GetAxis("Vertical");
        // The sorting order set next grows as y falls, so a character lower on screen draws over
        // one higher up. For example, y = 1.5 gives -150 and y = -2 gives 200.
        Vector2 dirDesktop = new Vector2(dpx, dpy).normalized;

        //动态调整人物层级
        GetComponent<Renderer>().sortingOrder = (int)-(GetPosition().y * 100);

        //取得当前角色的下一帧移动量
        if (isFlipEnabled())
        {
            // Free movement happens only in idle or run. Vertical speed is scaled to 70%, so speed
            // 5 with dir (0, 1) gives (0, 3.5).
            currentSpeed = dir * AttrInfo.GetSpeedCurr();
            //键盘移动速度
            if (currentSpeed == Vector2.zero)
            {
                currentSpeed = dirDesktop * AttrInfo.GetSpeedCurr();
            }
            currentSpeed.y *= 0.7f;//走路y速度修改
            animator.SetBool(KeyRun, currentSpeed != Vector2.zero);
            UpdateFlip();
        }

        if (!info.IsName(IdelAnim))
        {
            // Every non-idle state clears the combo request each frame. The blocks below set it
            // back to 1 only inside the window.
            animator.SetInteger(KeyAttack, 0);
        }

        if (info.IsName(Attack1Anim))
        {
            // In the first 20% of an attack the player can still turn. After 60%, if curComboCount
            // has reached the next stage (2 here), KeyAttack 1 requests that stage. For example,
            // at normalizedTime 0.7 with curComboCount 2, Attack2 is queued.
            if (info.normalizedTime < 0.2f)
            {
                UpdateFlip();
            }
            else if (info.normalizedTime > 0.6f && curComboCount == 2)
            {
                animator.SetInteger(KeyAttack, 1);
            }
        }
        else if (info.IsName(Attack2Anim))
        {
            if (info.normalizedTime < 0.2f)
            {
                UpdateFlip();
            }
            else if (info.normalizedTime > 0.6f && curComboCount == 3)
            {
                animator.SetInteger(KeyAttack, 1);
            }
        }
        else if (info.IsName(Attack3Anim))
        {
            if (info.normalizedTime < 0.2f)
            {
                UpdateFlip();
            }
            else if (info.normalizedTime > 0.6f && curComboCount == 4)
            {
                animator.SetInteger(KeyAttack, 1);
            }
        }
        else if (info.IsName(Attack4Anim))
        {
            if (info.normalizedTime < 0.2f)
            {
                UpdateFlip();
            }
            else if (info.normalizedTime > 0.6f && curComboCount == 5)
            {
                animator.SetInteger(KeyAttack, 1);
            }
        }
        else if (info.IsName(Attack5Anim))
        {
            // Attack5 is the last stage, so it only allows early turning and never queues another
            // attack.
            if (info.normalizedTime < 0.2f)
            {
                UpdateFlip();
            }
        }
        else if (this is ControllerBoy && info.IsName(Skill2Anim))
        {
            // The boy's Skill2 can be steered between 20% and 90% of its animation. The keyboard
            // fallback uses a fixed speed of 9, and the y speed is not scaled here.
            if (info.normalizedTime > 0.2f && info.normalizedTime < 0.9f)
            {
                currentSpeed = dir * AttrInfo.GetSpeedCurr();
                if (currentSpeed == Vector2.zero)
                {
                    currentSpeed = dirDesktop * 9;
                }
                UpdateFlip();
            }
        }

        // Only one action is taken per frame, with attack first. Releasing the J key also attacks.
        if (normalAtk || Input.GetKeyUp(KeyCode.J))
        {
            Attack();
        }
        else if (btnSkill1)
        {
            DoSkill(1);
        }
        else if (btnSkill2)
        {
            DoSkill(2);
        }
        else if (btnSkill3)
        {
            DoSkill(3);
        }
        else if (btnSkill4)
        {
            DoSkill(4);
        }
    }
    //玩家主动释放技能
    protected virtual void DoSkill(int idx)
    {
        // In PK the skill fires with no animation-state or enable check. MP is spent, and the
        // arena panel starts the slot's cooldown for this group.
        if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.PK)
        {
            SkillInfo skill = RoleInfo.GetArenaSkillByIdx(idx - 1);//注意角色设置技能索引的问题
            animator.SetTrigger(skill.GetRoleAskillConfig().SkillNumb);
            AttrInfo.KillMp(skill.GetActiveSkillMp());
            (Singleton<GameManager>.Instance.Scene.gameScenePanel as UIGameSceneArena).SetSkillCD(idx, Group);
            UpdateManaBar();
            return;
        }


        // Outside PK the skill needs an allowed animation state and the scene's enable check. The
        // scene then handles its own DoSkill bookkeeping.
        if (CanReleaseSkill() && Singleton<GameManager>.Instance.Scene.isSkillEnable(idx))
        {
            SkillInfo skill = RoleInfo.GetBattleSkillByIdx(idx - 1);//注意角色设置技能索引的问题
            animator.SetTrigger(skill.GetRoleAskillConfig().SkillNumb);
            AttrInfo.KillMp(skill.GetActiveSkillMp());
            Singleton<GameManager>.Instance.Scene.DoSkill(idx);
            UpdateManaBar();
        }
    }
    /// <summary>
    /// 是否可以释放技能
    /// </summary>
    /// <returns></returns>
    public bool CanReleaseSkill()
    {
        // Skills can start from any attack stage, idle, run or hurt, so a skill can interrupt a
        // hurt animation.
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        return info.IsName(Attack1Anim) || info.IsName(Attack2Anim) || info.IsName(Attack3Anim) || info.IsName(Attack4Anim) || info.IsName(Attack5Anim)
            || info.IsName(IdelAnim) || info.IsName(RunAnim) || info.IsName(HurtAnim);
    }
    /// <summary>
    /// 是否是攻击状态
    /// </summary>
    /// <returns></returns>
    private bool isAtkState()
    {
        // True only during the five combo attack states. TriggerAnimator uses this so that endure
        // does not block reactions while attacking.
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        return info.IsName(Attack1Anim) || info.IsName(Attack2Anim) || info.IsName(Attack3Anim) || info.IsName(Attack4Anim) || info.IsName(Attack5Anim);
    }

    //角色变白
    public void ToWhite()
    {
        // Each call builds a new property block, so WhiteToNormal fades whichever block was
        // created last. A fill phase of 1 with a white fill colour paints the sprite white.
        meshRenderer = GetComponent<MeshRenderer>();
        block = new MaterialPropertyBlock();
        int valueId = Shader.PropertyToID("_FillPhase");
        int colorId = Shader.PropertyToID("_FillColor");

        block.SetFloat(valueId, 1);
        block.SetColor(colorId, Color.white);
        meshRenderer.SetPropertyBlock(block);
    }
    //角色复原
    public void WhiteToNormal()
    {
        // Tweens _FillPhase from its current value to 0 over 1.5 seconds. The block is re-applied
        // on every update, because changing the block alone does not reach the renderer.
        DOTween.To(() =>
        {
            return block.GetFloat("_FillPhase");
        },
        x =>
        {
            block.SetFloat("_FillPhase", x);
        }, 0, 1.5f).OnUpdate(() =>
        {
            meshRenderer.SetPropertyBlock(block);
        });
    }

    //刷新血条
    public override void UpdateHealthBar()
    {
        // Skipped when no scene exists, for example before a battle scene is set up.
        if (Singleton<GameManager>.Instance.Scene != null)
        {
            Singleton<GameManager>.Instance.Scene.gameScenePanel.UpdateRoleHP(AttrInfo.GetHPCurr(), AttrInfo.GetHPInit(), Group);
        }
    }
    //刷新蓝条
    public virtual void UpdateManaBar()
    {
        if (Singleton<GameManager>.Instance.Scene != null)
        {
            // Also mirrors current MP into the scene.
            Singleton<GameManager>.Instance.Scene.gameScenePanel.UpdateRoleMP(AttrInfo.GetMPCurr(), AttrInfo.GetMPInit(), Group);
            Singleton<GameManager>.Instance.Scene.SetCurrMP(AttrInfo.GetMPCurr());
        }
    }


    /// <summary>
    /// 挪动限制
    /// </summary>
    protected override void FixedUpdate()
    {
        // Runs base physics first and then clamps. While the start camera is moving, no clamping
        // is applied.
        base.FixedUpdate();
        if (Singleton<GameManager>.Instance.isStartCameraMove)
        {
            return;
        }
        //防止玩家超出左右限制
        float boundZ = (transform.position - Camera.main.transform.position).z;
        // boundZ is the depth from the camera to the character, so viewport x values 0 and 1 map
        // to the world-space left and right screen edges at that depth.
        float min_x = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, boundZ)).x;
        float max_x = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, boundZ)).x;
        //达克王魂再做处理呀
        if (Singleton<GameManager>.Instance.Scene!=null&&Singleton<GameManager>.Instance.Scene.isDarkKing)
        {
            // In the DarkKing scene, the right limit becomes 3 units left of the boss, replacing
            // the screen edge.
            max_x = Singleton<GameManager>.Instance.Boss.GetPosition().x - 3f;
        }
        
        Vector2 v = GetComponent<Rigidbody2D>().position;
        //世界首领下位置不可超过魔王左侧
        if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.WorldBoss)
        {
            // In WorldBoss, x is capped at 7. Characters other than the local player get only this
            // cap, not the screen clamp.
            if (v.x > 7)
            {
                v.x = 7;
            }

            //防止多人副本角色出屏幕
            if (!this.Equals(Singleton<GameManager>.Instance.PlayerCtrl))
            {
                GetComponent<Rigidbody2D>().position = v;
                return; 
            }
        }

        // Clamps x into [min_x, max_x]; y is never changed here.
        if (v.x > max_x)
        {
            v.x = max_x;
        }
        else if (v.x < min_x)
        {
            v.x = min_x;
        }
        GetComponent<Rigidbody2D>().position = v;
    }
    /// <summary>
    /// 攻击
    /// </summary>
    protected virtual void Attack()
    {

    }
    /// <summary>
    /// 更新动画方向
    /// </summary>
    private void UpdateFlip()
    {
        // Joystick and keyboard values are summed. If they cancel out, for example 0.5 and -0.5,
        // the facing stays unchanged.
        float x = ETCInput.GetAxis("Horizontal");
        float dx = UnityEngine.Input.GetAxis("Horizontal");
        if (x + dx > 0)
        {
            gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
            FaceToRight = true;
        }
        else if (x + dx < 0)
        {
            gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
            FaceToRight = false;
        }
    }

    protected bool isFlipEnabled()
    {
        // Turning and free movement are allowed only in idle or run.
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        if (info.IsName(IdelAnim) || info.IsName(RunAnim))
        {
            return true;
        }
        return false;
    }

    IEnumerator SetColorBack()
    {
        // After 0.2 seconds, green and blue return to 1, and red is left as it is.
        yield return new WaitForSeconds(0.2f);
        sAnimator.skeleton.g = 1;
        sAnimator.skeleton.b = 1;
    }

    /// <summary>
    /// 进入状态
    /// </summary>
    /// <param name="stateInfo"></param>
    public override void StateEnter(AnimatorStateInfo stateInfo)
    {
        // Entering Down starts invincibility if it is not already on, and always restarts a
        // 3-second timer. Block returns without running the base state handling.
        if (stateInfo.IsName(DownAnim))
        {
            if (!isDownInvincible)
            {
                EnableInvincible();
            }
            CancelInvoke("DisableInvincible");
            Invoke("DisableInvincible", 3f);

        }
        else if (stateInfo.IsName(BlockAnim))
        {
            return;
        }

        base.StateEnter(stateInfo);
    }

    /// <summary>
    /// 开始战斗
    /// </summary>
    public void StartFight()
    {
        // The fight starts only once the character reaches idle, so it does not cut into an
        // ongoing animation.
        StartCoroutine(DoStartFight());
    }

    IEnumerator DoStartFight()
    {
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        while (true)
        {
            // Polls every 0.1 seconds until idle. It then starts the role's fight timer with
            // UpdateFightTimeEnemy as callback, switches power and triggers the skill-10
            // animation, in that order.
            info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName(IdelAnim))
            {
                RoleInfo.StartFightSys(UpdateFightTimeEnemy);
                SwitchPower();
                animator.SetTrigger(KeySkill10);
                yield break;
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
            }
        }

    }

    /// <summary>
    /// 战意计时结束处理
    /// </summary>
    /// <param name="isEnd"></param>
    private void UpdateFightTimeEnemy(bool isEnd)
    {
        // Ignored once the scene is gone. On end, only the Player group's panel is told the
        // fighting spirit ended, but every group switches power back.
        if (Singleton<GameManager>.Instance.Scene==null)
        {
            return;
        }
        if (isEnd)
        {
            //攻略界面战意减1
            if (Group == EGroup.Player)
            {
                Singleton<GameManager>.Instance.Scene.gameScenePanel.EndFightingSpirit();
            }
            SwitchPower();
        }
    }

    /// <summary>
    /// 设置为无敌状态
    /// </summary>
    public override void EnableInvincible()
    {
        // Yoyos alpha between its current value and 0.4 every 0.5 seconds, forever. Each call
        // replaces fade, so only the newest tween can be rewound by DisableInvincible.
        fade = DOTween.To(() =>
        {
            return sAnimator.skeleton.a; ;
        },
        x =>
        {
            sAnimator.skeleton.a = x;
        }, 0.4f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        isDownInvincible = true;
        base.EnableInvincible();
    }

    /// <summary>
    /// 关闭无敌状态
    /// </summary>
    public override void DisableInvincible()
    {
        if (fade != null)
        {
            // Rewind(true) returns alpha to the tween's start value.
            fade.Rewind(true);
        }
        isDownInvincible = false;
        base.DisableInvincible();
    }

    public override void Continue()
    {
        // The behaviour tree is re-enabled only if auto mode was on, and only when the component
        // exists. The animator's DOTween tweens are then restarted.
        if (isAuto)
        {
            BehaviorTree a = GetComponent<BehaviorTree>();
            if (a != null)
            {
                a.EnableBehavior();
            }
        }
        animator.DORestart();
        AddSpeedPre(0);
    }

    public override void KillHp(int dmg)
    {
        // In PK, once this controller's opponent is dead, incoming damage is ignored. For example,
        // a Player-group controller takes no damage after EnemyPlayerCtrl dies.
        if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.PK && 
            ((Group == EGroup.Player &&
            Singleton<GameManager>.Instance.EnemyPlayerCtrl.isDie) || (Group == EGroup.Enemy &&
            Singleton<GameManager>.Instance.PlayerCtrl.isDie)))
        {
        }
        else
        {
            AttrInfo.KillHp(dmg);
        }
    }
}
