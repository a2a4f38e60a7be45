/*
 * Shows one item slot in two modes. The first Init is used for cost slots, such as the advancement
 * panel's chip and material entries, and shows required and held counts. The second Init is used
 * for list cells and shows level, rarity frame, advancement text, a status point and whether the
 * item is currently worn. GetInfo returns the item given to the last Init, which button handlers
 * elsewhere read back.
 */
using UnityEngine;

public class EquipmentItem : MonoBehaviour
{
    public int index = 0;
    public UISprite BG;
    public UISprite EquipIcon;

    public GameObject NewIcon;
    public UISprite PointSprite;
    public GameObject Light;

    public GameObject UseLabel;

    public UILabel lv;
    public UILabel num;
    public GameObject ChipIcon;
    public UILabel needNum;

    private ItemInfo info;

    public Btn btn;

    public UISprite RareSprite;
    // 进阶等级
    public UILabel AdvancedLevel;

    /// <summary>
    /// A null item hides the slot and leaves info as it was. Equipment hides the count. In advanced
    /// mode, held and needed counts appear separately; otherwise the slot shows what remains after
    /// use. Example: have 5, need 3 shows 2, and have 1, need 3 shows -2.
    /// </summary>
    public void Init(ItemInfo inf, int need,int haveCount, bool isAdvanced = false)
    {

        if (inf == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            EquipIcon.spriteName = inf.GetItemIconName();
            info = inf;
            
            if(RareSprite != null)
            {
                RareSprite.spriteName = info.GetEquipRareBG();
            }

            if(lv!= null)
            {
                lv.text = info.GetLv(false ) + "";
            }
            UseLabel.GetComponent<UILabel>().SetText(inf.GetColorName());
            if (inf.GetItemType() == ItemType.EQUIP)
            {
                num.gameObject.SetActive(false);
            }
            else
            {
                num.gameObject.SetActive(true);
                if (isAdvanced)
                {
                    num.text = "" + haveCount;
                    if(needNum != null)
                    {
                        needNum.text = need.ToString();
                    }
                }
                else
                {
                    num.text = "" + (haveCount - need);
                }
            }
        }
    }

    /// <summary>
    /// Unlike the first Init, this one does not check lv, RareSprite or AdvancedLevel for null, so
    /// list cells must have them assigned.
    /// </summary>
    public void Init(ItemInfo inf,int index)
    {
        info = inf;
        this.index = index;
        num.gameObject.SetActive(false);
        NewIcon.SetActive(false);

        lv.text = "Lv." + info.GetLv(false);

        RareSprite.spriteName = info.GetEquipRareBG();

        AdvancedLevel.color = Color.white;
        // The outline color is looked up in Utils.effectColors by the item's real rarity level.
        AdvancedLevel.effectColor = Utils.ParseColorType( Utils.effectColors[info.GetRealRareLv()]);
        AdvancedLevel.text = info.GetEquipRareString();

        

        // For a chip, a placeholder of the item it composes into, at its configured rarity,
        // supplies the chips needed and the frame. The count is gold when enough chips are held
        // and red otherwise; for example, 8 of 10 shows red "8/10". Level and advancement text are
        // cleared.
        if (inf.GetItemType() == ItemType.EQUIP_CHIP)
        {
            ItemInfo composeInfo = new ItemInfo(info.GetCompId(),0,0, GameDB.GetItemConfig(info.GetCompId()).Rare);
            num.gameObject.SetActive(true);
            string nstr = (inf.GetNum() >= composeInfo.GetComposeNeedChipsCount()) ? "[DEDA78]" : "[FF0000]";
            num.text = nstr + inf.GetNum() + "[-]/" + composeInfo.GetComposeNeedChipsCount();
           
            if (RareSprite != null)
            {
                RareSprite.spriteName = composeInfo.GetEquipRareBG();
            }


            ChipIcon.SetActive(true);
            PointSprite.spriteName = "noImage";
            lv.text = "";
            AdvancedLevel.text = "";
        }
        else
        {
            SetPoint();
            NewIcon.SetActive(inf.IsNewItem());
            ChipIcon.SetActive(false);
        }

        

        EquipIcon.spriteName = inf.GetItemIconName();

        UseLabel.SetActive(false);
        // The worn marker is shown if any non-empty current equipment slot has this item's id.
        for (int i = 0; i < Singleton<PlayerData>.Instance.selfData.GetCurrentEquips().Length;i++)
        {
            if (Singleton<PlayerData>.Instance.selfData.GetCurrentEquips()[i] != null)
            {
                if (Singleton<PlayerData>.Instance.selfData.GetCurrentEquips()[i].GetId() == info.GetId())
                {
                    UseLabel.SetActive(true);
                    break;
                }
            }

        }
    }

    public void SetBtn(GameObject bin)
    {
        btn.bin = bin;
    }

    public ItemInfo GetInfo()
    {
        return info;
    }

    public void SetLight(bool isLight)
    {
        Light.SetActive(isLight);
    }

    public void SetUsed(bool isUse)
    {
        UseLabel.SetActive(isUse);
    }

    /// <summary>
    /// Green marks an item that can be strengthened. Red is checked last, so it wins when the item
    /// can also be advanced.
    /// </summary>
    private void SetPoint()
    {
        PointSprite.spriteName = "noImage";
        if (info.CheckAllowStrength())
        {
            PointSprite.spriteName = "GreenPoint";
        }

        if (info.CheckAllowUpgradRare())
        {
            PointSprite.spriteName = "RedPoint";
        }
    }

    public void SetIsNew(bool isNew)
    {
        NewIcon.SetActive(isNew);
    }
}
