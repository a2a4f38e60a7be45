using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 修炼界面：列出玩家的秘籍，选中的秘籍显示描述、技能和进阶
/// </summary>
public class UIExercises : ButtonInterface
{
    // 秘籍列表
    public Transform ExercisesItems;
    public UIGrid ExercisesItemsGrid;

    // 选中秘籍的技能列表
    public Transform SkillItems;
    public UIGrid SkillItemsGrid;

    // 选中秘籍的名字、描述、属性加成
    public UILabel NameLabel;
    public UILabel NoteLabel;
    public UILabel BufLabel;

    // 选中秘籍的进阶
    public ExercisesAdvanced Advanced;

    private Action backAction;
    private List<ExercisesItem> items = new List<ExercisesItem>();
    private ExerciseInfo currentInfo;
    private EquipCompose compose;

    public void Init(Action back)
    {
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Exercises))
        {
            Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.Exercises);
        }
        WorldMapView.InitBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
        backAction = back;
        AutoCompose();
    }

    /// <summary>
    /// 新获得或碎片已凑齐的秘籍，逐个合成展示后再显示列表
    /// </summary>
    private void AutoCompose()
    {
        ItemInfo info = Singleton<PlayerData>.Instance.GetAutoComposeExerise();
        if (info != null)
        {
            if (compose == null)
            {
                compose = PrefabManager.instance.CreateObject("EquipCompose", transform).GetComponent<EquipCompose>();
            }
            compose.Init(info, AutoCompose);
        }
        else
        {
            if (compose != null)
            {
                compose.Dis();
            }
            CreateItems();
        }
    }

    private void CreateItems()
    {
        List<ExerciseInfo> list = Singleton<PlayerData>.Instance.selfData.GetAllExrecises();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = PrefabManager.instance.CreateObject("ExercisesItem", ExercisesItems);
            obj.SetActive(true);
            obj.name = "ExercisesItem";
            obj.GetComponent<Btn>().bin = gameObject;
            ExercisesItem item = obj.GetComponent<ExercisesItem>();
            item.Init(list[i], RefreshItems, null, RefreshItems);
            item.OneKeyBack = RefreshItems;
            item.SetBackAction(() => ChooseExercise(item.GetExerciseInfo()));
            items.Add(item);
        }
        ExercisesItemsGrid.Reposition();
        ChooseExercise(list[0]);
    }

    /// <summary>
    /// 刷新所有秘籍（修炼状态、等级、碎片）和选中秘籍的信息
    /// </summary>
    private void RefreshItems()
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].Refresh();
        }
        ChooseExercise(currentInfo);
    }

    private void ChooseExercise(ExerciseInfo info)
    {
        currentInfo = info;
        NameLabel.text = info.GetName();
        NoteLabel.text = info.GetNote();
        BufLabel.text = info.GetBufNot();

        while (SkillItems.childCount > 0)
        {
            Transform obj = SkillItems.GetChild(0);
            obj.parent = null;
            Destroy(obj.gameObject);
        }
        List<SkillInfo> skills = info.GetSkills();
        for (int i = 0; i < skills.Count; i++)
        {
            if (skills[i] != null)
            {
                GameObject obj = PrefabManager.instance.CreateObject("ExercisesSkillItem", SkillItems);
                obj.SetActive(true);
                obj.GetComponent<ExercisesSkillItem>().Init(skills[i]);
            }
        }
        SkillItemsGrid.Reposition();

        Advanced.gameObject.SetActive(info.IsActive() && info.GetQuality() < 4);
        if (Advanced.gameObject.activeSelf)
        {
            Advanced.Init(info, RefreshItems, AdvancedGuideEnd);
        }
    }

    // 进阶引导结束（引导由进阶界面自己关闭，这里不需要再处理）
    private void AdvancedGuideEnd()
    {
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "ExercisesItem":
                ChooseExercise(n.GetComponent<ExercisesItem>().GetExerciseInfo());
                break;
            case "BackBtn":
                Singleton<BatNet>.Instance.SaveExecises();
                Singleton<BatNet>.Instance.SaveExreciseChipList();
                if (backAction != null)
                {
                    backAction();
                }
                break;
        }
    }
}
