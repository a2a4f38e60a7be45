/*
 * Shows the world boss results screen. Init writes the local damage totals, then asks BatNet for
 * the boss scores with Score as the callback. Score fills in the player's rank, the top damage
 * names, the boss killer and the reward items built by RefreshCurrentReward. Both result buttons
 * go back to the world map.
 */
using UnityEngine;
using System;

public class BossGameOverScore : ButtonInterface
{
    public UILabel[] TopNames;  //伤害排行榜
    public UILabel RankLabel;   //你的排名
    public UILabel AllAtkLabel;  //总伤
    public UILabel MaxAtkCountLabel; //最多连击
    public UILabel MaxAtkLabel; //最高伤害
    public UILabel KillWorldBossPlayerLabel;    //击杀BOSS的玩家
    
    public UIGrid ItemsGrid;
    public Transform Items;

    /// <summary>
    /// 结算数据
    /// </summary>
    public void Init(long allAtk,long maxAtkCount,long maxAtk)
    {
        AllAtkLabel.text = allAtk.ToString();
        MaxAtkCountLabel.text = maxAtkCount.ToString();
        MaxAtkLabel.text = maxAtk.ToString();

        // The labels filled in Score stay unset until this response arrives.
        Singleton<BatNet>.Instance.GetBossScore(Score, true);
    }



    private void Score(ResponsePackage rp)
    {
        BossScores bsc = rp.GetResData<BossScores>();

        RankLabel.text = bsc.cNum + "";
        // Extra name labels beyond the returned ranking show the "无" placeholder.
        for (int i = 0; i < TopNames.Length; i++)
        {
            if(i < bsc.px.Count)
            {
                TopNames[i].text = bsc.px[i].nickName;
            }
            else
            {
                TopNames[i].SetText("无");
            }
            
        }
        KillWorldBossPlayerLabel.text = Singleton<PlayerData>.Instance.boss.GetKiller();
        RefreshCurrentReward(bsc.reward);
    }

    private void RefreshCurrentReward(BossReward rd)
    {
        // Reward ids and counts are parallel string arrays. The loop follows the counts length and
        // parses each pair into an ItemInfo.
        for (int i = 0; i < rd.GetRewardCount().Length; i++)
        {
            GameObject obj = ResourceLoader.CreateCommonObj("LevelRewardItem", ItemsGrid.transform);
            obj.transform.localScale = Vector3.one;
            ItemInfo item = new ItemInfo(int.Parse(rd.GetRewardIds()[i]), int.Parse(rd.GetRewardCount()[i]));

            if (item.GetItemType() == ItemType.EQUIP_CHIP || item.GetItemType() == ItemType.EQUIP)
            {
                // For equipment or chips, a player who is not male gets the item whose id is 78
                // higher.
                if (!Singleton<PlayerData>.Instance.selfData.IsMan())
                {
                    item = new ItemInfo(item.GetId() + 78, item.GetNum());
                }
            }
            obj.GetComponent<LevelRewardItem>().Init(item);
        }
        ItemsGrid.Reposition();
    }

    private void SetTopName()
    {
        for (int i = 0; i < TopNames.Length; i++)
        {
            TopNames[i].text = "未出现";
        }
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "SureBtn":
            case "AgainBtn":
                UILoading.LoadingTo("WorldMap");
                break;
        }
    }


    /// <summary>
    /// 释放已使用的Item
    /// </summary>
    private void DelLevelRewardItems()
    {
        // Passing true includes inactive items.
        LevelRewardItem[] Items = this.Items.GetComponentsInChildren<LevelRewardItem>(true);
        foreach (var item in Items)
        {
            // The items are moved out and deactivated before Destroy, because Destroy only takes
            // effect at the end of the frame. This way they leave the container at once.
            item.transform.SetParent(transform);
            item.gameObject.SetActive(false);
            Destroy(item.gameObject);
        }
    }

}
