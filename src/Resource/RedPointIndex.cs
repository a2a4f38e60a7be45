using UnityEngine;

public enum RedPointIndex
{
    /// <summary>
    /// Implicit values from Player 0 to OpenService 20; inserting a member shifts later ones.
    /// </summary>
    Player,//玩家卡
    Equip,//装备
    Exercises,//修炼
    Skills,//技能
    FightingSpirit,//斗魂
    InternalForce,//内功
    Mercenary,//佣兵
    Task,//任务
    PechargeStore,//充值
    Achievement,//成就
    Setting,//设置
    SignReward,//签到
    Email,//邮件
    MercenaryShop,//黑市
    Shop,//商店
    LuckDraw,//抽卡
    Battle,//战斗界面
    Arena,//竞技场
    WorldBoss,//世界BOSS
    Raids,//扫荡
    OpenService,//限时更新
}
