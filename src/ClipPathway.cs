/*
 * Lists the levels that can drop a given chip. Each Init overload sets the icon, name and chip id.
 * Some overloads first save mercenary, exercise or skill data through BatNet. Show scans every
 * level config and creates one ClipPathwayItem for each level whose possible awards contain the
 * chip. With no such level, it hides itself and shows a dialog naming other sources instead. A Go
 * tap on an open level opens a BattlePanel beside this panel, and closing that panel runs the
 * stored back action.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ClipPathway : ButtonInterface
{

    public Transform ClipPathwayItems;

    public UIGrid ClipPathwayGrid;

    public UISprite ClipPathwayIcon;

    public UILabel TitleLabel;

    public UISprite RareSprite;

    /// <summary>
    /// 碎片影子
    /// </summary>
    public GameObject ChipIcon;

    GameObject tempMap;

    System.Action backAction;

    /// <summary>
    /// The chip shadow is shown only for items from the CHIPS table.
    /// </summary>
    public void Init(ItemInfo inf,System.Action back=null)
    {
        this.backAction = back;
        ChipIcon.SetActive(inf.GetTableIndex() == ItemTabelIndex.CHIPS);
        Show(inf.GetId(), inf.GetName(), inf.GetItemIconName(),inf.GetEquipRareBG());
    }
    public void Init(MercenarInfo inf, System.Action back = null)
    {
        this.backAction = back;
        Singleton<BatNet>.Instance.SaveMercanars();
        Show(inf.GetChipID(), inf.GetName(), "MercenaryIcon" + inf.GetId());
    }

    public void Init(ExerciseInfo inf, System.Action back = null)
    {
        this.backAction = back;
        Singleton<BatNet>.Instance.SaveExecises();
        Singleton<BatNet>.Instance.SaveSkills();
        Show(inf.GetCompoundChipId(), inf.GetName(), "ExercisesIcon" + inf.GetItemId());
    }

    public void Init(ExercisesConfig inf, System.Action back = null)
    {
        this.backAction = back;
        ItemConfig it = GameDB.GetExercisesItemId(inf._id);
        Show(it.CompId, inf.Name, "ExercisesIcon" + it._id);
    }


    void Show(int chipID, string name, string icon,string rare="")
    {
        ClipPathwayIcon.spriteName = icon;
        TitleLabel.SetText(name);
        RareSprite.spriteName = rare;
        List<LevelConfig> lcs = GameDB.GetLevelConfigs();

        List<LevelConfig> haveChipslevels = new List<LevelConfig>();

        for (int i = 0; i < lcs.Count; i++)
        {
            LevelInfo info = new LevelInfo(lcs[i]._id);

            // Level ids above 2000 are skipped.
            if(lcs[i]._id > 2000)
            {
                continue;
            }

            List<ItemInfo> items = info.GetMaybeGameAward();

            for (int j = 0; j < items.Count; j++)
            {
                // The break adds each level at most once, even if the chip appears in several
                // award entries.
                if (items[j].GetId() == chipID)
                {
                    haveChipslevels.Add(lcs[i]);
                    break;
                }
            }
        }

        if (haveChipslevels.Count > 0)
        {
            for (int i = 0; i < haveChipslevels.Count; i++)
            {
                GameObject obj = PrefabManager.instance.CreateObject("ClipPathwayItem", ClipPathwayItems);
                obj.GetComponent<ClipPathwayItem>().Init(haveChipslevels[i], gameObject);
            }
            ClipPathwayGrid.Reposition();
        }
        else
        {
            this.gameObject.SetActive(false);
            // The dialog's callback TipBack destroys this hidden panel.
            TipTools.ShowDailog("可以通过充值VIP赠送，挑战世界BOSS，抽奖，开宝箱等途径获得", true, null, null, new Action(TipBack), true);
        }
    }

    void TipBack()
    {
        Destroy(gameObject);
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "ClipPathwayClose":
                Destroy(this.gameObject);
                if (backAction != null)
                    backAction();
                break;
            case "GoBtn":
                // The row is found from the tapped button's parents, so each Go button maps to its
                // own level.
                ClipPathwayItem item = n.GetComponentInParent<ClipPathwayItem>();
                if (item.GetIsGrey())
                {
                    TipTools.ShowTip("关卡未开启", 1);
                }
                else
                {
                    LevelConfig level = item.GetLevelConfig();
                    // Created under this panel's parent rather than under this panel, so
                    // destroying the pathway panel leaves the battle panel in place.
                    tempMap = PrefabManager.instance.CreateObject("BattlePanel", transform.parent);
                    tempMap.GetComponent<UIBattlePanel>().Init(level.MapID, level._id, CloseMap);
                }
                break;
        }
    }

    /// <summary>
    /// Runs when the battle panel closes. It notifies the caller first, then destroys the battle
    /// panel, and the pathway list stays open.
    /// </summary>
    void CloseMap()
    {
        if (backAction != null)
            backAction();
        Destroy(tempMap);
    }
}
