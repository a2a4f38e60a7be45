/*
 * Draws one mercenary slot in the challenge panel. Init stores the mercenary and the 1-based slot
 * number, shows the close button only when the slot is filled, and picks the icon by mercenary ID
 * or "noimage". Slots 1 and 3 get a type caption, matching the BOSS rule ArenaChallengePanel
 * applies to slot 3.
 */
using UnityEngine;

public class ArenaMercenaryIconBtn : MonoBehaviour
{
    public UILabel NumLabel;            //序号
    public UISprite Icon;               //ICON
    public UILabel TypeLabel;           //类型
    public Btn CloseBtn;                //关闭按钮

    MercenarInfo info;
    int index;

    public void Init(GameObject obj, MercenarInfo info, int index)
    {
        // Binding the close button to the given panel lets its tap reach the panel's MerCloseBtn
        // case.
        CloseBtn.bin = obj;
        CloseBtn.gameObject.SetActive(info != null);
        this.info = info;
        this.index = index;
        if (info != null)
        {
            Icon.spriteName = "MercenaryIcon" + info.GetId();
        }
        else
            Icon.spriteName = "noimage";
        NumLabel.text = index.ToString();

        // The caption is hidden first, so slots other than 1 and 3 (for example slot 2) show none.
        TypeLabel.gameObject.SetActive(false);
        if (index == 1 || index == 3)
        {
            TypeLabel.gameObject.SetActive(true);
            if(index == 1)
                TypeLabel.SetText("佣兵");
            else
                TypeLabel.SetText("召唤佣兵");
        }
    }

    public int GetIndex()
    {
        return index;
    }

    public MercenarInfo GetMercenarInfo()
    {
        return info;
    }


}
