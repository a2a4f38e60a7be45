/*
 * Projectile effect whose movement window and speed come from Inspector fields, copied into the
 * base fields before the common Init. It hides when Default ends without an explosion, when Bomb
 * ends, or after ShowTime seconds if still in Default.
 */
using UnityEngine;

/// <summary>
/// 特效控制器
/// </summary>
public class EffectCtrlArrow : EffectController
{
    public float TimeStart = 0;
    public float TimeEnd = 0;
    public float Speed = 0;
    public bool WithBomb = true;
    public float ShowTime = 0;

    private bool isBomb = false;
    /// <summary>
    /// 初始化特效
    /// </summary>
    public override void Init(ControllerBase ctrl, string skillName, bool follow = false)
    {
        // The arrow keeps its own animation speed instead of the owner's.
        isSyncSpeed = false;
        _timeStart = TimeStart;
        _timeEnd = TimeEnd;
        _speed = Speed;
        MoveAble = true;

        // 触发多长时间后，如果还没触发爆炸的话，就隐藏掉
        if(ShowTime > 0)
        {
            Invoke("DoTimeOut", ShowTime);
        }

        base.Init(ctrl, skillName, false);
    }

    /// <summary>
    /// 时间结束
    /// </summary>
    private void DoTimeOut()
    {
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        if (info.IsName("BaseLayer.Default"))
        {
            HideEffect();
        }
    }

    public override void StateExit(AnimatorStateInfo stateInfo)
    {
        // 爆炸动画结束时隐藏掉
        if (stateInfo.IsName("BaseLayer.Default"))
        {
            if(!isBomb)
            {
                HideEffect();
            }
        }
        else if(stateInfo.IsName("BaseLayer.Bomb"))
        {
            HideEffect();
        }
    }

    public void DoBomb()
    {
        if(WithBomb)
        {
            // Marks the explosion so that leaving Default no longer hides the effect.
            isBomb = true;
            animator.SetTrigger("Bomb");
        }
    }

    public override void HideEffect()
    {
        // Cleared so the next use starts without a pending explosion.
        isBomb = false;
        base.HideEffect();
    }
}
