/*
 * Fills the side panel for the selected item: its name, a property view and a suit bonus list. A
 * null item blanks the name and hides all three parts. For a chip, the action button label changes
 * and the views describe the equipment the chips compose into. ShowSuit rebuilds the suit list
 * from scratch on every call, first as a centered suit-name label and then as one left-aligned
 * label that lists every bonus tier.
 */
using UnityEngine;

public class EquipmentPanel : MonoBehaviour
{
    #region UI 界面变量

    /// <summary>
    /// 名字标签
    /// </summary>
    public UILabel NameLabel;

    public UILabel chipDes;

    public UIShowItemInfo itemProUI;
    public UIGrid suitProUI;

    public UILabel UseBtnLabel;

    #endregion

    private string desc;
    private BaseProperty equConfig;
    #region 逻辑
    public void Init(ItemInfo info)
    {
        if(info == null)
        {
            NameLabel.text = "";
            chipDes.gameObject.SetActive(false);
            itemProUI.gameObject.SetActive(false);
            suitProUI.gameObject.SetActive(false);

        }
        else
        {
            // Chips use the plain colored name and equipment uses the equipment color name; this
            // is chosen before info is replaced below.
            NameLabel.SetText((info.GetItemType() == ItemType.EQUIP_CHIP) ? info.GetColorName() : info.GetEquipColorName());

            UseBtnLabel.SetText("装备");

            if (info.GetItemType() == ItemType.EQUIP_CHIP)
            {
                UseBtnLabel.SetText("获取");
                // From here on, info is a placeholder for the composed item, so the property and
                // suit views show the equipment rather than the chip.
                info = new ItemInfo(info.GetCompId(), 0, false, true);
            }
            

            chipDes.gameObject.SetActive(false);
            itemProUI.gameObject.SetActive(true);
            suitProUI.gameObject.SetActive(true);

            itemProUI.Init(info);

            ShowSuit(info);
        }
    }

    /// <summary>
    /// Creates a LabelPrefab under the suit grid with a fixed 300 width, shrink-to-fit overflow and
    /// font size 25.
    /// </summary>
    private void AddLabelToGrid(string s, NGUIText.Alignment align = NGUIText.Alignment.Center)
    {
        GameObject obj = PrefabManager.instance.CreateObject("LabelPrefab", suitProUI.transform);
        obj.GetComponent<UILabel>().color = Color.white;
        obj.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ShrinkContent;
        obj.GetComponent<UILabel>().width = 300;
        obj.GetComponent<UILabel>().SetText(s);
        obj.GetComponent<UILabel>().alignment = align;
        obj.GetComponent<UILabel>().fontSize = 25;

    }

    private void ShowSuit(ItemInfo info)
    {
        suitProUI.gameObject.SetActive(true);
        // Each child is detached before Destroy because Unity destroys objects only at the end of
        // the frame; without the detach, childCount would not drop and this loop would never end.
        while(suitProUI.transform.childCount > 0)
        {
            Transform t = suitProUI.GetChild(0);
            t.parent = null;
            GameObject.Destroy(t.gameObject);
        }

        AddLabelToGrid("[DEDA78]" + Singleton<TextTool>.Instance.LanguageForNGUI(info.GetSuitName()), NGUIText.Alignment.Center);
        // suitDesc is the localized piece-count word placed after each tier's threshold number.
        string suitDesc = "件" ;
        suitDesc = Singleton<TextTool>.Instance.LanguageForNGUI(suitDesc);
        string attrTempDesc = "";

        // Each nonzero suit attribute adds a tier line at 3, 4, 5 or 6 pieces. A tier whose
        // threshold is met by tempSuitArray for this suit gets the cyan color tag, and an unmet
        // tier gets the brown one. Example: with 4 pieces, the 3 and 4 tiers are highlighted while
        // the 5 and 6 tiers are not.
        if (info.GetSuitConfig().AttID1 != 0)
        {
            string attrName = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID1).GetName();
            attrName = Singleton<TextTool>.Instance.LanguageForNGUI(attrName);
            string attrValue = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID1).GetValueString(info.GetSuitConfig().AttValue1);
            if (Singleton<PlayerData>.Instance.selfData.tempSuitArray[info.GetSuitID()] >= 3)
            {
                attrTempDesc += "[01CDEF]3" + suitDesc+"  "+ attrName + " +" + attrValue;
            }
            else
            {
                attrTempDesc += "[99792E]3" +  suitDesc + "  "+ attrName + "  +" + attrValue;
            }
            attrTempDesc += "\n";
        }

        if (info.GetSuitConfig().AttID2 != 0)
        {
            string attrName = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID2).GetName();
            attrName = Singleton<TextTool>.Instance.LanguageForNGUI(attrName);
            string attrValue = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID2).GetValueString(info.GetSuitConfig().AttValue2);
            if (Singleton<PlayerData>.Instance.selfData.tempSuitArray[info.GetSuitID()] >= 4)
            {
                attrTempDesc += "[01CDEF]4" + suitDesc + "  " + attrName + " +" + attrValue;
            }
            else
            {
                attrTempDesc += "[99792E]4" + suitDesc + "  " + attrName + "  +" + attrValue;
            }
            attrTempDesc += "\n";
        }

        if (info.GetSuitConfig().AttID3 != 0)
        {
            string attrName = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID3).GetName();
            attrName = Singleton<TextTool>.Instance.LanguageForNGUI(attrName);
            string attrValue = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID3).GetValueString(info.GetSuitConfig().AttValue3);
            
            if (Singleton<PlayerData>.Instance.selfData.tempSuitArray[info.GetSuitID()] >= 5)
            {
                attrTempDesc += "[01CDEF]5" + suitDesc+"  "+ attrName + " +" + attrValue;
            }
            else
            {
                attrTempDesc += "[99792E]5" + suitDesc+"  "+ attrName + "  +" + attrValue;
            }
            attrTempDesc += "\n";
        }

        if (info.GetSuitConfig().AttID4 != 0)
        {
            string attrName = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID4).GetName();
            attrName = Singleton<TextTool>.Instance.LanguageForNGUI(attrName);
            string attrValue = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID4).GetValueString(info.GetSuitConfig().AttValue4);
            
            if (Singleton<PlayerData>.Instance.selfData.tempSuitArray[info.GetSuitID()] >= 6)
            {
                attrTempDesc += "[01CDEF]6" + suitDesc+"  "+ attrName + " +" + attrValue;
            }
            else
            {
                // The last tier adds no trailing newline, so the combined label does not end with
                // a blank line.
                attrTempDesc += "[99792E]6" +  suitDesc+"  "+ attrName + "  +" + attrValue;
            }
        }

        // All tier lines share one top-pivot, left-aligned label, and Reposition then stacks it
        // under the suit-name label.
        GameObject obj = PrefabManager.instance.CreateObject("LabelPrefab", suitProUI.transform);
        obj.GetComponent<UILabel>().color = Color.white;

        obj.GetComponent<UILabel>().SetText(attrTempDesc);
        obj.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
        obj.GetComponent<UILabel>().pivot = UIWidget.Pivot.Top;
        obj.GetComponent<UILabel>().fontSize = 25;

        suitProUI.Reposition();
    }
    #endregion
}
