/*
 * A monster whose HP reads and damage both go to the shared world boss in PlayerData, so every
 * WBossInfo instance sees the same health.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class WBossInfo : MonsterInfo
{
    //the monster damage that all user do
    public int sumDamage = 0;

    public WBossInfo(int _id, int _lv) : base(_id, _lv)
    {
    }

    public override int GetHPCurr()
    {
        return (int)Singleton<PlayerData>.Instance.boss.GetBossHp();
    }

    public override void KillHp(int damage)
    {
        Singleton<PlayerData>.Instance.boss.AttackBoss(damage);
    }
}
