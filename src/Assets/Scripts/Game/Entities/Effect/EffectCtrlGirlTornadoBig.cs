/*
 * Arrow effect that also hides the scene mask whenever it is hidden.
 */
using UnityEngine;

/// <summary>
/// 特效控制器
/// </summary>
public class EffectCtrlGirlTornadoBig : EffectCtrlArrow
{

    public override void HideEffect()
    {
        Singleton<GameManager>.Instance.Scene.HideMask();
        base.HideEffect();
    }
}
