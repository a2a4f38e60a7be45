/*
 * A mercenary controller with three AI styles. Each style sets how far the mercenary may roam from
 * the player, which marker its health display shows, and how it picks a target. Start applies the
 * serialized AI, so FollowDis and the mark match it from the first frame. The id/level Init
 * overload also enables the behaviour tree. The wander helpers choose and check points around the
 * player within FollowDis.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

public class ControllerMer : ControllerBase
{
    public enum MerAI
    {
        Bold,   // 莽夫
        Protect,
        Guerrilla
    }

    public enum EMerType
    {
        Mer1,
        Mer2,
        Boss,
    }

    [HideInInspector] public int Idx;
    /// <summary>
    /// Start overwrites this through SetAI, e.g. the default Bold gives 6.
    /// </summary>
    [HideInInspector] public float FollowDis = 4f;
    [HideInInspector] public MerAI AI = MerAI.Bold;
    [HideInInspector] public EMerType MerType = EMerType.Mer1;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        SetAI(AI);
    }

    public void Init(BaseInfo info, EGroup group,EMerType type)
    {
        base.Init(info, group);
        MerType = type;
    }
    public void Init(int id, int lvl, EGroup group,EMerType type)
    {
        base.Init(id, lvl, group);
        MerType = type;
        GetComponent<BehaviorTree>().EnableBehavior();
    }

    public override void InitAttrInfo(int id, int lvl)
    {
        AttrInfo = new MercenarInfo(id, lvl,1);
    }

    public override void UpdateHealthBar()
    {
        
    }

    public void ChoosePatrolWanderPos()
    {
        // A random point inside a disc of radius FollowDis centred on the player, passed on to
        // CheckWanderPos.
        WanderPos = Random.insideUnitCircle * FollowDis + (Vector2) Singleton<GameManager>.Instance.PlayerCtrl.GetPosition();
        CheckWanderPos();
    }
    public bool isWanderOutFollowDis()
    {
        // True once the player has moved, or FollowDis has shrunk, so that WanderPos lies beyond
        // the follow radius.
        return Vector2.Distance((Vector2) Singleton<GameManager>.Instance.PlayerCtrl.GetPosition(), WanderPos) > FollowDis;
    }

    public void SetAI(MerAI ai)
    {
        AI = ai;
        // Roaming radius per style: Bold 6, Protect 4, Guerrilla 8.
        switch (AI)
        {
            case MerAI.Bold:
                FollowDis = 6f;
                GetComponentInChildren<PlayerHealth>().SetMark(PlayerHealth.MarkType.MerBold);
                break;
            case MerAI.Protect:
                FollowDis = 4f;
                GetComponentInChildren<PlayerHealth>().SetMark(PlayerHealth.MarkType.MerProtect);
                break;
            case MerAI.Guerrilla:
                FollowDis = 8f;
                GetComponentInChildren<PlayerHealth>().SetMark(PlayerHealth.MarkType.MerGuerrilla);
                break;
            default:
                break;
        }
    }

    public override void SetTarget()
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
            default:
                break;
        }
    }

    /// <summary>
    /// A boss, when present, always becomes the target, even over a still-valid one. Otherwise the
    /// current target is kept while valid, and only then replaced by a random enemy. An empty enemy
    /// list leaves TargetCtrl unchanged.
    /// </summary>
    private void SetTargetBold()
    {
        if (Singleton<GameManager>.Instance.Boss != null)
        {
            if(!ReferenceEquals(TargetCtrl,Singleton<GameManager>.Instance.Boss))
            {
                TargetCtrl = Singleton<GameManager>.Instance.Boss;
            }
        }
        else if (!isTargetEnable())
        {
            if (Singleton<GameManager>.Instance.EnemyList.Count != 0)
            {
                var ran = Random.Range(0, Singleton<GameManager>.Instance.EnemyList.Count);
                TargetCtrl = Singleton<GameManager>.Instance.EnemyList[ran];
            }
        }
    }
    /// <summary>
    /// Keeps a valid target that is attacking the player. A valid target that is not is swapped for
    /// the first listed enemy aiming at the player, if any. With no valid target, a random enemy is
    /// picked regardless of whom it attacks.
    /// </summary>
    private void SetTargetProtect()
    {
        if (isTargetEnable())
        {
            if (ReferenceEquals(TargetCtrl.TargetCtrl, Singleton<GameManager>.Instance.PlayerCtrl))
            {
                return;
            }
        }

        if (isTargetEnable())
        {
            foreach (var enemy in Singleton<GameManager>.Instance.EnemyList)
            {
                if (ReferenceEquals(enemy.TargetCtrl, Singleton<GameManager>.Instance.PlayerCtrl))
                {
                    TargetCtrl = enemy;
                    return;
                }
            }
        }

        if (!isTargetEnable() && Singleton<GameManager>.Instance.EnemyList.Count != 0)
        {
            var ran = Random.Range(0, Singleton<GameManager>.Instance.EnemyList.Count);
            TargetCtrl = Singleton<GameManager>.Instance.EnemyList[ran];
        }
    }
    /// <summary>
    /// Mirrors the protect rules, but relative to this mercenary: it sticks with or switches to an
    /// enemy targeting itself. With no valid target, it falls back to a random enemy.
    /// </summary>
    private void SetTargetGuerrilla()
    {
        if (isTargetEnable())
        {
            if (ReferenceEquals(TargetCtrl.TargetCtrl, this))
            {
                return;
            }
        }

        if (isTargetEnable())
        {
            foreach (var enemy in Singleton<GameManager>.Instance.EnemyList)
            {
                if (ReferenceEquals(enemy.TargetCtrl, this))
                {
                    TargetCtrl = enemy;
                    return;
                }
            }
        }

        if (!isTargetEnable() && Singleton<GameManager>.Instance.EnemyList.Count != 0)
        {
            var ran = Random.Range(0, Singleton<GameManager>.Instance.EnemyList.Count);
            TargetCtrl = Singleton<GameManager>.Instance.EnemyList[ran];
        }
    }
}
