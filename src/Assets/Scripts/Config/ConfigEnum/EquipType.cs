/// <summary>
/// 装备类型
/// </summary>
public enum EquipType
{
    /// <summary>
    /// Numbering starts at 1, so 0 is not a valid equipment type.
    /// </summary>
    WEAPON = 1,//武器
    HELM,//头盔
    ARMOUR,//护甲
    LEG,//裤子
    TORQUE,//项链
    RING,//戒指
}
