/*
 * A drag-and-drop tile for one arena skill. Init stores the skill, its slot index, its base icon
 * depth and two callbacks. Dragging halves the tile and reports the start. Releasing restores
 * position and scale and reports the drop surface name. OnMove slides the tile to a slot offset
 * relative to a chosen index and records that target as the snap-back position. SetSelect enlarges
 * the tile and lifts its widgets above neighbours.
 */
using UnityEngine;
using System;

/// <summary>
/// 竞技场技能
/// </summary>
public class ArenaSkillItem :UIDragDropItem
{
    /// <summary>
    /// Slot position fixed at Init; OnMove offsets are measured from it.
    /// </summary>
    private int Index = 0;  //当前技能位置

    public UISprite SkillIconImg;   //技能图标
    public GameObject IsUsed;
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel LevelNumLabel;

    public TweenPosition tweenPosition;
    public TweenScale tweenScale;

    public Btn ItemBtn;
    SkillInfo info;
    /// <summary>
    /// Set by OnMove, so a released drag returns to the tile's last arranged slot.
    /// </summary>
    private Vector3 oldPos;
    /// <summary>
    /// Icon depth at Init, used to tell whether the +100 selection lift is currently applied.
    /// </summary>
    private int oldDepth = 0;
    private bool oldSelect = false;

    /// <summary>
    /// 刷新可用标签
    /// </summary>
    public void SetIsUsed(bool isUsed)
    {
        IsUsed.SetActive(isUsed);
    }

    Action<string, ArenaSkillItem> DragEndBack;
    Action<ArenaSkillItem> DragEndStart;
    public void Init(SkillInfo inf,int index,Action<string, ArenaSkillItem> dragEndBack, Action<ArenaSkillItem> dragEndStart,GameObject bin)
    {
        ItemBtn.bin = bin;
        this.DragEndBack = dragEndBack;
        this.DragEndStart = dragEndStart;
        this.info = inf;
        this.Index = index;
        oldDepth = SkillIconImg.depth;
        this.SkillIconImg.spriteName = "SkillIcon" + inf.GetIconID();
        LevelNumLabel.text = info.GetLv(false) + "";
        NameLabel.text = info.GetName();
    }

    public SkillInfo GetSkillInfo()
    {
        return info;
    }

    /// <summary>
    /// Restores the transform before calling back, so the handler sees the tile back at its slot.
    /// An empty name means it was dropped on nothing.
    /// </summary>
    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        this.transform.localPosition = oldPos;
        this.transform.localScale = oldScale;
        if (DragEndBack != null)
            DragEndBack(surface != null ? surface.name : string.Empty, this);
    }

    Vector3 oldScale;
    /// <summary>
    /// Saves the scale before shrinking to 0.5 so OnDragDropRelease can undo it.
    /// </summary>
    protected override void OnDragDropStart()
    {
        oldScale = this.transform.localScale;
        this.transform.localScale = new Vector3(0.5f, 0.5f);
        DragEndStart(this);
        base.OnDragDropStart();
    }



    public int GetIndex()
    {
        return Index;
    }

    /// <summary>
    /// 排序
    /// </summary>
    public void OnMove(bool isSelect, int index)
    {
        int sp = 210;

        tweenPosition.from = transform.localPosition;
        tweenPosition.to = new Vector3((Index - index) * sp, transform.localPosition.y,0);
        tweenPosition.duration = 0.5f;

        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();

        oldPos = new Vector3((Index - index) * sp, transform.localPosition.y, 0);

        SetSelect(isSelect);
    }

    /// <summary>
    /// 是否选择状态
    /// </summary>
    private void SetSelect(bool isSelect)
    {
        tweenScale.duration = 0.5f;

        // Acts only on a change, so repeated calls with the same state do not stack depth or
        // restart tweens.
        if(oldSelect != isSelect)
        {
            oldSelect = isSelect;

            if (oldSelect)
            {
                tweenScale.from = transform.localScale;
                tweenScale.to = new Vector3(1.5f, 1.5f, 1.5f);
                tweenScale.ResetToBeginning();
                tweenScale.PlayForward();


                // The +100 depth bump draws the enlarged tile over its neighbours.
                SkillIconImg.depth += 100;
                IsUsed.GetComponent<UISprite>().depth += 100;
                LevelLabel.depth += 100;
                LevelNumLabel.depth += 100;
                NameLabel.gameObject.SetActive(false);
            }
            else
            {
                tweenScale.from = transform.localScale;
                tweenScale.to = Vector3.one;
                tweenScale.ResetToBeginning();
                tweenScale.PlayForward();
                NameLabel.gameObject.SetActive(true);

                // Lowers the depth only if the lift is still exactly 100 above the Init depth, so
                // it is never subtracted twice.
                if (SkillIconImg.depth - oldDepth == 100)
                {
                    SkillIconImg.depth -= 100;
                    LevelLabel.depth -= 100;
                    IsUsed.GetComponent<UISprite>().depth -= 100;
                    LevelNumLabel.depth -= 100;
                }
            }
        }
    }

}
