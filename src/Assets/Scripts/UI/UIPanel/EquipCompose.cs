/*
 * Shows the result popup after composing an item. Init starts the Spine animation and a sound,
 * fills the name, count, note and rarity frame, and tweens the scale from zero to one. The icon
 * stays hidden until Invoke calls ShowIcon 0.25 seconds later. The confirm button runs the stored
 * callback, and Dis shrinks the popup and then destroys it.
 */
using UnityEngine;
using Spine.Unity;
using System;
using DG.Tweening;

public class EquipCompose : ButtonInterface
{

    #region UI 界面变量
    public UISprite Icon;
    // 名字标签
    public UILabel NameLabel;
    // 讯息标签
    public UILabel DescLabel;

    public UISprite RareSprite;

    public GameObject ItemToClip;

    public GameObject ChipIcon;
    #endregion

    Action back;

    public SkeletonAnimation Anim;
    void Start()
    {

    }

    void ShowIcon()
    {
        Icon.gameObject.SetActive(true);
    }
    public void Init(ItemInfo info, Action ck)
    {
        Anim.state.AddAnimation(0, "animation", false, 0);
        Anim.gameObject.SetActive(true);
        Icon.gameObject.SetActive(false);
        Invoke("ShowIcon", 0.25f);

        // The item's clip flag is read once and then cleared on the item, so only the first popup
        // for that item shows the marker.
        ItemToClip.SetActive(info.GetItemToClip());
        info.SetItemToClip(false);

        AudioTools.instance.GetAudioManager().PlaySE("Compose", 0.0f);

        transform.localScale = Vector3.zero;
        // 物品Icon
        Icon.spriteName = info.GetItemIconName();

		NameLabel.color = Color.white;
		// A count suffix is added only for stacks of more than one; a single item shows just its
		// colored name.
		if (info.GetNum() > 1)
		{
			NameLabel.text = info.GetColorName() + " [DEDA78]X " + info.GetNum() + "[-]";
		}
		else {
			NameLabel.text = info.GetColorName();
		}

        DescLabel.text = info.GetNote();
        back = ck;

        transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);

        RareSprite.spriteName = info.GetEquipRareBG();

        // The chip marker is shown only when the item comes from the chips table.
        ChipIcon.SetActive(info.GetTableIndex() == ItemTabelIndex.CHIPS);

    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "EquipComposeBtn":
                {
                    if (back != null)
                    {
                        back();
                    }
                }
                break;
        }


    }

    /// <summary>
    /// The GameObject is destroyed only after the 0.2-second shrink tween completes.
    /// </summary>
    public void Dis()
    {
        transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack).OnComplete(() => {
            GameObject.Destroy(gameObject);
        });

    }
}
