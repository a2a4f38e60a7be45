/*
 * Applies the result of sweeping a level and shows it in a popup. Init counts the sweep toward
 * tasks, adds a rush count for hard levels, spends the level's energy, adds the gold reward and a
 * possible chest, lists the level's awards, tweens the panel in and saves level and player data.
 * SureBtn tweens the panel out and hides it once the tween completes.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MopupUI : ButtonInterface
{
    public UIGrid grid;
    public UILabel goldNum;
    public BoxPanel SetBoxPanel;
    System.Action back;
    public void Init(LevelInfo info, System.Action bk)
    {
        if (info.GetLevelType() == LevelType.NORMAL)
        {
            Singleton<PlayerData>.Instance.AddTaskCondition((int)Task_ConditionType.MOP_UP_LEVEL_COUNT, 1);
        }
        else if (info.GetLevelType() == LevelType.HARD)
        {
            info.AddRushCount();
            Singleton<PlayerData>.Instance.AddTaskCondition((int)Task_ConditionType.MOP_UP_CHALLENGE_LEVEL, 1);
        }
        back = bk;
        // Starting at zero scale lets the DOScale tween at the end of Init grow the panel to full
        // size.
        transform.localScale = Vector3.zero;
        Singleton<PlayerData>.Instance.GetPowerInfo().UsePower(info.GetEnergy());
        goldNum.text = info.GetGoldReward() + "";
        Singleton<PlayerData>.Instance.AddGold(info.GetGoldReward());
        while (grid.transform.childCount > 0)
        {
            Transform child = grid.transform.GetChild(0);
            child.parent = null;
            Destroy(child.gameObject);
        }
        TreasureInfo ti = Singleton<PlayerData>.Instance.AddChestBox();
        // A null result from AddChestBox hides the chest panel.
        if (ti != null)
        {
            SetBoxPanel.Init(ti);
            SetBoxPanel.gameObject.SetActive(true);
        }
        else
        {
            SetBoxPanel.gameObject.SetActive(false);
        }
        List<ItemInfo> items = info.GetGameAward();
        for (int i = 0; i < items.Count; i++)
        {
            var item = PrefabManager.instance.CreateObject("LevelRewardItem", grid.transform);
            item.SetActive(true);
            item.GetComponent<LevelRewardItem>().Init(items[i]);
        }
        grid.Reposition();
        transform.DOScale(Vector3.one, .2f).SetEase(Ease.OutBack);
        Singleton<BatNet>.Instance.SaveLevels();
        Singleton<BatNet>.Instance.SavePlayerData();
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "SureBtn":
                transform.DOScale(Vector3.zero, .2f).SetEase(Ease.OutBack).OnComplete(dis);
                // The callback runs at once, not after the closing tween finishes.
                back();
                break;
        }
    }

    void dis()
    {
        gameObject.SetActive(false);
    }
}
