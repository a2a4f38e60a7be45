using UnityEngine;

public enum FSMStateID
{
    /// <summary>
    /// None is 0, the default; later states number upward implicitly, so inserting a member
    /// renumbers all that follow.
    /// </summary>
    None = 0,//无
    WorldMap,//世界地图
    Exercises,//修炼界面
    LuckDraw,//抽卡界面
    SkillsPanel,//技能界面
    EquipPanel,//装备界面
    PlayerPanel,//玩家界面
    MercenaryPanel,//佣兵界面
    ForgePanel,//装备强化界面
    VIPPanel,//VIP界面
    GameAchievement,//成就界面
    TaskPanel,//任务界面
    EnergyPanel,//体力界面
    ShopPanel,//商店界面
    SettingPanel,//设置界面
    EmailPanel,//邮件界面
    PechargeStorePanel,//充值界面
    FightingSpirit,//斗魂界面
    InternalForce,//内功界面
    BattlePanel,//战斗界面
    InstanceZones,//副本界面
    ArenaPanel,//竞技场界面
    SignRewardPanel,//签到界面
    WorldBossPanel,//世界BOSS界面
    MercenaryShop,//黑市界面
    OpenServiceAward,//限时活动界面
    RankPanel,//排行榜界面
    FruitLuckDraw,//果实友情抽卡界面
}
