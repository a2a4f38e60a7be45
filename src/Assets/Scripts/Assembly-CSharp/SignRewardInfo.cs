/*
 * Tracks a monthly sign-in reward cycle: the time of the last claim, the index the player may
 * claim (allowSignIndex) and the index reached (currentSignIndex), plus a reward list set
 * separately. A claim is possible only while the two indices match. GetSignReward adds the item to
 * the bag and moves currentSignIndex ahead, and ResetSignReward later brings allowSignIndex level
 * with it to reopen claiming. Both methods persist through BatNet.SaveSignReward.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class SignRewardInfo
{
    private long signRewardTime;
    //keep local list
    private List<ItemInfo> signList;
    private int allowSignIndex = 1;
    private int currentSignIndex = 1;

    private int month = 1;

    public SignRewardInfo(nSignRewardInfo sn)
    {
        signRewardTime = sn.signRewardTime;
        allowSignIndex = sn.allowSignIndex;
        currentSignIndex = sn.currentSignIndex;
        month = sn.month;
    }

    public SignRewardInfo()
    {
        signRewardTime = 0;
        allowSignIndex = 1;
        currentSignIndex = 1;
        month = 1;
    }

    public void SetRewardList(List<ItemInfo> list)
    {
        signList = list;
    }

    public List<ItemInfo> GetRewardList()
    {
        return signList;
    }

    public int GetMonth()
    {
        return month;
    }

    public long GetSignTime()
    {
        return signRewardTime;
    }

    public int GetAllowSignIndex()
    {
        return allowSignIndex;
    }

    public int GetCurrentSignIndex()
    {
        return currentSignIndex;
    }

    /// <summary>
    /// Clears the sign time. If a claim has moved currentSignIndex past allowSignIndex, it advances
    /// allowSignIndex so they match again, wrapping from 30 back to 1. E.g. allow 4 and current 5
    /// become allow 5 and current 5.
    /// </summary>
    public void ResetSignReward()
    {
        signRewardTime = 0;
        if (!AllowGetSignReward())
        {
            allowSignIndex++;
            if (allowSignIndex > 30)
                allowSignIndex = 1;
        }

        Singleton<BatNet>.Instance.SaveSignReward();
    }

    public bool AllowGetSignReward()
    {
        if (allowSignIndex == currentSignIndex)
            return true;
        return false;
    }

    public void GetSignReward(SignRewardItem it)
    {
        Debug.Log(it.GetItemInfo().GetName());
        // The result of the bag's AddItem replaces the item held by the reward slot.
        it.ResetItemInfo(Singleton<PlayerData>.Instance.selfData.bag.AddItem(it.GetItemInfo(), true, false));

        currentSignIndex++;
        // Wraps back to 1 once the index reaches the reward list's Count, so SetRewardList must
        // have been called before a claim.
        if (currentSignIndex >= GetRewardList().Count)
            currentSignIndex = 1;

        signRewardTime = GameTimer.getTime();

        Singleton<BatNet>.Instance.SaveSignReward();
    }
}
