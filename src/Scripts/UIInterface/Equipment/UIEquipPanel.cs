/*
 * Runs the equipment screen: it shows the player's model for their gender, lists the owned items
 * for one of six equipment slots, tracks one selected list entry, and sends touches by GameObject
 * name to equip, strengthen, advance, fashion and suit actions. Init must run first, because it
 * picks the model controller and stores the back callback. The Strengthen and Advanced sub-panels
 * take over from the Equipment panel and report back through callbacks, which set flags so that
 * the rebuilt list reselects the same entry. Automatic composing loops through the EquipCompose
 * popup until nothing is left to compose, and only then builds the list through Refresh. Novice
 * guides move through the Equip, EquipAdvanced and EquipUse steps.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIEquipPanel : ButtonInterface {
    public ChangeEquController PlayerManChangeEqu;
    public ChangeEquController PlayerGrilChangeEqu;
    public RolePropertyUI property;
    public GameObject allowUpgradRare;
    public GameObject allowLevup;
    public Transform ItemList;
    public UIProgressBar ItemListBar;
    public UIGrid ItemListGrid;
    public UILabel NameLabel;
    public GameObject VIP;
    public UILabel VIPLabel;
    public UILabel LatestFashionBtnLabel;
    public UILabel TitleLabel;
    public Transform ProgressPointsTrans;
    public UIGrid ProgressPointsGrid;
    public Transform ProgressPoint;
    public UILabel FashionDesLabel;
    public UILabel FashionLabel;

    public PlayerEquipItem[] PlayerEquipItems;

    public GameObject Equipment;
    public GameObject Advanced;
    public GameObject Strengthen;

    public Transform EquipmentBtn;
    public Transform AdvancedBtn;
    public Transform StrengthenBtn;

    public GameObject TipPanel;
    public GameObject TipPanel2;
    public EquipSuitPanel SuitPanel;
    public UISprite SuitBtn1;
    public UISprite SuitBtn2;
    public GameObject SuitShowBtn;

    /// <summary>
    /// The list entry that is highlighted now. Slot buttons set it to null. ChooseEquip reads the
    /// old value before replacing it, to tell when the same entry is tapped twice.
    /// </summary>
    private EquipmentItem currentEquip;
    /// <summary>
    /// The selected slot, 0 to 5. It indexes both titleNames and PlayerEquipItems. The slot buttons
    /// map Weapon to 0, Head to 1, Clothes to 2, Shoes to 3, Necklace to 4 and Ring to 5.
    /// </summary>
    private int btnIndex = 0;
    private int equipIndex = -1;
    private EquConfig equConfig;

    /// <summary>
    /// Slot titles, in the same order as btnIndex.
    /// </summary>
    private string[] titleNames = new string[] { "武器", "头部", "衣服", "裤子", "项链", "戒指" };
    private ChangeEquController changeEqu;
    private System.Action backAction;
    private ItemInfo sellItem;
    private List<Transform> ProgressPoints;
    /// <summary>
    /// isAdvanced and isStrengthen are set when a sub-panel returns. ChangeItems uses them once to
    /// reselect the entry at currentEquip.index instead of the equipped item, then clears them.
    /// </summary>
    private bool isAdvanced;
    private bool isStrengthen;
    /// <summary>
    /// The item the equip-use guide points at. It is the first new equipment found by Init, or,
    /// failing that, the first auto-compose result.
    /// </summary>
    ItemInfo newItem = null;
    /// <summary>
    /// True while the Equip guide, or the guided advance step, is running. AdvancedTest has a local
    /// of the same name and sets this field through this.isGuide.
    /// </summary>
    bool isGuide = false;
    /// <summary>
    /// While true, Refresh skips SetSelectButton, so the selection made by StartEquipUse is not
    /// rebuilt away.
    /// </summary>
    bool isUseGuide = false;
    public void Init(System.Action back)
    {        
        // Both model controllers are hidden first. Then only the one matching the player's gender
        // is shown and kept in changeEqu, which Refresh later calls InitEquip on.
        PlayerManChangeEqu.gameObject.SetActive(false);
        PlayerGrilChangeEqu.gameObject.SetActive(false);
        if (Singleton<PlayerData>.Instance.selfData.IsMan())
        {
            changeEqu = PlayerManChangeEqu;
            PlayerManChangeEqu.gameObject.SetActive(true);
        }
        else
        {
            changeEqu = PlayerGrilChangeEqu;
            PlayerGrilChangeEqu.gameObject.SetActive(true);
        }
        WorldMapView.InitBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());

        TipPanel.SetActive(false);
        // Runs before anything else is shown, so the tip panel is open for the Equip guide.
        OpenNoviceGuide();
        this.backAction = back;
        NameLabel.text = Singleton<PlayerData>.Instance.selfData.GetNickName();
        // The default slot is 1, the one the Head button also selects.
        btnIndex = 1;

        VIP.SetActive(Singleton<PlayerData>.Instance.GetVip() > 0);
        VIPLabel.text = Singleton<PlayerData>.Instance.GetVip() + "";
        // Scans the six slot types for the first item flagged new that comes from the EQUIP table.
        // The inner break only leaves the item loop; the check below then stops the slot loop.
        for (int i = 0; i < 6; i++)
        {
            ItemInfo[] items = Singleton<PlayerData>.Instance.selfData.GetEquipByTypes(i);
            for (int j = 0; j < items.Length; j++)
            {
                if (items[j].IsNewItem() && items[j].GetTableIndex() == ItemTabelIndex.EQUIP)
                {
                    newItem = items[j];
                    break;
                }
            }
            if (newItem != null)
            {
                break;
            }
        }

        // Builds no list itself. AutoCompose ends in Refresh once nothing remains to compose.
        AutoCompose();
    }
    /// <summary>
    /// Jumps the screen to the slot of the given item and selects its list entry. The list is
    /// scrolled by index / 4, so entry 2 gives a bar value of 0.5. If several entries share the id,
    /// each is chosen in turn and the last one stays selected.
    /// </summary>
    private void StartEquipUse(ItemInfo newItem)
    {
        btnIndex = newItem.GetEquipPos();
        SetSelectButton(btnIndex);
        EquipmentItem[] equips = ItemList.GetComponentsInChildren<EquipmentItem>();
        for (int i = 0; i < equips.Length; i++)
        {
            if (newItem.GetId() == equips[i].GetInfo().GetId())
            {
                ItemListBar.value = equips[i].index / 4.0f;
                ChooseEquip(equips[i]);
            }
        }
        // Set after SetSelectButton, so the Refresh that follows in AutoCompose keeps this
        // selection.
        isUseGuide = true;
        NoviceGuide.SetHightLight(EquipmentBtn, "点击装备，可更换当前装备");
    }
    EquipCompose compose;
    /// <summary>
    /// Passes itself as the popup's callback. Each closed compose popup therefore asks PlayerData
    /// for the next item, until GetAutoComposeItems returns null. At that point the equip-use guide
    /// may start, the popup is dismissed and the screen is refreshed.
    /// </summary>
    private void AutoCompose()
    {
        ItemInfo composeItem = Singleton<PlayerData>.Instance.GetAutoComposeItems();
        // Only fills newItem when Init found no new equipment.
        if (newItem == null)
            newItem = composeItem;
        if (composeItem != null)
        {
            if (compose == null)
            {
                // The popup is created once, under this panel, and reused for every later item.
                compose = PrefabManager.instance.CreateObject("EquipCompose",this.transform).GetComponent<EquipCompose>();
            }
            compose.Init(composeItem, AutoCompose);
        }
        else
        {
            UseEquipNoviceGuide();
            if(compose!=null)
            compose.Dis();
            Refresh();
        }
    }
    /// <summary>
    /// Shows a freshly advanced item in the compose popup. Its callback is AutoCompose, so closing
    /// it continues the compose chain and ends in Refresh.
    /// </summary>
    private void ShowNewItem(ItemInfo infos)
    {
        if (compose == null)
        {
            compose = PrefabManager.instance.CreateObject("EquipCompose", this.transform).GetComponent<EquipCompose>();
        }
        compose.Init(infos, AutoCompose);
    }

    /// <summary>
    /// Passed to EquipStrengthen as its refresh callback. It recomputes the equipment properties
    /// before property.Init reads them. It also assumes GetShowEquips returns at least as many
    /// entries as PlayerEquipItems.
    /// </summary>
    public void RefreshPropertyUI()
    {
        Debug.Log("refproui....");
        Singleton<PlayerData>.Instance.selfData.UpdateEquipPro();
        property.Init(Singleton<PlayerData>.Instance.selfData);
        for (int i = 0; i < this.PlayerEquipItems.Length; i++)
        {
            this.PlayerEquipItems[i].SetIconName(Singleton<PlayerData>.Instance.selfData.GetShowEquips()[i]);
        }
        WorldMapView.SetBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
    }
    /// <summary>
    /// Rebuilds the whole screen in this order: properties, the sub-panel reset in SetShowFashion,
    /// the item list (unless the use guide holds the selection), the fashion or suit controls, the
    /// model, and finally the suit button sprites.
    /// </summary>
    public void Refresh()
    {
        property.Init(Singleton<PlayerData>.Instance.selfData);

        SetShowFashion(Singleton<PlayerData>.Instance.selfData.UseFashion());
        if (!isUseGuide)
            SetSelectButton(btnIndex);
        FashionDesLabel.gameObject.SetActive(Singleton<PlayerData>.Instance.selfData.UseFashion());
        FashionLabel.gameObject.SetActive(Singleton<PlayerData>.Instance.selfData.UseFashion());
        if (Singleton<PlayerData>.Instance.selfData.UseFashion())
        {
            SuitBtn1.gameObject.SetActive(false);
            SuitBtn2.gameObject.SetActive(false);
      
            LatestFashionBtnLabel.SetText("装备");
            // In fashion mode, the description is the suit note of the first shown equipment.
            FashionDesLabel.SetText(Singleton<PlayerData>.Instance.selfData.GetShowEquips()[0].GetSuitConfig().Note);
        }
        else
        {
            LatestFashionBtnLabel.SetText("时装");
            SuitBtn1.gameObject.SetActive(true);
            SuitBtn2.gameObject.SetActive(true);
        }
        changeEqu.InitEquip();

        SetSuitBtn();      
    }

    /// <summary>
    /// Stores index before ChangeItems, because ChangeItems reads btnIndex for the title and the
    /// item query. Only the slot equal to index gets true as its first Init argument.
    /// </summary>
    public void SetSelectButton(int index)
    {
        btnIndex = index;
        ChangeItems();
        for (int i = 0; i < this.PlayerEquipItems.Length; i++)
        {
            this.PlayerEquipItems[i].Init(i == index, 3);
			this.PlayerEquipItems[i].SetIconName(Singleton<PlayerData>.Instance.selfData.GetShowEquips()[i]);
		}
		
    }

    /// <summary>
    /// Clears and refills the item list and its progress points for btnIndex. It then selects one
    /// entry.
    /// </summary>
    public void ChangeItems()
    {
        // The search includes ItemList itself, which the name check keeps. Each child is moved out
        // before Destroy, because Unity destroys objects only at the end of the frame, and the
        // grid is repositioned in this same frame.
        Transform[] ti = ItemList.GetComponentsInChildren<Transform>(true);
        if (ti.Length > 0)
        {
            foreach(Transform t in ti)
            {
                if(t.name!= "ItemList")
                {
                    t.SetParent(this.transform);
                    Destroy(t.gameObject);
                }
            }
        }

        if(ProgressPoints!=null)
        {
            foreach(Transform t in ProgressPoints)
            {
                if (t.name != "ProgressPoints")
                {
                    t.SetParent(this.transform);
                    Destroy(t.gameObject);
                }
            }
        }

        ProgressPoints = new List<Transform>();
        // The selection marker lives under a progress point. It is moved out before the points are
        // destroyed, and hidden until ChooseEquip places it again.
        ProgressPoint.SetParent(this.transform, false);
        ProgressPoint.GetComponent<UISprite>().enabled = false;

        TitleLabel.SetText(titleNames[btnIndex]);
        // The query passes the fashion flag, so fashion mode lists fashion items for this slot.
        ItemInfo[] infos = Singleton<PlayerData>.Instance.selfData.GetEquipByTypes(btnIndex, Singleton<PlayerData>.Instance.selfData.UseFashion());
        bool usedItem = false;
        if (infos != null)
        {
            for (int i = 0; i < infos.Length; i++)
            {
                GameObject obj = PrefabManager.instance.CreateObject("EquipmentItem", ItemList);
                obj.SetActive(true);

                GameObject pObj = PrefabManager.instance.CreateObject("ProgressPoint", ProgressPointsTrans);
                ProgressPoints.Add(pObj.transform);

                EquipmentItem equit = obj.GetComponent<EquipmentItem>();
                equit.SetBtn(this.gameObject);
                equit.Init(infos[i], i);
                equit.SetLight(false);
                equit.name = "item";
                // Only the first match is selected. After a strengthen or advance, the match is
                // the entry at the previous index. Otherwise it is the first entry whose id is
                // currently equipped.
                if (!usedItem)
                {
                    if (currentEquip != null && (isStrengthen || isAdvanced))
                    {
                        if (currentEquip.index == i)
                        {
                            usedItem = true;
                            isStrengthen = false;
                            isAdvanced = false;
                            ChooseEquip(equit);
                        }
                    }
                    else if (Singleton<PlayerData>.Instance.selfData.CheckEquipById(infos[i].GetId()))
                    {
                        usedItem = true;
                        // Scrolls so that the entry is in view, at index / 4; index 4 gives 1.0.
                        ItemListBar.value = equit.index / 4.0f;
                        ChooseEquip(equit);
                    }
                }
            }
            ItemListGrid.Reposition();
            ProgressPointsGrid.Reposition();
        }
    }
        
    /// <summary>
    /// Fashion mode (b true) hides the equip, advance, strengthen and suit buttons. In both modes
    /// only the Equipment sub-panel is left open. In fashion mode it is shown with no item.
    /// </summary>
    private void SetShowFashion(bool b)
    {
        EquipmentBtn.gameObject.SetActive(!b);
        AdvancedBtn.gameObject.SetActive(!b);
        StrengthenBtn.gameObject.SetActive(!b);
        SuitShowBtn.gameObject.SetActive(!b);

        Equipment.SetActive(true);
        Strengthen.SetActive(false);
        Advanced.SetActive(false);

        if (b)
        {
            Equipment.GetComponent<EquipmentPanel>().Init(null);
        }
    }
    /// <summary>
    /// Returned to by EquipAdvanced. isAdvanced makes the next list rebuild reselect the same
    /// index. A new item first goes through the compose popup, whose chain ends in Refresh. The
    /// battle power and the equipment are saved either way.
    /// </summary>
    private void AdvancedCallBack(ItemInfo newItem)
    {
        Equipment.SetActive(true);
        Advanced.SetActive(false);
        isAdvanced = true;
        if (newItem!=null)
        {
            ShowNewItem(newItem);
        }
        else
        {
            Refresh();
        }
        WorldMapView.SetBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
        Singleton<BatNet>.Instance.SaveEquip();
    }
    /// <summary>
    /// Returns true only during the EquipAdvanced guide, for an item of level 10 or more, and never
    /// in fashion mode. In that case it tops up the bag with the chips and up to two advance
    /// materials the item needs, so the guided advance can succeed. It also resets the view and
    /// highlights the advance button.
    /// </summary>
    private bool AdvancedTest(ItemInfo info)
    {
        if(Singleton<PlayerData>.Instance.selfData.UseFashion())
        {
            return false;
        }
        bool isGuide = false;
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.EquipAdvanced))
        {
            if (info.GetLv() >= 10)
            {
                ItemInfo chipsItem = Singleton<PlayerData>.Instance.GetBag().GetEquipChip(info.GetCompId());
                if (chipsItem == null)
                {
                    // With no chips at all, the full required count is added.
                    Singleton<PlayerData>.Instance.GetBag().AddItem(new ItemInfo(info.GetCompId(), info.GetAdvancedNeedChipsCount(),false,true));
                }
                else
                {
                    if (chipsItem.GetNum() < info.GetAdvancedNeedChipsCount())
                    {
                        // Adds only the shortfall. For example, needing 20 while holding 12 adds
                        // 8.
                        Singleton<PlayerData>.Instance.GetBag().AddItem(new ItemInfo(chipsItem.GetId(), info.GetAdvancedNeedChipsCount() - chipsItem.GetNum(), false, true));
                    }
                }
                // The second and third materials are checked only when the item needs a nonzero
                // count of them.
                if (info.GetAdvancedCount1() != 0)
                {
                    chipsItem = Singleton<PlayerData>.Instance.GetBag().GetEquipAdvItem(info.GetAdvancedId1());
                    if (chipsItem == null)
                    {
                        Singleton<PlayerData>.Instance.GetBag().AddItem(new ItemInfo(info.GetAdvancedId1(), info.GetAdvancedCount1(),false,true));
                    }
                    else
                    {
                        if (chipsItem.GetNum() < info.GetAdvancedCount1())
                        {
                            Singleton<PlayerData>.Instance.GetBag().AddItem(new ItemInfo(chipsItem.GetId(), info.GetAdvancedCount1() - chipsItem.GetNum(), false, true));
                        }
                    }
                }
                if (info.GetAdvancedCount2() != 0)
                {
                    chipsItem = Singleton<PlayerData>.Instance.GetBag().GetEquipAdvItem(info.GetAdvacnedId2());
                    if (chipsItem == null)
                    {
                        Singleton<PlayerData>.Instance.GetBag().AddItem(new ItemInfo(info.GetAdvacnedId2(), info.GetAdvancedCount2(),false,true));
                    }
                    else
                    {
                        if (chipsItem.GetNum() < info.GetAdvancedCount2())
                        {
                            Singleton<PlayerData>.Instance.GetBag().AddItem(new ItemInfo(chipsItem.GetId(), info.GetAdvancedCount2() - chipsItem.GetNum(), false, true));
                        }
                    }
                }
                // Shows the Equipment panel again, so the highlighted advance button is visible.
                Equipment.SetActive(true);
                Strengthen.SetActive(false);
                Advanced.SetActive(false);
                this.isGuide = true;
                isGuide = true;
                NoviceGuide.SetHightLight(AdvancedBtn, "点击进阶，可进入进阶界面");
            }
        }
        return isGuide;
    }
    /// <summary>
    /// Returned to by EquipStrengthen. A running Equip guide ends here, which may start the use
    /// guide. A null result changes nothing more. Otherwise the list is rebuilt at the same index,
    /// and the advance guide may start.
    /// </summary>
    private void StrengthenCallBack(ItemInfo info)
    {
        if (isGuide)
        {
            NoviceGuide.ClearHightLight();
            EndNoviceGuide();
        }
        if (info == null)
            return;
        isStrengthen = true;
        Equipment.SetActive(true);
        Strengthen.SetActive(false);
        Refresh();
        AdvancedTest(info);
    }
    /// <summary>
    /// Makes cur the selected entry. It places the marker, loads the entry into the Equipment
    /// panel, sets the upgrade hint icons and compares the entry with the slot's current item. It
    /// needs ProgressPoints from the last ChangeItems, holding at least cur.index + 1 points.
    /// </summary>
    private void ChooseEquip(EquipmentItem cur)
    {
        Equipment.SetActive(true);
        Strengthen.SetActive(false);
        Advanced.SetActive(false);

        ProgressPoint.GetComponent<UISprite>().enabled = true;
        ProgressPoint.SetParent(ProgressPoints[cur.index], false);
        ProgressPoint.localPosition = Vector3.zero;

        // Tapping an already selected chip a second time opens its acquisition panel. currentEquip
        // still holds the previous selection at this point.
        if(currentEquip == cur && cur.GetInfo().GetTableIndex() == ItemTabelIndex.CHIPS)
        {
            Debug.Log("这个装备是碎片，获取碎片");
            Debug.Log("获取途径");
            PrefabManager.instance.CreateObject("ClipPathway", this.transform.parent).GetComponent<ClipPathway>().Init(cur.GetInfo());
        }

        if (currentEquip != null)
        {
            currentEquip.SetLight(false);            
        }
        currentEquip = cur;
        currentEquip.SetLight(true);
        
        Equipment.GetComponent<EquipmentPanel>().Init(currentEquip.GetInfo());
               
        // Both hints are cleared first, so a hint from the last selection cannot linger.
        allowUpgradRare.SetActive(false);
        allowLevup.SetActive(false);

        if (currentEquip.GetInfo().CheckAllowUpgradRare())
        {
            allowUpgradRare.SetActive(true);
        }
        // Chip items never show the strengthen hint, even if CheckAllowStrength passes.
        if (currentEquip.GetInfo().CheckAllowStrength() && currentEquip.GetInfo().GetItemType()!= ItemType.EQUIP_CHIP)
        {
            allowLevup.SetActive(true);
        }

        // With nothing worn in the slot, there is nothing to compare, so it returns before the
        // property comparison.
        if (PlayerEquipItems[btnIndex].GetInfo() == null)
        {
            PlayerEquipItems[btnIndex].Init(true, 1);
            return;
        }
        else if (PlayerEquipItems[btnIndex].GetInfo().GetItemType() == ItemType.EQUIP)
        {
            // The result of Match becomes the slot's second Init argument. The property panel is
            // then given the selected item as well.
            PlayerEquipItems[btnIndex].Init(true, PlayerEquipItems[btnIndex].GetInfo().Match(currentEquip.GetInfo()));
            property.Init(Singleton<PlayerData>.Instance.selfData, currentEquip.GetInfo());
        }
        else
        {
            Debug.Log("not equip..................");
        }
        
    }

    /// <summary>
    /// Dispatches by the touched GameObject's name. Most actions that change what is worn end with
    /// SaveEquip.
    /// </summary>
    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "LatestFashionBtn":
                Singleton<PlayerData>.Instance.selfData.ChangeEquipOrFasion();
                this.Refresh();
                Singleton<BatNet>.Instance.SaveEquip();
                break;
            case "StrengthenBtn":
                // The guide highlight is cleared even when nothing is selected.
                if(isGuide)
                    NoviceGuide.ClearHightLight();
                if (currentEquip == null)
                    break;
                // Only composed equipment can be strengthened. Chips get a tip and a failure
                // sound.
                if (currentEquip.GetInfo().GetItemType() == ItemType.EQUIP)
                {
                    Equipment.SetActive(false);
                    Strengthen.SetActive(true);
                    Strengthen.GetComponent<EquipStrengthen>().Init(currentEquip.GetInfo(), StrengthenCallBack, RefreshPropertyUI);
                }
                else
                {
                    AudioTools.instance.GetAudioManager().PlaySE("StrengthenLose");
                    TipTools.ShowTip("需要先凑齐碎片合成道具才能强化");
                }
                break;
            case "AdvancedBtn":
                if (isGuide)
                    NoviceGuide.ClearHightLight();
                if (currentEquip == null)
                    break;
                if (currentEquip.GetInfo().GetItemType() == ItemType.EQUIP)
                {
                    // Items already at GameConfig.MAX_RARE get a tip instead of the panel.
                    if (currentEquip.GetInfo().GetRare() != (int)GameConfig.MAX_RARE)
                    {
                        Advanced.GetComponent<EquipAdvanced>().Init(currentEquip.GetInfo(), AdvancedCallBack);
                        // AdvancedTest runs after Init. When it returns true, the advance panel
                        // starts its own guide step. Lines after this one override its
                        // reactivation of Equipment.
                        if(AdvancedTest(currentEquip.GetInfo()))
                        {
                            Advanced.GetComponent<EquipAdvanced>().OpenNoviceGuide();
                        }
                        Equipment.SetActive(false);
                        Advanced.SetActive(true);
                    }
                    else
                    {
                        TipTools.ShowTip("已进阶到最高等级");
                    }
                }
                else
                {
                    TipTools.ShowTip("需要先凑齐碎片合成道具才能进阶");
                    AudioTools.instance.GetAudioManager().PlaySE("StrengthenLose");
                }
                break;
            case "item":
                if (n.GetComponent<EquipmentItem>() != null)
                {
                    // Clears the new flag on both the data and the entry, then updates the slot's
                    // marker.
                    n.GetComponent<EquipmentItem>().GetInfo().ResetNewItem();
                    n.GetComponent<EquipmentItem>().SetIsNew(false);
                    PlayerEquipItems[btnIndex].SetPoint();
                }

                ChooseEquip(n.GetComponent<EquipmentItem>());
                break;
            case "UseBtn":
                if (isUseGuide)
                {
                    UseEquipEndNoviceGuide();
                }
                if (currentEquip == null)
                    break;
                // A chip cannot be worn, so it opens the acquisition panel. The equipment is saved
                // on both paths.
                if (currentEquip.GetInfo().GetItemType() == ItemType.EQUIP_CHIP)
                {
                    Debug.Log("获取途径");
                    PrefabManager.instance.CreateObject("ClipPathway", this.transform.parent).GetComponent<ClipPathway>().Init(currentEquip.GetInfo());
                }
                else
                {
                    AudioTools.instance.GetAudioManager().PlaySE("WearEquipment");
                    Singleton<PlayerData>.Instance.selfData.Equip(currentEquip.GetInfo());
                    currentEquip.SetUsed(true);
                    Refresh();
                    WorldMapView.SetBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
                }
                Singleton<BatNet>.Instance.SaveEquip();
                break;

            case "Head":
                // Each slot button clears the selection first. The rebuilt list then skips the
                // strengthen and advance reselect rule and selects the equipped item.
                currentEquip = null;
                SetSelectButton(1);
                break;
			case "Clothes":
                currentEquip = null;
                SetSelectButton(2);
                break;
            case "Shoes":
                currentEquip = null;
                SetSelectButton(3);
                break;
            case "Necklace":
                currentEquip = null;
                SetSelectButton(4);
                break;
            case "Ring":
                currentEquip = null;
                SetSelectButton(5);
                break;
            case "Weapon":
                currentEquip = null;
                SetSelectButton(0);
                break;
            case "BackBtn":
                // In equipment mode, leaving is blocked when AdvancedTest starts the advance
                // guide, so the guide step can run first.
                if (Singleton<PlayerData>.Instance.selfData.UseFashion())
                {
                    backAction();
                }
                else
                {
                    if(currentEquip == null || !AdvancedTest(currentEquip.GetInfo()))
                    {
                        backAction();
                    }
                }
                break;
            case "TipSureBtn":
                // Closing the explanation during the Equip guide moves the highlight to the
                // strengthen button.
                if (isGuide)
                {
                    NoviceGuide.ClearHightLight();
                    NoviceGuide.SetHightLight(StrengthenBtn, "点击强化，可进入强化界面");
                }
                TipPanel.SetActive(false);
                TipPanel2.SetActive(false);
                break;
            case "SuitShowBtn":
                if (currentEquip == null)
                    break;
                SuitPanel.gameObject.SetActive(true);
                ItemInfo suitInfo = currentEquip.GetInfo();
                // A chip shows the suit of the item it composes into, through a temporary ItemInfo
                // with count 0.
                SuitPanel.ShowSuit(suitInfo.GetItemType() == ItemType.EQUIP_CHIP ? new ItemInfo(suitInfo.GetCompId(), 0, false, true) : suitInfo);
                break;
            case "SuitPanel":
                SuitPanel.gameObject.SetActive(false);
                break;
            case "EquipExplainBtn":
                // The same gender-based choice of tip panel as OpenNoviceGuide.
                TipPanel.SetActive(Singleton<PlayerData>.Instance.selfData.IsMan());
                TipPanel2.SetActive(!Singleton<PlayerData>.Instance.selfData.IsMan());
                break;
            case "SuitBtn1":
                // Switches between the two equipment sets, then refreshes and saves. SetSuitBtn
                // inside Refresh redraws the properties when the set changed.
                Singleton<PlayerData>.Instance.selfData.SetUseEquip2(false);
                Refresh();
                Debug.Log("套装1");
                Singleton<BatNet>.Instance.SaveEquip();
                break;
            case "SuitBtn2":
                Singleton<PlayerData>.Instance.selfData.SetUseEquip2(true);
                Refresh();
                Debug.Log("套装2");
                Singleton<BatNet>.Instance.SaveEquip();
                break;
        }
    }
    /// <summary>
    /// Uses SuitBtn1's sprite name as a record of which set is shown. The properties, the panel and
    /// the battle power are redone only when UseEquip2 differs from that record. With set 2 active,
    /// SuitBtn1 shows the "SuitBtn1" sprite; otherwise the two sprites are swapped.
    /// </summary>
    void SetSuitBtn()
    {
        if (Singleton<PlayerData>.Instance.selfData.UseEquip2() && SuitBtn1.spriteName != "SuitBtn1")
        {
            RefreshPropertyUI();
            if (currentEquip != null)
            {
                Equipment.GetComponent<EquipmentPanel>().Init(currentEquip.GetInfo());
            }
            SuitBtn1.spriteName = "SuitBtn1";
            SuitBtn2.spriteName = "SuitBtn2";
            WorldMapView.SetBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
        }
        else if (!Singleton<PlayerData>.Instance.selfData.UseEquip2() && SuitBtn1.spriteName != "SuitBtn2")
        {
            RefreshPropertyUI();
            if (currentEquip != null)
            {
                Equipment.GetComponent<EquipmentPanel>().Init(currentEquip.GetInfo());
            }
            SuitBtn1.spriteName = "SuitBtn2";
            SuitBtn2.spriteName = "SuitBtn1";
            WorldMapView.SetBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
        }
    }
    /// <summary>
    /// Opens the gender-specific tip panel while the Equip guide is needed. Its TipSureBtn then
    /// leads to the strengthen button.
    /// </summary>
    public void OpenNoviceGuide()
    {
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Equip))
        {
            isGuide = true;
            TipPanel.SetActive(Singleton<PlayerData>.Instance.selfData.IsMan());
            TipPanel2.SetActive(!Singleton<PlayerData>.Instance.selfData.IsMan());
        }
    }
    /// <summary>
    /// The Equip guide is closed in PlayerData before UseEquipNoviceGuide runs. The use guide
    /// requires the Equip guide to be finished, so reversing this order would keep it from
    /// starting.
    /// </summary>
    public void EndNoviceGuide()
    {
        isGuide = false;
        NoviceGuide.ClearHightLight();
        NoviceGuide.NoviceGuideGameObject.SetActive(false);
        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.Equip);

        UseEquipNoviceGuide();
    }
    /// <summary>
    /// Starts the use guide only when it is still needed, a new item is known and the Equip guide
    /// is finished.
    /// </summary>
    public void UseEquipNoviceGuide()
    {
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.EquipUse)
            && newItem!=null
            && !Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Equip))
        {
            StartEquipUse(newItem);
        }
    }
    /// <summary>
    /// Clearing isUseGuide lets Refresh rebuild the list again.
    /// </summary>
    public void UseEquipEndNoviceGuide()
    {
        isUseGuide = false;
        NoviceGuide.ClearHightLight();
        NoviceGuide.NoviceGuideGameObject.SetActive(false);
        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.EquipUse);

    }
}
