/*
 * Runs a three-tab task screen from PlayerData. Init closes the task guide, resets the tab sprites
 * and btnIndex, sets the red dots, selects tab 2, and shows liveness and the chest states.
 * SetSelectButton moves the tab highlight, and ChangeItems rebuilds the task rows for TaskType
 * btnIndex + 1 under one of two containers. Rows call GetTaskReward when a reward is claimed,
 * which re-runs the same refresh chain. Chest buttons go through GetTaskBox, which stores reward
 * items that ShowGetItem presents one at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 任务面板
/// </summary>
public class UITaskPanel : ButtonInterface
{
    /// <summary>
    /// 大类按钮
    /// </summary>
    public UISprite[] Btns;

    /// <summary>
    /// 任务条预设
    /// </summary>
    public GameObject TaskItem;

    /// <summary>
    /// 任务条存放父物体
    /// </summary>
    public Transform TaskItems;

    /// <summary>
    /// 任务条存放父物体GRID
    /// </summary>
    public UIGrid TaskItemsGrid;

    /// <summary>
    /// 任务条滑动条
    /// </summary>
    public UIScrollBar TaskItemBar;

    /// <summary>
    /// Visible only on tab 2; the other tabs show TaskItem instead.
    /// </summary>
    public GameObject DailyTask;

    /// <summary>
    /// 日常任务存放父物体
    /// </summary>
    public Transform DailyTaskTaskItems;

    /// <summary>
    /// 日常任务存放父物体GRID
    /// </summary>
    public UIGrid DailyTaskTaskItemsGrid;

    /// <summary>
    /// 任务条滑动条
    /// </summary>
    public UIScrollBar DailyTaskTaskItemBar;

    /// <summary>
    /// 活跃度滑动条
    /// </summary>
    public UISprite ActiveFilledSprite;

    /// <summary>
    /// 活跃度数值
    /// </summary>
    public UILabel ActiveLabel;

    ///<summary>任务类别大图标红点提示</summary>
    public GameObject[] RedPoints;

    /// <summary>
    /// 活跃度宝箱标志
    /// </summary>
    public GameObject[] BoxLights;

    /// <summary>
    /// 活跃度宝箱 打开
    /// </summary>
    public GameObject[] BoxOpens;

    /// <summary>
    /// 活跃度宝箱 关闭
    /// </summary>
    public UISprite[] BoxSprites;

    /// <summary>
    /// 返回
    /// </summary>
    Action backAction;

    List<TaskConfig>[] taskList;

    /// <summary>
    /// 奖励物品
    /// </summary>
    List<ItemInfo> items;

    /// <summary>
    /// 道合预览界面
    /// </summary>
    EquipCompose compose;

    /// <summary>
    /// 按钮标识
    /// </summary>
    int btnIndex = -1;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(Action back)
    {
        //如果引导还有任务打开团的话则关闭tab引导上面的高亮效果
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Task))
        {
            Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.Task);
        }
        //检查任务第一个任务引导
        Singleton<PlayerData>.Instance.CheckTask();
        //重置所有按钮
        for (int i = 0; i < Btns.Length; i++)
        {
            Btns[i].spriteName = "noimage";
        }
        // Resetting to -1 keeps SetSelectButton(2) below from being skipped as a reselection when
        // the panel reopens on tab 2.
        btnIndex = -1;
        //设置小红点
        SetRedPoints();
        //设置回调
        backAction = back;
        //设置主线任务选中
        SetSelectButton(2);
        //设置活跃度
        ActiveFilledSprite.fillAmount = Singleton<PlayerData>.Instance.GetTaskLiveness() / 100f;
        ActiveLabel.text = Singleton<PlayerData>.Instance.GetTaskLiveness().ToString();
        //设置活跃度宝箱
        SetBoxLight();
    }

    /// <summary>
    /// 设置选中
    /// </summary>
    /// <param name="i"></param>
    public void SetSelectButton(int i)
    {
        // A reselection or an out-of-range index is ignored, so the rows are not rebuilt.
        if (i == btnIndex || i < 0 || i >= Btns.Length)
        {
            return;
        }
        //如果之前选中*恢复
        if (btnIndex >= 0 && btnIndex < Btns.Length)
        {
            Btns[btnIndex].spriteName = "noimage";
        }
        Btns[i].spriteName = "skillsBtn";

        btnIndex = i;
        ChangeItems();
    }
     
    public void ChangeItems()
    {
        
        // Both scroll bars return to 0 so the new list starts at its beginning.
        TaskItemBar.value = 0;
        DailyTaskTaskItemBar.value = 0;
        Transform parent;
        UIGrid grid;
        // Tab 2 uses the daily container and grid; tabs 0 and 1 share the other container.
        if (btnIndex == 2)
        {
            parent = DailyTaskTaskItems;
            grid = DailyTaskTaskItemsGrid;
            DailyTask.SetActive(true);
            TaskItem.SetActive(false);
        }
        else
        {
            parent = TaskItems;
            grid = TaskItemsGrid;
            DailyTask.SetActive(false);
            TaskItem.SetActive(true);
        }
        // The search includes the container itself and inactive children; the container, named
        // "TaskItems", is kept. The others are reparented before Destroy, because Unity defers
        // destruction to the end of the frame and the grid would otherwise still lay them out.
        Transform[] ts = parent.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in ts)
        {
            if (t.name != "TaskItems")
            {
                t.SetParent(transform);
                Destroy(t.gameObject);
            }
        }
        // The tab index is offset by one into the TaskType value. Example: tab 0 requests
        // (TaskType)1.
        List<TaskInfo> list = Singleton<PlayerData>.Instance.GetTaskByType((TaskType)(btnIndex + 1));
        for (int i = 0; i < list.Count; i++)
        {
            GameObject item = PrefabManager.instance.CreateObject("TaskItem", parent);
            item.SetActive(true);
            // Each row is given GetTaskReward as its claim callback.
            item.GetComponent<TaskItem>().Init(list[i], GetTaskReward);
        }
        grid.Reposition();
    }


    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="inf"></param>
    void GetTaskReward(TaskInfo inf)
    {
        // A null task skips the claim and sound but still refreshes the rows, red dots, liveness
        // and chests.
        if (inf != null)
        {
            inf.GetReward();
            AudioTools.instance.GetAudioManager().PlaySE("TaskCompletion", 0f);
        }
        ChangeItems();
        SetRedPoints();
        //设置活跃度
        ActiveFilledSprite.fillAmount = Singleton<PlayerData>.Instance.GetTaskLiveness() / 100f;
        ActiveLabel.text = Singleton<PlayerData>.Instance.GetTaskLiveness().ToString();
        SetBoxLight();
    }
    /// <summary>
    /// 按钮点击
    /// </summary>
    /// <param name="n"></param>
    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {

            //主线任务
            case "MainTaskBtn":
                SetSelectButton(0);
                break;

            //副线任务
            case "FeederTaskBtn":
                SetSelectButton(1);
                break;

            //日常
            case "DailyTaskBtn":
                SetSelectButton(2);
                break;

            //完成任务按钮
            case "DoneBtn":
                // This button only plays the sound and refreshes the red dots; rewards go through
                // GetTaskReward.
                AudioTools.instance.GetAudioManager().PlaySE("TaskCompletion", 0f);
                SetRedPoints();
                Debug.Log("完成" + n.GetComponentInParent<TaskItem>().GetInfo().GetDescribe());
                break;

            //领取按钮
            case "ReceiveBtn":
                Debug.Log("领取");
                break;


            //返回按钮
            case "BackBtn":
                if (backAction != null)
                {
                    backAction();
                }
                break;


            //活跃度宝箱1
            case "Box1":
                Debug.Log("活跃度宝箱1");
                GetTaskBox(0);
                break;

            //活跃度宝箱2
            case "Box2":
                Debug.Log("活跃度宝箱2");
                GetTaskBox(1);
                break;

            //活跃度宝箱3
            case "Box3":
                GetTaskBox(2);
                Debug.Log("活跃度宝箱3");
                break;

            //活跃度宝箱4
            case "Box4":
                GetTaskBox(3);
                Debug.Log("活跃度宝箱4");
                break;

        }
    }

    /// <summary>
    /// 领取bo箱
    /// </summary>
    /// <param name="i"></param>
    void GetTaskBox(int i)
    {
        // Three outcomes: claimable opens the chest and shows its rewards; otherwise a true state
        // entry means already opened; otherwise liveness is too low.
        if (Singleton<PlayerData>.Instance.CheckAllowGetTaskBox(i))
        {
            // The reward list is kept in a field because ShowGetItem consumes it across several
            // callbacks.
            items = Singleton<PlayerData>.Instance.GetTaskBoxReward(i);
            if (items != null)
            {
                ShowGetItem();
            }
            SetBoxLight();
        }
        else if (Singleton<PlayerData>.Instance.GetTaskBoxState()[i])
        {
            TipTools.ShowTip("已领取", 1f);
        }
        else
        {
            TipTools.ShowTip("未达到活跃度", 1f);
        }
    }

    /// <summary>
    /// 设置宝箱是否可以领取
    /// </summary>
    void SetBoxLight()
    {
        // A claimable chest is lit. Otherwise the state array chooses between the opened object
        // and the closed sprite, so BoxOpens and BoxSprites must be as long as BoxLights.
        for (int i = 0; i < BoxLights.Length; i++)
        {
            if (Singleton<PlayerData>.Instance.CheckAllowGetTaskBox(i))
            {
                BoxLights[i].SetActive(true);
            }
            else
            {
                BoxLights[i].SetActive(false);
                if (Singleton<PlayerData>.Instance.GetTaskBoxState()[i])
                {
                    BoxOpens[i].SetActive(true);
                    BoxSprites[i].enabled = false;
                }
                else
                {
                    BoxOpens[i].SetActive(false);
                    BoxSprites[i].enabled = true;
                }
            }
        }
    }

    //#########  展示新获得的物品 #########
    public void ShowGetItem()
    {
        // The first item is removed and shown in one reused EquipCompose, which calls back here
        // when dismissed. Example: three items produce three Init calls and then Dis.
        if (items.Count > 0)
        {
            ItemInfo info = items[0];
            items.RemoveAt(0);
            if (compose == null)
            {
                compose = PrefabManager.instance.CreateObject("EquipCompose", transform).GetComponent<EquipCompose>();
            }
            compose.Init(info, ShowGetItem);
        }
        else if (compose != null)
        {
            compose.Dis();
        }
    }



    /// <summary>
    /// 设置大红点提示
    /// </summary>
    void SetRedPoints()
    {
        // A tab's dot lights when any task of the matching TaskType has state 4; RedPoints must be
        // at least as long as Btns.
        for (int i = 0; i < Btns.Length; i++)
        {
            RedPoints[i].SetActive(false);
            List<TaskInfo> list = Singleton<PlayerData>.Instance.GetTaskByType((TaskType)(i + 1));
            foreach (TaskInfo inf in list)
            {
                if (inf.GetState() == 4)
                {
                    RedPoints[i].SetActive(true);
                    break;
                }
            }

        }
    }
}
