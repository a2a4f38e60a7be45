/*
 * Displays one mercenary as a draggable icon with name, level, stars, portrait and chip progress,
 * and turns presses and drops into callbacks for its owner. Init stores the MercenarInfo and the
 * callbacks, sets the red or green marker, builds the portrait and calls Refresh for the labels
 * and grey state. A short press on an active mercenary fires IconClick, while a drop on a slot
 * surface fires ChangeMercenary with the slot number. The drag flag links the drag hooks to
 * OnPress, so a release after a drag does not count as a click. Inactive mercenaries ignore
 * presses and drops.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MercenaryIcon : UIDragDropItem
{
    public GameObject tryBorder;
    public Transform MercenaryIconImg;
    public GameObject IsUsed;
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public Stars MercenaryStars;
    public UISprite Icon;
    public UILabel ChipCountLabel;
    public bool IsDetail;
    public Btn AddBtn;
    public GameObject NewIcon;
    public UISprite Point;

    Action<MercenarInfo> IconClick;
    Action<MercenaryIcon, int, MercenarInfo> ChangeMercenary;
    GameObject mercenary;
    MercenarInfo info;
    bool isBOSS;
    bool isGuide;
    bool isDrag = false;
    bool drag = false;
    Vector3 oldPosition;


    public void SetIsUsed(bool isUsed)
    {
        IsUsed.SetActive(isUsed);
    }
    public void SetBtnBin(GameObject bin)
    {
        AddBtn.bin = bin;
    }
    public MercenarInfo GetInfo()
    {
        return info;
    }

    /// <summary>
    /// Also records the current position, which OnDragEnd restores when isDrag is set.
    /// </summary>
    public void SetIsDarg(bool isDrag)
    {
        this.isDrag = isDrag;
        oldPosition = transform.position;
    }

    public void Init(Action<MercenarInfo> iconClick, Action<MercenaryIcon, int, MercenarInfo> changeMercenary,
        MercenarInfo inf, bool isGuide=false)
    {
        this.isGuide = isGuide;
        info = inf;
        //红点显示
        if(Point != null)
        {
            bool _isCanUpdraDE = false;
            bool _isCanAdvancedDE = false;

            _isCanAdvancedDE = info.CheckAdvanced();
            _isCanUpdraDE = info.CheckUpdrage();
            // Advancement takes priority: the red marker wins even when an upgrade is also
            // possible, and the green one shows only when an upgrade alone is possible.
            if(_isCanAdvancedDE)
            {
                Point.spriteName = "RedPoint";
            }
            else
            {
                if(_isCanUpdraDE)
                {
                    Point.spriteName = "GreenPoint";
                }
                else
                {
                    Point.spriteName = "noImage";
                }
            }
        }

        // Any exception while reading the state or toggling the border is swallowed, and the
        // border is left as it was.
        try
        {
            if (info.GetState() == (int)MercenarState.NeedOpen)
            {
                //如果是未激活状态
                tryBorder.SetActive(true);
            }
            else
            {
                //如果不等于那么隐藏掉此对象
                tryBorder.SetActive(false);
            }
        }
        catch (Exception)
        {
        }
        // Callbacks are only replaced when non-null, so a later Init call with null keeps the ones
        // from an earlier call.
        if (iconClick != null)
        {
            IconClick = iconClick;
        }
        if (changeMercenary != null)
        {
            ChangeMercenary = changeMercenary;
        }
        Refresh();
        isBOSS = inf.GetMercanarType() == MercenarType.BOSS;
        if (isGuide)
        {
            oldPosition = transform.position;
        }
        if (MercenaryIconImg != null)
        {
            // The previous portrait is destroyed first, so repeated Init calls do not stack
            // portraits under MercenaryIconImg.
            if (mercenary != null)
            {
                Destroy(mercenary);
            }
            mercenary = PrefabManager.instance.CreateMercenary(inf.GetPortrait());
            mercenary.transform.SetParent(MercenaryIconImg, false);
            if (IsDetail)
            {
                // Detail views give the portrait a fixed renderer sorting order of 2011.
                mercenary.GetComponent<Renderer>().sortingOrder = 2011;
            }
        }
        if (Icon != null)
        {
            Icon.spriteName = "MercenaryIcon" + info.GetId();
        }
    }

    void Refresh()
    {
        if (NewIcon != null)
        {
            NewIcon.SetActive(info.IsNewItem());
        }
        NameLabel.SetText(info.GetName());
        LevelLabel.text = info.GetLv(false) + "";
        MercenaryStars.Init(info.GetStarLv());
        // Active mercenaries and those in the album state are shown in colour with no chip count.
        // Any other state is greyed and shows chips against chips needed, for example 12/10, in
        // the DEDA78 colour when there are enough and in red otherwise.
        if (info.IsActive() || info.GetState()==(int)MercenarState.InAlbum)
        {
            if (ChipCountLabel != null)
            {
                ChipCountLabel.gameObject.SetActive(false);
            }
            GreyUIController.GetInstance().ChangeObjectsToGray(MercenaryStars.gameObject, false,
                GreyUIController.AtlasName.ItemIcon);
            GreyUIController.GetInstance().ChangeUISpriteToGray(Icon, false,
                GreyUIController.AtlasName.ItemIcon);
        }
        else
        {
            if (ChipCountLabel != null)
            {
                ChipCountLabel.gameObject.SetActive(true);
                string TabColor;
                TabColor = (info.GetChips() >= info.GetlevupNeedChip()) ? "[DEDA78]" : "[FF0000]";
                ChipCountLabel.text = TabColor + info.GetChips() + "[-]" + "/" + info.GetlevupNeedChip();
            }
            GreyUIController.GetInstance().ChangeObjectsToGray(MercenaryStars.gameObject, true,
                GreyUIController.AtlasName.ItemIcon);
            GreyUIController.GetInstance().ChangeUISpriteToGray(Icon, true,
                GreyUIController.AtlasName.ItemIcon);
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        if (info.IsActive())
        {
            base.OnDragDropRelease(surface);
            switch (surface.name)
            {
                case "Unlock1":
                    TipTools.ShowTip(GameDB.GetRoleTitle(GameDB.GetSettings().MerUnlock1) + Singleton<TextTool>.Instance.LanguageForNGUI("开启"), 2);
                    break;
                case "Unlock2":
                    TipTools.ShowTip(GameDB.GetRoleTitle(GameDB.GetSettings().MerUnlock2) + Singleton<TextTool>.Instance.LanguageForNGUI("开启"), 2);
                    break;
                case "Unlock3":
                    TipTools.ShowTip(GameDB.GetRoleTitle(GameDB.GetSettings().MerUnlock3) + Singleton<TextTool>.Instance.LanguageForNGUI("开启，只有BOSS佣兵才能上阵"), 2);
                    break;
                case "Mercenary1":
                case "Mercenary2":
                    if (!isBOSS)
                    {
                        if (ChangeMercenary != null)
                        {
                            // The slot number is the surface name after its first nine characters,
                            // so "Mercenary2" gives 2.
                            ChangeMercenary(this, int.Parse(surface.name.Substring(9)), info);
                        }
                    }
                    else
                    {
                        TipTools.ShowTip("不能拖拽BOSS佣兵",1);
                    }
                    break;
                // The third slot accepts only BOSS mercenaries, while the first two refuse them.
                case "Mercenary3":
                    if (isBOSS)
                    {
                        if (ChangeMercenary != null)
                        {
                            ChangeMercenary(this, int.Parse(surface.name.Substring(9)), info);
                        }
                    }
                    else
                    {
                        TipTools.ShowTip("只能拖拽BOSS佣兵",1);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    protected override void OnPress(bool isPressed)
    {
        if (info == null)
        {
            return;
        }
        if (info.IsActive())
        {
            base.OnPress(isPressed);
            // A release that follows a drag only clears the flag; only a plain release outside
            // guide mode fires IconClick.
            if (drag)
            {
                drag = false;
            }
            else if (!isPressed && !isGuide)
            {
                if (IconClick != null)
                {
                    IconClick(info);
                }
            }
        }
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();
        drag = true;
    }

    protected override void OnDragEnd()
    {
        if (info == null)
        {
            return;
        }
        if (info.IsActive())
        {
            base.OnDragEnd();
            // In guide mode, or after SetIsDarg(true), the icon snaps back to the position saved
            // in Init or SetIsDarg instead of staying where it was dropped.
            if (isGuide || isDrag)
            {
                transform.position = oldPosition;
            }
            // Setting drag here as well makes a later OnPress release skip the click.
            drag = true;
        }
    }
}
