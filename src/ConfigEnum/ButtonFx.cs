using UnityEngine;

//  按钮特效枚举表
public enum ButtonFx
{
    /// <summary>
    /// NO is 0, the default value of an unset ButtonFx field.
    /// </summary>
    NO,//无特效
    ALPHA,//透明特效
    SCALE,//大小缩放特效
}
