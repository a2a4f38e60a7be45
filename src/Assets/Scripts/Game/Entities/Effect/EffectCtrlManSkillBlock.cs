/*
 * Block effect that hides when its animation state exits, unless DoBlock has fired the Block
 * trigger; after that it hides 10 seconds later or when hidden directly.
 */
using UnityEngine;

/// <summary>
/// 汉子防御 特效
/// </summary>
public class EffectCtrlManSkillBlock : EffectController
{
    private bool isDoBlock = false;

    public override void StateExit(AnimatorStateInfo stateInfo)
    {
        if(!isDoBlock)
        {
            HideEffect();
        }
    }

    /// <summary>
    /// 开始播放动画
    /// </summary>
    public void DoBlock()
    {
        isDoBlock = true;
        animator.SetTrigger("Block");
        Invoke("HideSelf", 10);
    }

    public override void HideEffect()
    {
        isDoBlock = false;
        base.HideEffect();
    }

    public void HideSelf()
    {
        isDoBlock = false; 
        HideEffect();
    }
}
