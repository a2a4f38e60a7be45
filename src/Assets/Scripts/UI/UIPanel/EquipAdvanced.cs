/*
 * Drives the equipment advancement panel. Init stores the item and a callback, then Refresh fills
 * the current item's view, up to two following rarity stages, and the chip and material slots with
 * the player's held counts. procTouchUp routes presses by GameObject name. The advance button
 * calls UpgradeRare and, on a new id, adds the new item to the bag, swaps it into the worn slot if
 * the old item was worn there, and passes it to the callback. The add buttons open a ClipPathway
 * panel that is given Refresh, so the counts can be redrawn after materials are obtained.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipAdvanced : ButtonInterface
{
    #region 装备属性变化界面

    // 当前装备基本属性
    public UIShowItemInfo current;

    // 进阶后的装备基本属性
    public UIShowItemInfo next;

    /// <summary>
    /// Receives the upgraded item, or null when the panel should close with nothing new; every call
    /// site checks it for null first.
    /// </summary>
    private System.Action<ItemInfo> backAction;

    #endregion 装备属性变化界面

    #region 装备合成界面

    // 当前装备合成显示
    public AdvancedItem composeItem;

    // 下一装备合成显示
    public AdvancedItem nextComposeItem;

    // 第二阶段下一装备合成显示
    public AdvancedItem nextComposeItem2;

    // 箭头1
    public GameObject Arrow1;

    // 箭头2
    public GameObject Arrow2;

    public UIGrid AdvancedItemGrid;
    public UIGrid ArrowGrid;

    #endregion 装备合成界面

    #region 进阶消耗品界面

    // 碎片
    public EquipmentItem chips;

    // 材料1
    public EquipmentItem item1;

    // 材料2
    public EquipmentItem item2;

    public UIGrid AdvancedGrid;

    #endregion 进阶消耗品界面

    #region 按钮

    public Transform AdvancedBtn;
    public UILabel NeedLabel;

    #endregion 按钮

    private ItemInfo info;
    private static Dictionary<string, int> hm;

    //是否是引导状态
    private bool isGuide = false;

    /// <summary>
    /// Must run before any button press, because Refresh and procTouchUp both read info without a
    /// null check.
    /// </summary>
    public void Init(ItemInfo its, System.Action<ItemInfo> back)
    {
        backAction = back;
        info = its;
        Refresh();
    }

    private void Refresh()
    {
        // 当前装备基本属性
        current.Init(info);
        // 当前装备合成显示
        composeItem.Init(info);

        // The next stage keeps the current id unless the item is at rarity 2 or 9 and has a
        // nonzero upgrade id. Example: an item at rarity 3 shows as ItemInfo(sameId, 1, 1, 4).
        int upgradeID = info.GetId();
        if (info.GetUpgradeID() != 0)
        {
            if (info.GetRare() == 2 || info.GetRare() == 9)
            {
                upgradeID = info.GetUpgradeID();
            }
        }

        Arrow1.SetActive(false);
        Arrow2.SetActive(false);

        ItemInfo inf = null;
        // When the item is at or above MAX_RARE, inf stays null, so the check below also hides the
        // second stage.
        if (info.GetRare() >= (int)GameConfig.MAX_RARE)
        {
            // 已经到最高阶就不要显示下个阶段的装备
            next.gameObject.SetActive(false);
            nextComposeItem.gameObject.SetActive(false);
        }
        else
        {
            Arrow1.SetActive(true);
            // 装备属性变化界面
            next.gameObject.SetActive(true);
            nextComposeItem.gameObject.SetActive(true);
            // 装备属性变化界面的信息
            inf = new ItemInfo(upgradeID, 1, 1, info.GetRare() + 1);
            next.Init(inf);
            nextComposeItem.Init(inf);
        }


        // The second stage is derived from inf, the first next stage, and reuses upgradeID from
        // that step. Example: at rarity 1 the first stage keeps its own id at rarity 2; because
        // inf is now at rarity 2, the second stage uses inf's upgrade id at rarity 3.
        if (inf == null || inf.GetRare() >= (int)GameConfig.MAX_RARE)
        {
            // 已经到最高阶就不要显示下两个阶段的装备
            nextComposeItem2.gameObject.SetActive(false);
        }
        else
        {
            Arrow2.SetActive(true);
            nextComposeItem2.gameObject.SetActive(true);

            if (inf.GetUpgradeID() != 0)
            {
                if (inf.GetRare() == 2 || inf.GetRare() == 9)
                {
                    upgradeID = inf.GetUpgradeID();
                }
            }

            inf = new ItemInfo(upgradeID, 1, 1, inf.GetRare() + 1);
            nextComposeItem2.Init(inf);
        }

        item1.gameObject.SetActive(true);
        item2.gameObject.SetActive(true);
        ItemInfo it = null;

        // Items missing from the bag are replaced with zero-count placeholders, so the slot still
        // shows the icon and name with 0 held.
        it = Singleton<PlayerData>.Instance.GetBag().GetEquipChip(info.GetCompId());
        if (it == null)
        {
            it = new ItemInfo(info.GetCompId(), 0, false, true);
        }
        // s becomes the NeedLabel text, starting with "chip name X needed count". Each material
        // with a nonzero requirement is appended after three spaces.
        string s = Singleton<TextTool>.Instance.LanguageForNGUI(it.GetName()) + "X" + info.GetAdvancedNeedChipsCount();
        chips.Init(it, info.GetAdvancedNeedChipsCount(), it.GetNum(), true);
        // A requirement of 0 hides that material slot and leaves it out of the label.
        if (info.GetAdvancedCount1() == 0)
        {
            item1.gameObject.SetActive(false);
        }
        else
        {
            it = Singleton<PlayerData>.Instance.GetBag().GetEquipAdvItem(info.GetAdvancedId1());
            if (it == null)
            {
                it = new ItemInfo(info.GetAdvancedId1(), 0, false, true);
            }
            item1.Init(it, info.GetAdvancedCount1(), it.GetNum(), true);
            item1.gameObject.SetActive(true);

            s += "   " + Singleton<TextTool>.Instance.LanguageForNGUI(it.GetName()) + "X" + info.GetAdvancedCount1();
        }
        if (info.GetAdvancedCount2() == 0)
        {
            item2.gameObject.SetActive(false);
        }
        else
        {
            it = Singleton<PlayerData>.Instance.GetBag().GetEquipAdvItem(info.GetAdvacnedId2());
            if (it == null)
            {
                it = new ItemInfo(info.GetAdvacnedId2(), 0, false, true);
            }
            item2.Init(it, info.GetAdvancedCount2(), it.GetNum(), true);
            item2.gameObject.SetActive(true);
            s += "   " + Singleton<TextTool>.Instance.LanguageForNGUI(it.GetName()) + "X" + info.GetAdvancedCount2();
        }


        NeedLabel.text = s;
        // AdvancedGrid is flagged to reposition on its next update, while the other two grids are
        // repositioned immediately.
        AdvancedGrid.repositionNow = true;

        AdvancedItemGrid.Reposition();
        ArrowGrid.Reposition();
    }


    public override void procTouchUp(GameObject n)
    {

        switch (n.name)
        {
            // EndNoviceGuide runs first, so any press of this button closes the guide, whether or
            // not the advance succeeds.
            case "AdvancedBtn":
                {
                    // 结束引导
					EndNoviceGuide();
                    Debug.Log("press btn befro rare = " + info.GetRare());
                    int id = info.GetId();
                    // A result of -1 is treated as failure. The level check then chooses the tip:
                    // below ALLOW_ADV_LV the player is told the required level, otherwise that
                    // materials or chips are lacking.
                    int newRareId = info.UpgradeRare();
                    if (newRareId == -1)
                    {
                        if(info.GetLv(false) < (int)GameConfig.ALLOW_ADV_LV)
                        {
                            AudioTools.instance.GetAudioManager().PlaySE("StrengthenLose", 0.0f);
                             TipTools.ShowTip(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("此装备必须强化到{0}级才能进阶"), GameConfig.ALLOW_ADV_LV), 2);
                        }
                        else
                        {
                            AudioTools.instance.GetAudioManager().PlaySE("StrengthenLose", 0.0f);
                            TipTools.ShowTip("材料、碎片不足", 2);
                        }

                    }
                    else
                    {
                        if (backAction != null)
                        {
                            // A returned id equal to the old one adds nothing to the bag and sends
                            // null, just like closing the panel.
                            if (id != newRareId)
                            {
                                AudioTools.instance.GetAudioManager().PlaySE("AdvancedSuccess", 0.0f);
                                ItemInfo newItem = new ItemInfo(newRareId, 1, true, true);
                                Singleton<PlayerData>.Instance.GetBag().AddItem(newItem, true, true);


                                // Only if the item worn at the new item's slot still has the old
                                // id is the new item equipped in its place.
                                if(Singleton<PlayerData>.Instance.selfData.GetEquipByPos(newItem.GetEquipPos()).GetId() == id)
                                {
                                    Singleton<PlayerData>.Instance.selfData.ChangeEquip(newItem);
                                }

                                // info is switched to the new item before the callback, but
                                // Refresh is not called here.
                                info = newItem;

                                backAction(info);

                            }
                            else
                            {
                                backAction(null);
                            }
                        }

                    }
                }
                break;
            case "AdvancedCancelBtn":
                {
                    if (backAction != null)
                    {
                        backAction(null);
                    }
                }
                break;
            case "ChipAddBtn":
                {
                    Debug.Log("获取途径");
                    // The pathway panel is created under this panel's parent and is given the
                    // slot's item plus Refresh.
                    GameObject obj = PrefabManager.instance.CreateObject("ClipPathway", transform.parent);
                    obj.GetComponent<ClipPathway>().Init(chips.GetInfo(), Refresh);
                }
                break;
            case "Item1AddBtn":
                {
                    Debug.Log("获取途径");
                    GameObject obj = PrefabManager.instance.CreateObject("ClipPathway", transform.parent);
                    obj.GetComponent<ClipPathway>().Init(item1.GetInfo(), Refresh);
                }
                break;
            case "Item2AddBtn":
                {
                    Debug.Log("获取途径");
                    GameObject obj = PrefabManager.instance.CreateObject("ClipPathway", transform.parent);
                    obj.GetComponent<ClipPathway>().Init(item2.GetInfo(), Refresh);
                }
                break;
            case "item1Btn":
                {
                    // The item and chip buttons only show the slot item's note as a two-second
                    // tip.
                    TipTools.ShowTip(item1.GetInfo().GetNote(), 2);
                }
                break;
            case "chipItemBtn":
                {
                    TipTools.ShowTip(chips.GetInfo().GetNote(), 2);
                }
                break;
            case "item2Btn":
                {
                    TipTools.ShowTip(item2.GetInfo().GetNote(), 2);
                }
                break;
        }
    }

    /// <summary>
    /// 开始进阶引导
    /// </summary>
	public void OpenNoviceGuide()
	{
        // Runs only while player data still reports this guide as needed. It clears any earlier
        // highlight before highlighting AdvancedBtn.
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.EquipAdvanced))
        {
            NoviceGuide.ClearHightLight();
            isGuide = true;
            NoviceGuide.SetHightLight(AdvancedBtn.transform, "点击进阶，消耗进阶材料和装备碎片\n可提升进阶等级，只有当装备强化到10级\n或10级以上方可进阶",-1,true);
        }
	}
    
    /// <summary>
    /// 结束进阶引导
    /// </summary>
	public void EndNoviceGuide()
	{
		// Hides the guide object and marks this guide closed in player data, even if it was never
		// opened.
		isGuide = false;
		NoviceGuide.ClearHightLight();
		NoviceGuide.NoviceGuideGameObject.SetActive(false);
        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.EquipAdvanced);
	}
}
