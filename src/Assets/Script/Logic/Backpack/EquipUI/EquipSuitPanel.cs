/*
 * Fills the suit details panel for an item's suit. ShowSuit activates the male or female model,
 * chosen by selfData.IsMan, and dresses it in the suit. It sets the description and title and
 * empties the grid. It then adds a header label and one left-aligned label listing up to four
 * bonus tiers, at 3, 4, 5 and 6 pieces. Each tier is coloured by whether tempSuitArray for this
 * suit already reaches its piece count.
 */
using UnityEngine;

public class EquipSuitPanel : MonoBehaviour
{
    public UIGrid suitProUI;
    public ChangeEquController PlayerMan;
    public ChangeEquController PlayerGril;
    private ChangeEquController EquCtrl;

    public UILabel SuitDescLabel;
    public UILabel TitleLabel;

    /// <summary>
    /// Adds a white label under the grid; ShowSuit uses it only for the header.
    /// </summary>
    void AddLabelToGrid(string s,NGUIText.Alignment align = NGUIText.Alignment.Center)
    {
        GameObject obj = PrefabManager.instance.CreateObject("LabelPrefab", suitProUI.transform);
        obj.GetComponent<UILabel>().color = Color.white;
        obj.GetComponent<UILabel>().SetText(s);
        obj.GetComponent<UILabel>().alignment = align;
    }

    public void ShowSuit(ItemInfo info)
    {
        // Both models are hidden first, so only the one matching the player stays active.
        PlayerMan.gameObject.SetActive(false);
        PlayerGril.gameObject.SetActive(false);

        if (Singleton<PlayerData>.Instance.selfData.IsMan())
        {
            EquCtrl = PlayerMan;
            PlayerMan.gameObject.SetActive(true);
        }
        else
        {
            EquCtrl = PlayerGril;
            PlayerGril.gameObject.SetActive(true);
        }
        EquCtrl.ChangeSuit(info.GetSuitID());
        
        suitProUI.gameObject.SetActive(true);
        SuitDescLabel.SetText(info.GetSuitConfig().Note);
        TitleLabel.SetText(info.GetSuitName());
        // Each child is detached before Destroy because Destroy only takes effect at the end of
        // the frame. If the parent stayed set, childCount would not drop and the loop would not
        // end.
        while (suitProUI.transform.childCount > 0)
        {
            Transform t = suitProUI.GetChild(0);
            t.parent = null;
            GameObject.Destroy(t.gameObject);
        }
        AddLabelToGrid("[DEDA78]套装属性[-]");
        string strSuffix = "件";
        strSuffix = Singleton<TextTool>.Instance.LanguageForNGUI(strSuffix);
        // All tiers go into one string, one line per tier, with no newline after the last one.
        string str = "";
        // An attribute id of 0 leaves its tier out. A tier line takes the first colour tag once
        // tempSuitArray for the suit reaches its piece count, and the second tag otherwise. With 4
        // pieces counted, the 3- and 4-piece lines take the first tag and the 5- and 6-piece lines
        // the second.
        if (info.GetSuitConfig().AttID1 != 0)
        {
            string name = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID1).GetName();
            name = Singleton<TextTool>.Instance.LanguageForNGUI(name);

            string value = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID1).GetValueString(info.GetSuitConfig().AttValue1);
            if (Singleton<PlayerData>.Instance.selfData.tempSuitArray[info.GetSuitID()] >= 3)
            {
                str += "[01CDEF]3" + strSuffix + "  " + name + " +" + value;
            }
            else
            {
                str += "[99792E]3" + strSuffix + "  " + name + "  +" + value;
            }
            str += "\n";
        }

        if (info.GetSuitConfig().AttID2 != 0)
        {
            string name = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID2).GetName();
            name = Singleton<TextTool>.Instance.LanguageForNGUI(name);
            string value = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID2).GetValueString(info.GetSuitConfig().AttValue2);
            if (Singleton<PlayerData>.Instance.selfData.tempSuitArray[info.GetSuitID()] >= 4)
            {
                str += "[01CDEF]4" + strSuffix + "  " + name + " +" + value;
            }
            else
            {
                str += "[99792E]4" + strSuffix + "  " + name + "  +" + value;
            }
            str += "\n";
        }

        if (info.GetSuitConfig().AttID3 != 0)
        {
            string name = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID3).GetName();
            name = Singleton<TextTool>.Instance.LanguageForNGUI(name);
            string value = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID3).GetValueString(info.GetSuitConfig().AttValue3);
            if (Singleton<PlayerData>.Instance.selfData.tempSuitArray[info.GetSuitID()] >= 5)
            {
                str += "[01CDEF]5" + strSuffix + "  " + name + " +" + value;
            }
            else
            {
                str += "[99792E]5" + strSuffix + "  " + name + "  +" + value;
            }
            str += "\n";
        }

        if (info.GetSuitConfig().AttID4 != 0)
        {
            string name = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID4).GetName();
            name = Singleton<TextTool>.Instance.LanguageForNGUI(name);
            string value = GameDB.GetAttributeConfig(info.GetSuitConfig().AttID4).GetValueString(info.GetSuitConfig().AttValue4);
            if (Singleton<PlayerData>.Instance.selfData.tempSuitArray[info.GetSuitID()] >= 6)
            {
                str += "[01CDEF]6" + strSuffix + "  " + name + " +" + value;
            }
            else
            {
                str += "[99792E]6" + strSuffix + "  " + name + "  +" + value;
            }
            
        }
        
        GameObject obj = PrefabManager.instance.CreateObject("LabelPrefab",suitProUI.transform);
        obj.GetComponent<UILabel>().color = Color.white;
        obj.GetComponent<UILabel>().SetText(str);
        obj.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
        obj.GetComponent<UILabel>().pivot = UIWidget.Pivot.Top;
        // Reposition lays out the new labels; the old ones were already detached from the grid.
        suitProUI.Reposition();

    }
}
