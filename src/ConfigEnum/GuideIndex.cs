using UnityEngine;

public enum GuideIndex
{
 /// <summary>
 /// Members are numbered implicitly from 0, so inserting one shifts every later value.
 /// </summary>
 Battle,//战斗
 PlayerGuide,//引导npc界面
 Mercenary,//佣兵-位置1
 Exercises,//修炼--
 Skills,//-技能
 Equip,//装备
 Shop,//商城-全部
 FightingSpirit,//斗魂
 InternalForce,//内功
 Task,//任务界面
 Raids,//任务界面的快速扫荡按钮
 AchievementBtn,//成就界面的领取按钮
 Arena,//竞技场按钮
 WorldBOSS,//世界boss界面挑战按钮
 LuckDraw,//抽卡界面单抽按钮
 MercenaryShop,//黑市抽卡按钮
 EquipStrengthen, //装备强化界面
 MercenaryDetail,//佣兵详情界面
 EquipAdvanced,//装备进阶界面
 ExercisesAdvanced,//修炼抽卡按钮
 Revive,//死亡五花界面
 RechargeStore,//充值界面
 OpenBox,//宝箱界面
 BattleSkill,
 EquipUse,
}
