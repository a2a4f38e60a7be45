using UnityEngine;

/// <summary>
/// 物品类型
/// </summary>
public enum ItemType
{
    /// <summary>
    /// Explicit values 1 to 18 with no gaps; 0 names no item type.
    /// </summary>
    SKILL_STONE = 1,//技能石
    MOP_UP = 2,//扫荡卷
    GOLD_ITEM = 3,//点金手
    EQUIP_UP = 4,//装备提升物品（进度石）
    EQUIP_ADD = 5,//装备强化物品（强化石）
    RE_POWER = 6,//重置体力卷
    EXERCISE = 7,//修为完整卡片
    EXERCISE_CHIP = 8,//修为碎片
    MERCENARY = 9,//佣兵完整卡片
    MERCENARY_CHIP = 10,//佣兵碎片
    EQUIP = 11,//装备完整卡片
    EQUIP_CHIP = 12,//装备碎片
    GOLD = 13,//金币
    DAIMOND = 14,//钻石
    FIGHTSOURCE = 15,//战魂
    FORCE = 16,//功勋
    POWER = 17,//体力
    VS_MONEY = 18,//竞技场货币
}
