/*
 * Drives one player's world boss session. Construction requests the boss from BatNet, and the
 * reply passes through CheckIn, then the reward list, attack registration and the random player
 * fetch, in that order. The chain ends in the supplied callback with true and "OK", or with false
 * and "DEAD" or "TIME" when entry is refused. During the fight AttackBoss gathers damage locally.
 * Update, once per tick, counts bossTime down and every delayTime ticks sends the batch, replacing
 * the cached boss with the server's reply.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

public class WorldBossInfo
{
    private bool isInit;
    private Action<bool, string> startBoss;
    private ObscuredInt id;
    private BossInfo boss;
    //send time second
    private ObscuredFloat delayTime;
    private ObscuredFloat tempTime;
    private ObscuredInt bossTime;
    private ObscuredLong totalAtk;
    public List<BossReward> bossRewardList;
    private ObscuredLong serverTotalAtk;
    private long maxHurt = 0;

    private ObscuredInt reliveCount = 1;
    private ObscuredFloat worldBossAdd;

    public WorldBossInfo(Action<bool, string> sb)
    {
        this.startBoss = sb;
        delayTime = 5f;
        tempTime = 5f;
        ShowLoading.Soon();
        Singleton<BatNet>.Instance.GetBossInfo(CheckIn, true);
    }

    public long GetBossHp()
    {
        return boss.chp;
    }

    public long GetBossAllHp()
    {
        return boss.hp;
    }

    //return daimen
    public int GetRelivePrice()
    {
        // The price grows with each relive and is capped at 300 before diamond conversion. E.g. a
        // base of 50 would give 50, 100, 150 and so on up to 300.
        int n = GameConfig.RESET_BOSSCD_PRICE * reliveCount;
        if (n > 300) n = 300;
        return (int)GameConfig.GetDaimond(n);
    }

    public void Relive()
    {
        reliveCount++;
    }

    /// <summary>
    /// Adds to a bonus fraction capped at 1. Once the cap is hit it returns false and the value
    /// stays at 1.
    /// </summary>
    public bool AddWorldBossPro(float f)
    {
        worldBossAdd += f;
        if (worldBossAdd > 1)
        {
            worldBossAdd = 1;
            return false;
        }

        return true;
    }

    public float GetWorldBossPro()
    {
        return worldBossAdd;
    }

    public int GetBossLv()
    {
        return boss.lv;
    }

    public string GetKiller()
    {
        return boss.killer.nickName;
    }

    public int GetBossId()
    {
        return boss.id;
    }

    public int GetBossTime()
    {
        return bossTime;
    }

    /// <summary>
    /// totalAtk is the unsent batch that Update clears, while serverTotalAtk is the running total
    /// reported by GetSumHurt. maxHurt keeps the largest single hit.
    /// </summary>
    public void AttackBoss(long ak)
    {
        if (ak > maxHurt)
        {
            maxHurt = ak;
            Debug.Log("reset max hurt = " + maxHurt);
        }
        totalAtk += ak;
        serverTotalAtk += ak;
    }

    /// <summary>
    /// A server total of zero also clears the best hit.
    /// </summary>
    public void SetTotalAtk(long st)
    {
        serverTotalAtk = st;
        if (st == 0)
        {
            maxHurt = 0;
        }
    }

    public long GetSumHurt()
    {
        return serverTotalAtk;
    }

    public long GetMaxHurt()
    {
        return maxHurt;
    }

    private void CheckIn(ResponsePackage rp)
    {
        ShowLoading.Reset();
        boss = rp.GetResData<BossInfo>();
        int overTime = 0;
        // A negative elapsed time becomes overTime and later the bossTime countdown. Otherwise
        // overTime stays 0.
        int useTime = GameTimer.ComputeUseTime(long.Parse(boss.startTime));
        if (useTime < 0)
        {
            overTime = Math.Abs(useTime);
        }

        // A live boss within 300 seconds moves on to the reward request. A dead boss reports
        // "DEAD" before time is considered, and anything else reports "TIME".
        if (overTime <= 300 && boss.chp > 0)
        {
            Singleton<BatNet>.Instance.GetBossReward(GetReward);
            bossTime = overTime;
        }
        else if(boss.chp <= 0)
        {
            startBoss(false, "DEAD");
        }
        else
        {
            startBoss(false, "TIME");
        }
    }

    private void StartBoss(ResponsePackage rp)
    {
        Singleton<BatNet>.Instance.GetRandomPlayer(GetRandomPlayer, 3);
    }

    private void GetRandomPlayer()
    {
        Singleton<PlayerData>.Instance.isAtkBoss = true;
        startBoss(true, "OK");
    }

    private void GetReward(ResponsePackage rp)
    {
        bossRewardList = rp.GetResData<List<BossReward>>();
        Debug.Log("bossrelristj ls =============================== " + bossRewardList.Count);
        Singleton<BatNet>.Instance.InitAttackBoss(StartBoss, new object[] { boss.id, Singleton<PlayerData>.Instance.pids, Singleton<PlayerData>.Instance.selfData.GetNickName(), 0 });
    }

    /// <summary>
    /// Applies time that passed while the game was paused: the boss countdown drops and the sync
    /// timer advances, so the next Update may send at once.
    /// </summary>
    public void TimeReset(int timeDiff)
    {
        bossTime = bossTime - timeDiff;
        tempTime = (float)tempTime + timeDiff;
    }

    public void Update()
    {
        //moster time calc
        bossTime--;
        if (bossTime < 0)
        {
            bossTime = 0;
        }
        //attack sync
        tempTime++;
        // tempTime starts at delayTime (5) in the constructor, so the first Update already sends a
        // batch.
        if ((float)tempTime >= (float)delayTime)
        {
            tempTime = 0;
            // The batch is read and cleared before sending, so hits that land afterwards go into
            // the next batch.
            long temp = totalAtk;
            totalAtk = 0;
            Debug.Log("atack bosese  " + temp);
            Singleton<BatNet>.Instance.AttackBoss(BossInfo, temp);
        }
    }

    public BossInfo GetWorldBoss()
    {
        return boss;
    }

    private void BossInfo(ResponsePackage rp)
    {
        boss = rp.GetResData<BossInfo>();
    }
}
