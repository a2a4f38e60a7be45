/*
 * Drives a skill effect spawned for an owning controller. Init records the owner, its hurt info
 * for the named skill and its facing, turns the effect to match, and may start a periodic area
 * attack. Update mirrors the owner's animation speed, hides the effect when a non-player owner is
 * hurt, and works out a horizontal speed that FixedUpdate applies to the Rigidbody2D. A following
 * effect is instead pinned to the owner's position in FixedUpdate. SkillStart, SkillEnd and the
 * animator state callbacks drive the scene mask, damage timing and hiding, and HideEffect
 * deactivates the object and clears the owner's effectCtrl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 特效控制器
/// </summary>
public class EffectController : MonoBehaviour, IStateChange
{
    BaseBehaviour BaseSmb;
    [HideInInspector]
    public ControllerBase Ctrl;
    [HideInInspector]
    public string SkillName;
    private ControllerBase.HurtInfo info;
    public bool isRangeAtk = false;
    /// <summary>
    /// When set, the effect stays up after a non-player owner enters a hurt state; otherwise Update
    /// hides it.
    /// </summary>
    public bool isDura = false;
    public bool isSyncSpeed = true;
    /// <summary>
    /// When set, the sorting order is derived from the y position.
    /// </summary>
    public bool isDynaLayer = false;

    [HideInInspector]
    public Animator animator = null;

    /// <summary>
    /// Worked out in Update and applied as velocity in FixedUpdate; reset to zero every frame.
    /// </summary>
    private Vector2 currentSpeed = Vector2.zero;

    /// <summary>
    /// _timeStart and _timeEnd bound, in normalized time of the Default state, the window in which
    /// the effect moves at _speed.
    /// </summary>
    [HideInInspector]
    public float _timeStart = 0;
    [HideInInspector]
    public float _timeEnd = 0;
    [HideInInspector]
    public float _speed = 0;
    [HideInInspector]
    public bool MoveAble = false;

    bool isFollow = false;

    /// <summary>
    /// Captured at Init, so the movement direction does not follow later turns of the owner.
    /// </summary>
    bool isToRight = false;
    private bool isSkillStart = false;
    protected bool isSkillEnd = false;

    protected virtual void Start()
    {
        // animator is first assigned here, so an Init that runs before Start finds it null and
        // leaves the behaviour link to this method.
        animator = GetComponent<Animator>();
        BaseSmb = animator.GetBehaviour<BaseBehaviour>();
        BaseSmb.BaseMb = this;
    }

    /// <summary>
    /// 初始化特效
    /// </summary>
    public virtual void Init(ControllerBase ctrl, string skillName, bool follow = false)
    {
        Ctrl = ctrl;
        info = Ctrl.GetHurtInfo(skillName);
        isToRight = Ctrl.FaceToRight;
        SkillName = skillName;
        isFollow = follow;
        isSkillStart = false;
        isSkillEnd = false;

        // 根据攻击区域，判断是否应该伤害
        if(isRangeAtk)
        {
            StartCoroutine(DoRangeATK());
        }

        // Players and non-players use opposite rotations for the same facing: a player facing
        // right keeps 0 degrees, a non-player facing right is turned 180 degrees about Y.
        if (ctrl is ControllerPlayer)
        {
            if(Ctrl.FaceToRight)
            {
                gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
            }
        }
        else
        {
            if(Ctrl.FaceToRight)
            {
                gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }

        if (animator != null)
        {
            BaseSmb = animator.GetBehaviour<BaseBehaviour>();
            BaseSmb.BaseMb = this;
        }

        if(isDynaLayer)
        {
            // Example: y = 0.5 gives order 1 - 50 = -49, and y = -2 gives 201, so effects lower on
            // screen draw on top.
            GetComponent<Renderer>().sortingOrder = (int)(1 - GetPosition().y * 100);
        }
    }

    public void Init(ControllerBase ctrl, string skillName, float start, float end, float speed)
    {
        _timeStart = start;
        _timeEnd = end;
        _speed = speed;
        MoveAble = true;

        Init(ctrl, skillName, false);
    }
    // Update is called once per frame
    void Update()
    {
        // This local holds the animator state and shadows the hurt-info field of the same name.
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);

        // 默认没有位移
        currentSpeed = Vector2.zero;

        if (Ctrl != null && isSyncSpeed)
        {
            animator.speed = Ctrl.animator.speed;
        }

        if (!isDura && Ctrl != null && Ctrl.isHurtState())
        {

            if (!(Ctrl is ControllerPlayer))
            {
                HideEffect();
            }
        }

        if(!MoveAble)
        {
            return;
        }

        // Example: _speed 10, owner facing left, animator speed 0.5 and normalized time 0.3 inside
        // a 0.2 to 0.6 window give x = 10 * -1 * 0.5 = -5; outside the window the speed stays
        // zero.
        if (info.IsName("BaseLayer.Default"))
        {
            if (info.normalizedTime > _timeStart && info.normalizedTime < _timeEnd)
            {
                currentSpeed.x = _speed * (isToRight ? 1 : -1) * animator.speed;
            }
        }
    }

    protected virtual void FixedUpdate()
    {
        if (isFollow)
        {
            // Same mapping as Init: true for a player facing right or a non-player facing left,
            // both of which use 0 degrees.
            if (Ctrl.FaceToRight == (Ctrl is ControllerPlayer))
            {
                gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
            }

            GetComponent<Rigidbody2D>().position = Ctrl.GetPosition();

            if (isDynaLayer)
            {
                GetComponent<Renderer>().sortingOrder = (int)(1 - GetPosition().y * 100);
            }

        }
        else
        {
            if(!MoveAble)
            {
                return;
            }

            // The effect stops as soon as Update leaves the movement window, because currentSpeed
            // is then zero.
            GetComponent<Rigidbody2D>().velocity = currentSpeed;
        }
    }


    public ControllerBase.HurtInfo GetHurtInfo()
    {
        return info;
    }

    /// <summary>
    /// 开始
    /// </summary>
    public virtual void SkillStart()
    {
        Singleton<GameManager>.Instance.Scene.ShowMask();
        isSkillStart = true;
    }

    /// <summary>
    /// 攻击结束
    /// </summary>
    public virtual void SkillEnd()
    {
        Singleton<GameManager>.Instance.Scene.HideMask();
        isSkillEnd = true;
    }

    /// <summary>
    /// 爆炸
    /// </summary>
    public void SkillBomb()
    {
        AttackAll(false);
        TauntAll();
    }
    /// <summary>
    /// Hits every 0.1 s once isSkillStart is set, then once more with lastATK after isSkillEnd;
    /// deactivating the object stops this coroutine, so that last hit needs the object to still be
    /// active.
    /// </summary>
    IEnumerator DoRangeATK()
    {
        while(true)
        {
            if(isSkillStart)
            {
                AttackAll(false);
            }

            // 开始每0.1秒进行一次处理
            yield return new WaitForSeconds(0.1f);

            if (isSkillEnd)
            {
                break;
            }
        }

        AttackAll(true);
    }

    public void TauntAll()
    {
        if (Ctrl is ControllerPlayer)
        {
            ControllerBase.HurtInfo dinfo = GetHurtInfo();
            foreach (var item in Singleton<GameManager>.Instance.GetEnemyList(Ctrl.Group))
            {
                if(Vector2.Distance(GetComponent<Rigidbody2D>().position, item.GetPosition()) <= dinfo.aSkillConfig.Range)
                {
                    item.BeTaunt(Ctrl);
                }
            }
        }
    }

    public void AttackAll(bool lastATK) {
        if (Ctrl is ControllerPlayer)
        {
            ControllerBase.HurtInfo dinfo = GetHurtInfo();
            // The last hit picks the reaction: Fly for the PlayerMan portrait using Skill9, Down
            // in every other case.
            if(lastATK)
            {
                // 最后一击，对需要击倒的角色进行处理
                if(Ctrl.AttrInfo.GetPortrait() == "PlayerMan" && SkillName == ActiveSkillConfig.Skill9)
                {
                    dinfo.triggerState = ControllerBase.TriggerState.Fly;
                }
                else
                {
                    dinfo.triggerState = ControllerBase.TriggerState.Down;
                }
                
            }

            bool isBack = false;
            foreach (var item in Singleton<GameManager>.Instance.GetEnemyList(Ctrl.Group))
            {
                // The range test is inclusive, and isBack is true when the enemy is to the right
                // of the effect.
                if (Vector2.Distance(GetComponent<Rigidbody2D>().position, item.GetPosition()) <= dinfo.aSkillConfig.Range)
                {
                    if (GetComponent<Rigidbody2D>().position.x < item.GetPosition().x)
                    {
                        isBack = true;
                    }
                    else
                    {
                        isBack = false;
                    }
                    Ctrl.ComboHurtCount = 0;
                    item.BeAttacked(dinfo, item.GetComponent<BoxCollider2D>().bounds.center, isBack);
                }
            }
        }
    }

    /// <summary>
    /// 状态进入触发
    /// </summary>
    /// <param name="stateInfo"></param>
    public virtual void StateEnter(AnimatorStateInfo stateInfo)
    {
        GetComponent<SkeletonAnimator>().skeleton.a = 1.0f;
    }

    public virtual void StateExit(AnimatorStateInfo stateInfo)
    {
        HideEffect();
    }

    public virtual void HideEffect()
    {
        GetComponent<SkeletonAnimator>().skeleton.a = 0.0f;
        // Balances a ShowMask from SkillStart that never reached SkillEnd, so the mask does not
        // stay on screen.
        if (isSkillStart && !isSkillEnd)
        {
            Singleton<GameManager>.Instance.Scene.HideMask();
            isSkillEnd = true;
        }
        Ctrl.effectCtrl = null;

        gameObject.SetActive(false);// 技能结束关闭
    }

    public Vector2 GetPosition()
    {
        if(GetComponent<Rigidbody2D>() != null)
        {
            return GetComponent<Rigidbody2D>().position;
        }
        else
        {
            return Vector2.zero;
        }
    }
}
