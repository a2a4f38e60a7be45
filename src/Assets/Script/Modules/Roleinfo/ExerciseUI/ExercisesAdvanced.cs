/*
 * Shows chip progress for advancing an ExerciseInfo and performs the advance. Init stores the info
 * and callbacks and calls Refresh, and TweenEnd opens the guide highlight. A tap on AdvancedBtn
 * ends the guide, advances when info allows it, refreshes and calls advancedAction.
 */
using UnityEngine;
using System;

public class ExercisesAdvanced : ButtonInterface
{
    public UILabel IconCountLabel;
    public UISprite IconCountSprite;
    public Transform AdvancedBtn;
    Action advancedAction;
    Action guideEnd;
    ExerciseInfo info;

	bool isGuide = false;

	void Start()
    {
        
    }

    public void Init(ExerciseInfo einf, Action action,Action guideEnd)
    {
		this.guideEnd = guideEnd;
		advancedAction = action;
        info = einf;
        Refresh();
    }
	public void TweenEnd()
	{
		OpenNoviceGuide ();
	}
    
    public void Refresh()
    {
        // At quality 4 and above the update is skipped, so the label and fill keep what they last
        // showed. The fill is count over need as a float: 3 of 6 chips gives 0.5, and a count
        // above the need gives a fill above 1.
        if (info.GetQuality() < 4)
        {
            int count = Singleton<PlayerData>.Instance.GetBag().GetExerciseChipCount(info.GetCompoundChipId());
            string str = count >= info.GetAdvancedNeedChip() ? "[DEDA78]" : "[FF0000]";
            IconCountLabel.text = str + count + "[-]/" + info.GetAdvancedNeedChip();
            IconCountSprite.fillAmount = (float)count / info.GetAdvancedNeedChip();
        }
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "AdvancedBtn":
				// The guide ends and guideEnd runs before the chip check, so a tap with too few
				// chips still closes the guide.
				if (isGuide)
				{
					guideEnd ();
					EndNoviceGuide ();
				}
                if (info.AllowAdvanced())
                {
					TipTools.ShowTip("秘籍进阶成功", 1f);
                    info.Advanced();
                    Refresh();
                    if (advancedAction != null)
                    {
                        advancedAction();
                    }
                }
                else
                {
                    TipTools.ShowTip("碎片不足", 2f);
                }
                break;
        }
    }

	public void OpenNoviceGuide()
	{
		if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.ExercisesAdvanced))
		{
			isGuide = true;
			NoviceGuide.SetHightLight (AdvancedBtn, "进阶可加强秘籍属性");
		}
	}

	public void EndNoviceGuide()
	{
		isGuide = false;
		NoviceGuide.ClearHightLight();
		NoviceGuide.NoviceGuideGameObject.SetActive(false);
		Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.ExercisesAdvanced);
	}
	
}
