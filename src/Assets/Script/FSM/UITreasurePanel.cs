/*
 * Shows the chest slots and picks one chest at a time to play a jump animation. Init rebuilds
 * GameConfig.MAX_CHESTBOX items from PlayerData's list and passes null for slots past its end.
 * FixedUpdate refreshes each chest every physics step and selects a chest to jump. isJump blocks a
 * new pick until RestJump clears it two seconds later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宝箱面板
/// </summary>
public class UITreasurePanel : ButtonInterface
{
    //道具位置
    public Transform Items;

    //道具位置排序
    public UIGrid ItemsGrid;

    //钻石label
    public UILabel DiamonLabel;

    /// <summary>
    /// 宝箱
    /// </summary>
    TreasureItem[] treasureItems;

    /// <summary>
    /// 悬浮宝箱
    /// </summary>
    TreasureItem jumpItem;

    /// <summary>
    /// 是否正在悬浮
    /// </summary>
    bool isJump;

    /// <summary>
    /// 初始化面板
    /// </summary>
    public void Init()
    {
        //先清理
        if (treasureItems != null)
        {
            // Old items are reparented out of the grid before their deferred destruction.
            foreach (TreasureItem t in treasureItems)
            {
                t.transform.SetParent(transform);
                UnityEngine.GameObject.Destroy(t.gameObject);
            }
        }


        List<TreasureInfo> list = Singleton<PlayerData>.Instance.GetTreasureList();
        treasureItems = new TreasureItem[GameConfig.MAX_CHESTBOX];
        for (int i = 0; i < treasureItems.Length; i++)
        {
            GameObject obj = PrefabManager.instance.CreateObject("TreasureItem", Items);
            TreasureItem item = obj.GetComponent<TreasureItem>();
            treasureItems[i] =  item;
            if (i < list.Count)
            {
                // Each chest receives RefreshDiamond so it can update the diamond label itself.
                item.Init(list[i], transform, RefreshDiamond);
            }
            else
            {
                item.Init(null, transform, RefreshDiamond);
            }
        }
        ItemsGrid.Reposition();
    }

    /// <summary>
    /// 刷新钻石数值
    /// </summary>
    void RefreshDiamond()
    {
        DiamonLabel.text = Singleton<PlayerData>.Instance.GetDaimond().ToString();
    }

    private void FixedUpdate()
    {
        if(treasureItems != null)
        {
            // k counts empty slots plus chests in state 5, and j counts empty slots only.
            int k = 0;
            int j = 0;
            for(int i = 0; i < treasureItems.Length; i++)
            {
                treasureItems[i].Refresh();
                if (treasureItems[i].GetInfo() != null)
                {
                    //没有正在进行开启状态的宝箱时悬浮解锁完毕的宝箱
                    if (treasureItems[i].GetInfo().GetState() == 2 && !isJump)
                    {
                        isJump = true;
                        jumpItem = treasureItems[i];
                        StartJump();
                    }
                    //判断解锁完毕的宝箱数量
                    if (treasureItems[i].GetInfo().GetState() == 5)
                    {
                        k++;
                    }
                }
                else
                {
                    j++;
                    k++;
                }
            }
            //3个宝箱都为空 不执行后面
            if (j == 3) return;
            //宝箱都解锁完毕，没有正在进行开启状态的宝箱时随机悬浮一个宝箱
            if (k == 3 && !isJump)
            {
                isJump = true;
                jumpItem = treasureItems[UnityEngine.Random.Range(0,3)];
                while (jumpItem.GetInfo()==null)
                {
                    jumpItem = treasureItems[UnityEngine.Random.Range(0, 3)];
                }
                StartJump();
            }
        }
    }

    /// <summary>
    /// 开始悬浮
    /// </summary>
    void StartJump()
    {
        jumpItem.PlayJump();
        // Invoke schedules RestJump by name two seconds later, which allows the next pick.
        Invoke("RestJump", 2);
    }

    /// <summary>
    /// 重置悬浮
    /// </summary>
    void RestJump()
    {
        isJump = false;
    }

    #region 新手引导
    public void OpenBoxNoviceGuide()
    {
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.OpenBox))
        {
            //1.8秒执行
            Invoke("SetHightLight", 1.8f);
        }
    }

    void SetHightLight()
    {
        NoviceGuide.SetHightLight(treasureItems[0].transform, "点击后，一段时间后可开启宝箱。\n开启宝箱可随机获得各种道具。", -1, true);
    }


    #endregion
}
