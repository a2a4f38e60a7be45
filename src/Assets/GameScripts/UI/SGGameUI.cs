/*
 * MonoBehaviour components that fill NGUI widgets for reward, shop, sign-in, skill, task and
 * purchase rows, mostly from an ItemInfo, SkillInfo, TaskInfo or a GameDB config. Several read
 * player progress from Singleton<PlayerData>.Instance to pick a claimed, claimable or locked look.
 * Each Init stores the data that the later Refresh, getter and touch handlers read, so Init has to
 * run first. Classes derived from ButtonInterface react in procTouchUp by switching on the touched
 * object's name. SevenDaySignItem builds its reward icons by creating TreasureEquipItem prefabs
 * and scaling them down.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 7日签到子项
/// </summary>
public class SevenDaySignItem : MonoBehaviour
{
    public UILabel DayLabel;
    /// <summary>
    ///  表格列表
    /// </summary>
    public UIGrid Items;
    /// <summary>
    ///  领取状态
    /// </summary>
    public GameObject State1;
    /// <summary>
    ///  领取按钮
    /// </summary>
    public Btn ReceiveBtn;
    /// <summary>
    ///  七日签到基础数据
    /// </summary>
    private SevenConfig config;
    /// <summary>
    ///  项目列表
    /// </summary>
    private List<ItemInfo> itemList;
    /// <summary>
    /// Day number passed to Init; Refresh treats it as 1-based by comparing the player's seven-day
    /// count with index - 1.
    /// </summary>
    private int index;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int index, GameObject bin)
    {
        this.index = index;
        // Refresh reads only index and player data, so it can run here before config and itemList
        // are set.
        Refresh();
        DayLabel.SetText("第{0}天", index);
        // CreateItem appends to this list, so it must exist before the three reward calls below.
        itemList = new List<ItemInfo>();
        config = GameDB.GetSevenConfig(index);
        ReceiveBtn.bin = bin;
        // 显示奖励
        CreateItem(new ItemInfo(config.ID1, config.Number1, true, true));
        CreateItem(new ItemInfo(config.ID2, config.Number2, true, true));
        CreateItem(new ItemInfo(config.ID3, config.Number3, true, true));

        // The grid is laid out once, after all reward children have been created under it.
        Items.Reposition();
    }

    /// <summary>
    /// Chooses one of three looks from GetSevenCount(). For example, with a count of 3: day 2 (3
    /// &gt; 1) shows State1; day 4 (3 == 3) shows an enabled button; day 5 shows a disabled, greyed
    /// button.
    /// </summary>
    public void Refresh()
    {
        // Both widgets are hidden first, so each branch only has to turn on what it needs.
        State1.SetActive(false);
        ReceiveBtn.gameObject.SetActive(false);
        // A count above index - 1 means this day has already been claimed, so only State1 is shown
        // and the button stays hidden.
        if (Singleton<PlayerData>.Instance.GetSevenCount() > index - 1)
        {
            State1.SetActive(true);
        }
        else if (Singleton<PlayerData>.Instance.GetSevenCount() == index - 1)
        {
            ReceiveBtn.gameObject.SetActive(true);
            // The day right after the claimed ones is claimable: the collider is enabled so the
            // button takes touches, and any grey look is removed.
            ReceiveBtn.GetComponent<BoxCollider>().enabled = true;
            GreyUIController.GetInstance().ChangeObjectsToGray(ReceiveBtn.gameObject, false, GreyUIController.AtlasName.WorldMap);
        }
        else
        {
            ReceiveBtn.gameObject.SetActive(true);
            // A later day keeps the button visible, but with its collider off and greyed, so it
            // cannot be pressed.
            ReceiveBtn.GetComponent<BoxCollider>().enabled = false;
            GreyUIController.GetInstance().ChangeObjectsToGray(ReceiveBtn.gameObject, true, GreyUIController.AtlasName.WorldMap);
        }
    }

    /// <summary>
    /// 显示奖励信息
    /// </summary>
    /// <param name="info"></param>
    void CreateItem(ItemInfo info)
    {
        // Equipment and equipment-chip rewards are swapped for a different entry when
        // selfData.IsMan() is false. The id is offset by 78, and the count and both flags are
        // kept.
        if (info.GetItemType() == ItemType.EQUIP || info.GetItemType() == ItemType.EQUIP_CHIP)
        {
            if (!Singleton<PlayerData>.Instance.selfData.IsMan())
            {
                info = new ItemInfo(info.GetId() + 78, info.GetNum(), true, true);
            }
        }
        // The list stores the possibly swapped info, so GetItemList returns exactly the items
        // shown.
        itemList.Add(info);
        // Each reward is a TreasureEquipItem prefab placed under the grid, so Items.Reposition can
        // lay it out.
        GameObject go = PrefabManager.instance.CreateObject("TreasureEquipItem", Items.transform);
        go.GetComponent<TreasureEquipItem>().Init(info);
        // Turns off the prefab's TweenPosition and TweenScale so they do not move or rescale the
        // icon inside the grid.
        go.GetComponent<TreasureEquipItem>().CloseTween();
        // The two-argument Vector3 sets z to 0, and x and y to 0.6 of the prefab size.
        go.transform.localScale = new Vector3(0.6f, 0.6f);
    }

    /// <summary>
    /// 获取道具列表
    /// </summary>
    /// <returns></returns>
    public List<ItemInfo> GetItemList()
    {
        // Returns the live list built by Init; it is null until Init has run.
        return itemList;
    }
}

/// <summary>
/// 商店界面购买面板
/// </summary>
public class ShopBuyPanel : MonoBehaviour
{
    /// <summary>
    ///  描述
    /// </summary>
    public UILabel DescLabel;
    /// <summary>
    ///  数量
    /// </summary>
    public UILabel NumLabel;
    /// <summary>
    ///  描述
    /// </summary>
    public UILabel TipsLabel;
    /// <summary>
    ///  星星
    /// </summary>
    public Stars MyStars;
    /// <summary>
    ///  图标
    /// </summary>
    public UISprite Icon;
    /// <summary>
    ///  数量
    /// </summary>
    public GameObject Num;
    /// <summary>
    ///  碎片图标
    /// </summary>
    public GameObject ChipIcon;
    /// <summary>
    ///  装备色彩图标
    /// </summary>
    public UISprite RareSprite;

    /// <summary>
    ///  初始化
    /// </summary>
    /// <param name="inf"></param>
    public void Init(ItemInfo inf)
    {
        // Fills the panel for a normal shop purchase, with the price and currency taken from
        // inf.GetPurchase().
        Icon.spriteName = inf.GetItemIconName();
        // The chip marker is shown only for items from the CHIPS table.
        ChipIcon.SetActive(inf.GetTableIndex() == ItemTabelIndex.CHIPS);
        // The "[DEDA78]" and "[-]" pairs are NGUI color tags around the fixed text, so the colored
        // item name keeps its own color. "X" and the count are added only when the count is above
        // 1. GetPurchase()[1] is the price, and GetPurchase()[0] == 0 picks the diamond word,
        // anything else the gold word. For example, count 3 with purchase {1, 500} reads
        // "…X3,需要500金币".
        DescLabel.text = "[DEDA78]" + Singleton<TextTool>.Instance.LanguageForNGUI("购买") + "[-]" + inf.GetColorName() + "[DEDA78]" + (inf.GetNum() > 1 ? "X" + inf.GetNum() : "") + "," + Singleton<TextTool>.Instance.LanguageForNGUI("需要") + inf.GetPurchase()[1] + (inf.GetPurchase()[0] == 0 ? Singleton<TextTool>.Instance.LanguageForNGUI("钻石") : Singleton<TextTool>.Instance.LanguageForNGUI("金币")) + "[-]";
        // Num is only hidden here and never shown again, so for any count other than 1 it keeps
        // whatever state it already had.
        if (inf.GetNum() == 1)
        {
            Num.SetActive(false);
        }
        NumLabel.text = inf.GetNum() + "";
        TipsLabel.text = inf.GetNote();
        // Stars shows as many star objects as the item's rare value.
        MyStars.Init(inf.GetRare());
        RareSprite.spriteName = inf.GetEquipRareBG();
    }

    /// <summary>
    ///  init
    /// </summary>
    /// <param name="inf"></param>
    /// <param name="price"></param>
    public void Init(ItemInfo inf, int price)
    {
        // Variant with a price from the caller, always given in diamonds. The chip marker, count
        // and stars are hidden whatever the item is.
        Icon.spriteName = inf.GetItemIconName();
        ChipIcon.SetActive(false);
        TipsLabel.text = inf.GetNote();
        DescLabel.text = "[DEDA78]" + Singleton<TextTool>.Instance.LanguageForNGUI("购买") + "[-]" + inf.GetColorName() + "[DEDA78]" + (inf.GetNum() > 1 ? "X" + inf.GetNum() : "") + "," + Singleton<TextTool>.Instance.LanguageForNGUI("需要") + price + Singleton<TextTool>.Instance.LanguageForNGUI("钻石") + "[-]";
        Num.SetActive(false);
        MyStars.gameObject.SetActive(false);
        RareSprite.spriteName = inf.GetEquipRareBG();
    }

    /// <summary>
    /// Arena purchase: the cost is count × GetJinjiGold(), in the arena currency. For example,
    /// count 2 at 30 each reads "需要60竞技币". The chip marker, count and stars are hidden as in the
    /// priced variant.
    /// </summary>
    public void InitArena(ItemInfo inf)
    {
        Icon.spriteName = inf.GetItemIconName();
        ChipIcon.SetActive(false);
        TipsLabel.text = inf.GetNote();
        DescLabel.text = "[DEDA78]" + Singleton<TextTool>.Instance.LanguageForNGUI("购买") + "[-]" + inf.GetColorName() + "[DEDA78]" + (inf.GetNum() > 1 ? "X" + inf.GetNum() : "") + "," + Singleton<TextTool>.Instance.LanguageForNGUI("需要") + (inf.GetNum() * inf.GetJinjiGold()) + Singleton<TextTool>.Instance.LanguageForNGUI("竞技币") + "[-]";
        Num.SetActive(false);
        MyStars.gameObject.SetActive(false);
        RareSprite.spriteName = inf.GetEquipRareBG();
    }
}

/// <summary>
///  商店界面项目
/// </summary>
public class ShopItem : MonoBehaviour
{
    /// <summary>
    ///  图标
    /// </summary>
    public UISprite Icon;
    /// <summary>
    ///  数量
    /// </summary>
    public UILabel NumLabel;
    /// <summary>
    ///  名称
    /// </summary>
    public UILabel NameLabel;
    /// <summary>
    ///  星星
    /// </summary>
    public Stars MyStars;
    /// <summary>
    ///  价格
    /// </summary>
    public UILabel GoldLabel;
    /// <summary>
    ///  商店按钮
    /// </summary>
    public Btn ShopItemBtn;
    /// <summary>
    ///  价格图标
    /// </summary>
    public UISprite SaleIcon;
    /// <summary>
    ///  提示亮度
    /// </summary>
    public UISprite Light;
    /// <summary>
    ///  卖完了
    /// </summary>
    public GameObject SellOutIcon;
    /// <summary>
    ///  碎片图标
    /// </summary>
    public GameObject ChipIcon;
    /// <summary>
    ///  装备色彩背景
    /// </summary>
    public UISprite RareSprite;

    /// <summary>
    /// Set by Init and read again by every Refresh and by GetInfo.
    /// </summary>
    private ItemInfo info;
    /// <summary>
    /// Chooses between the arena price, which scales with the count, and the normal GetPurchase
    /// price in Refresh.
    /// </summary>
    private bool isArena = false;
    /// <summary>
    ///  初始化
    /// </summary>
    /// <param name="inf"></param>
    public void Init(ItemInfo inf, GameObject bin, bool isArena = false)
    {
        // The info is stored before Refresh is called at the end, because Refresh reads only the
        // stored fields.
        info = inf;
        this.isArena = isArena;
        ChipIcon.SetActive(inf.GetTableIndex() == ItemTabelIndex.CHIPS);
        MyStars.gameObject.SetActive(false);
        Light.gameObject.SetActive(false);
        // A glow is shown only for real rare levels above 1, using sprite "EquipBGLight" + (level
        // - 1). Level 3 gives "EquipBGLight2"; levels 0 and 1 show no glow.
        if (inf.GetRealRareLv() > 1)
        {
            Light.gameObject.SetActive(true);
            Light.spriteName = "EquipBGLight" + (inf.GetRealRareLv() - 1);
        }
        RareSprite.spriteName = info.GetEquipRareBG();
        ShopItemBtn.bin = bin;
        Refresh();
    }

    /// <summary>
    /// Re-reads the stored info, so it can be called after the item's count or price changes to
    /// update the cell without running Init again.
    /// </summary>
    public void Refresh()
    {
        Icon.spriteName = info.GetItemIconName();
        NumLabel.text = info.GetNum() + "";
        NameLabel.SetText(info.GetColorName());
        if (isArena)
        {
            // Arena cells show count × GetJinjiGold() next to the fixed "ArenaIcon" sprite.
            GoldLabel.text = info.GetJinjiGold() * info.GetNum() + "";
            SaleIcon.spriteName = "ArenaIcon";
        }
        else
        {
            // Normal cells show GetPurchase()[1] as the price; the currency icon is "Diamond" when
            // GetPurchase()[0] is 0, otherwise "Gold". This price does not scale with the count.
            GoldLabel.text = info.GetPurchase()[1] + "";
            SaleIcon.spriteName = info.GetPurchase()[0] == 0 ? "Diamond" : "Gold";
        }

        // Resizes the currency sprite to its atlas size after its sprite name was swapped.
        SaleIcon.MakePixelPerfect();
        // A count of zero or less marks the cell as sold out.
        SellOutIcon.SetActive(info.GetNum() <= 0);
    }

    public ItemInfo GetInfo()
    {
        return info;
    }
}

/// <summary>
///  签到奖励项目
/// </summary>
public class SignRewardItem : MonoBehaviour
{
    /// <summary>
    ///  图标
    /// </summary>
    public UISprite Icon;
    /// <summary>
    ///  名称
    /// </summary>
    public UILabel NameLabel;
    /// <summary>
    ///  项目按钮
    /// </summary>
    public Btn ItemBtn;
    /// <summary>
    ///  数量
    /// </summary>
    public UILabel NumLabel;
    /// <summary>
    ///  数量
    /// </summary>
    public GameObject Num;
    /// <summary>
    ///  完成
    /// </summary>
    public GameObject IsDone;
    /// <summary>
    ///  亮度
    /// </summary>
    public UISprite Light;
    /// <summary>
    /// 碎片图标
    /// </summary>
    public GameObject ChipIcon;
    /// <summary>
    /// 装备色彩背景
    /// </summary>
    public UISprite RareSprite;
    /// <summary>
    ///  第几天
    /// </summary>
    public UILabel DayLabel;

    /// <summary>
    /// Read back by GetItemInfo and replaced by ResetItemInfo; only Init updates the widgets from
    /// it.
    /// </summary>
    private ItemInfo info;
    /// <summary>
    /// Sign-in slot number, stored by Init and returned by GetID.
    /// </summary>
    private int id;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="inf"></param>
    /// <param name="bin"></param>
    public void Init(ItemInfo inf, GameObject bin, int id)
    {
        info = inf;
        // The count badge is shown only for counts above 1. The currency branch below hides it
        // again.
        Num.SetActive(info.GetNum() > 1);
        // For the gold, diamond and fight item ids, the amount is written in front of the plain
        // name instead of using a badge. Other items show the colored name on a white label, with
        // the count in NumLabel.
        if (info.GetId() == (int)GameConfig.GOLD_ITEMID || info.GetId() == (int)GameConfig.DAIMOND_ITEMID || info.GetId() == (int)GameConfig.FIGHT_ITEMID)
        {
            Num.SetActive(false);
            NameLabel.text = info.GetNum() + info.GetName();
        }
        else
        {
            NameLabel.color = Color.white;
            NameLabel.text = info.GetColorName();
            NumLabel.text = info.GetNum().ToString();
        }
        Icon.spriteName = info.GetItemIconName();
        ChipIcon.SetActive(info.GetTableIndex() == ItemTabelIndex.CHIPS);
        // Slots numbered below the player's current sign index are marked done. For example, with
        // current index 4, slot 3 is done and slot 4 is not.
        if (id < Singleton<PlayerData>.Instance.GetSignInfo().GetCurrentSignIndex())
        {
            IsDone.SetActive(true);
        }
        else
        {
            IsDone.SetActive(false);
        }
        ItemBtn.bin = bin;
        this.id = id;
        Light.gameObject.SetActive(false);
        // Same glow rule as the shop cell: real rare level above 1 gives "EquipBGLight" + (level -
        // 1).
        if (info.GetRealRareLv() > 1)
        {
            Light.gameObject.SetActive(true);
            Light.spriteName = "EquipBGLight" + (info.GetRealRareLv() - 1);
        }
        RareSprite.spriteName = info.GetEquipRareBG();
        // The day caption uses the same id as the done check.
        DayLabel.SetText("第{0}天", id);
    }

    /// <summary>
    ///  获取项目信息
    /// </summary>
    /// <returns></returns>
    public ItemInfo GetItemInfo()
    {
        return info;
    }

    /// <summary>
    ///  重置项目信息
    /// </summary>
    /// <param name="ninfo"></param>
    public void ResetItemInfo(ItemInfo ninfo)
    {
        // Only swaps the stored info; no widget is redrawn, so the display keeps the old item
        // until Init runs again.
        info = ninfo;
    }

    /// <summary>
    ///  设置是否完成
    /// </summary>
    /// <param name="isDone"></param>
    public void SetIsDone(bool isDone)
    {
        // Lets the owner set the done marker directly, without rerunning the sign-index check in
        // Init.
        IsDone.SetActive(isDone);
    }

    /// <summary>
    ///  获取ID
    /// </summary>
    /// <returns></returns>
    public int GetID()
    {
        return id;
    }
}

/// <summary>
///  技能描述
/// </summary>
public class SkillsDescLabel : MonoBehaviour 
{
    /// <summary>
    ///  名称
    /// </summary>
    public UILabel NameLabel;
    /// <summary>
    ///  描述
    /// </summary>
    public UILabel DescLabel;

    /// <summary>
    ///  初始化
    /// </summary>
    /// <param name="info"></param>
    public void Init(SkillInfo info)
    {
        // Active skills show their own formatted description. Inactive ones show the description
        // of a new SkillInfo built from the same id with arguments 1 and 1.
        NameLabel.SetText(info.GetName());
        if (info.IsActive())
        {
            DescLabel.text = info.GetFormatDes();
        }
        else
        {
            SkillInfo tmp = new SkillInfo(info.GetId(), 1, 1);
            DescLabel.text = tmp.GetFormatDes();
        }
    }
}

/// <summary>
///  技能图标项
/// </summary>
public class SkillsItem : MonoBehaviour
{
    /// <summary>
    ///  技能背景
    /// </summary>
    public UISprite SkillBG;
    /// <summary>
    ///  技能锁定
    /// </summary>
    public UISprite SkillLock;
    /// <summary>
    ///  技能提升
    /// </summary>
    public UISprite SkillUp;
    /// <summary>
    ///  等级
    /// </summary>
    public UILabel LevelNumLabel;
    /// <summary>
    ///  技能名称
    /// </summary>
    public UILabel NameLabel;
    /// <summary>
    ///  等级
    /// </summary>
    public UILabel LevelLabel;
    /// <summary>
    ///  位置动画
    /// </summary>
    public TweenPosition tweenPosition;
    /// <summary>
    ///  缩放动画
    /// </summary>
    public TweenScale tweenScale;
    /// <summary>
    /// Shown by Init only when the skill's GetType() is 2.
    /// </summary>
    public GameObject MercenarySkillIcon;
    /// <summary>
    /// 新技能显示
    /// </summary>
    public GameObject NewIcon;
    /// <summary>
    ///  技能信息
    /// </summary>
    private SkillInfo info;
    /// <summary>
    ///  索引
    /// </summary>
    private int Index = 0;
    /// <summary>
    ///  旧深度
    /// </summary>
    private int oldDepth = 0;
    /// <summary>
    ///  旧选择
    /// </summary>
    private bool oldSelect = false;

    /// <summary>
    ///  获取索引
    /// </summary>
    /// <returns></returns>
    public int GetIndex()
    {
        // Position of this icon in its row, used by OnMove to work out its offset from the
        // selected one.
        return Index;
    }

    /// <summary>
    ///  初始化
    /// </summary>
    /// <param name="inf"></param>
    /// <param name="index"></param>
    public void Init(SkillInfo inf, int index)
    {
        // Stores the skill and fills the icon. State 8 both shows NewIcon and calls Open, and
        // NewIcon is decided before Open runs.
        info = inf;
        SkillUp.gameObject.SetActive(info.CheckNeedShowRed());
        NewIcon.SetActive(info.GetState() == 8);
        //拥有时开启技能，已开启的无作用
        if (info.GetState() == 8)//拿到新技能，已开启的无作用
        {
            info.Open();//开启技能
        }
        Index = index;
        // Stores the background's starting depth, so SetSelect can tell whether the +100 raise is
        // in effect before lowering it.
        oldDepth = SkillBG.depth;
        // The icon sprite is "SkillIcon" followed by the skill's icon id.
        SkillBG.spriteName = "SkillIcon" + info.GetIconID();
        MercenarySkillIcon.SetActive(inf.GetType() == 2);
        // The lock overlay is shown for any skill that is not active.
        SkillLock.gameObject.SetActive(!info.IsActive());
        LevelNumLabel.text = info.GetLv(false) + "";
        NameLabel.text = info.GetName();
    }

    /// <summary>
    ///  获取技能信息
    /// </summary>
    /// <returns></returns>
    public SkillInfo GetInfo()
    {
        return info;
    }

    /// <summary>
    ///  刷新
    /// </summary>
    public void Refresh()
    {
        // Updates only the level text and the upgrade marker. The icon, lock and name stay as Init
        // set them.
        LevelNumLabel.text = info.GetLv(false) + "";
        SkillUp.gameObject.SetActive(info.CheckNeedShowRed());
    }

    /// <summary>
    ///  处理移动
    /// </summary>
    /// <param name="isSelect"></param>
    /// <param name="index"></param>
    public void OnMove(bool isSelect, int index)
    {
        // Spacing is 210 scaled by 0.6 for type 0 skills, which gives 126. Other types use 210.
        int Space = (int)(210 * (info.GetType() == 0 ? 0.6f : 1));
        tweenPosition.from = gameObject.transform.localPosition;
        // The target x is (own index − selected index) × spacing, so the selected icon slides to x
        // = 0. For example, own index 3, selected 1 and type 0 give 2 × 126 = 252. The current y
        // is kept and z is set to 0.
        tweenPosition.to = new Vector3((Index - index) * Space, gameObject.transform.localPosition.y, 0);
        tweenPosition.duration = 0.5f;
        // Starts a new half-second move from wherever the icon is now, even if an earlier tween
        // was still running.
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();

        // The scale and depth change is started together with the move.
        SetSelect(isSelect);
    }

    /// <summary>
    ///  设置选择状态
    /// </summary>
    /// <param name="isSelect"></param>
    void SetSelect(bool isSelect)
    {
        // Acts only when the selection actually changes, so repeated OnMove calls with the same
        // flag just move the icon. Type 0 icons rest at 0.6 and grow to 1 when selected; other
        // types rest at 1 and grow to 1.5.
        tweenScale.duration = 0.5f;
        if (oldSelect != isSelect)
        {
            oldSelect = isSelect;
            if (oldSelect)
            {
                tweenScale.from = gameObject.transform.localScale;
                if (info.GetType() == 0)
                {
                    tweenScale.to = Vector3.one;
                }
                else
                {
                    tweenScale.to = new Vector3(1.5f, 1.5f, 1.5f);
                }
                tweenScale.ResetToBeginning();
                tweenScale.PlayForward();
                // Each widget of the selected icon is raised by 100 in depth so it draws above its
                // neighbours. NewIcon and MercenarySkillIcon need a UISprite component, because
                // GetComponent is used on them directly.
                SkillBG.depth += 100;
                SkillLock.depth += 100;
                SkillUp.depth += 100;
                LevelNumLabel.depth += 100;
                LevelLabel.depth += 100;
                NameLabel.depth += 100;

                NewIcon.GetComponent<UISprite>().depth += 100;
                MercenarySkillIcon.GetComponent<UISprite>().depth += 100;

                // Enlarged non-type-0 icons hide their name label; deselecting shows it again.
                if (info.GetType() != 0)
                {
                    NameLabel.gameObject.SetActive(false);
                }
            }
            else
            {
                tweenScale.from = gameObject.transform.localScale;
                if (info.GetType() == 0)
                {
                    tweenScale.to = new Vector3(0.6f, 0.6f, 0.6f);
                }
                else
                {
                    tweenScale.to = Vector3.one;
                }
                tweenScale.ResetToBeginning();
                tweenScale.PlayForward();
                NameLabel.gameObject.SetActive(true);
                // Depths are lowered only when the background is exactly 100 above the depth
                // stored in Init, so a second deselect cannot push the widgets below their
                // starting depth.
                if (SkillBG.depth - oldDepth == 100)
                {
                    SkillBG.depth -= 100;
                    SkillLock.depth -= 100;
                    SkillUp.depth -= 100;
                    LevelNumLabel.depth -= 100;
                    LevelLabel.depth -= 100;
                    NameLabel.depth -= 100;

                    NewIcon.GetComponent<UISprite>().depth -= 100;
                    MercenarySkillIcon.GetComponent<UISprite>().depth -= 100;
                }
            }
        }
    }
}

/// <summary>
///  技能提示面板
/// </summary>
public class SkillTipPanel : ButtonInterface
{
    /// <summary>
    ///  提示标签
    /// </summary>
    public UILabel TipLabel;
    /// <summary>
    ///  操练子项
    /// </summary>
    public ExercisesItem Item;
    /// <summary>
    ///  修炼突破按钮
    /// </summary>
    public GameObject ExeUpgradeBtn;
    /// <summary>
    ///  晋升按钮
    /// </summary>
    public GameObject ClipwayBtn;
    /// <summary>
    ///  操练基础数据
    /// </summary>
    private ExercisesConfig exeConfig;

    /// <summary>
    ///  初始化
    /// </summary>
    /// <param name="info"></param>
    public void Init(SkillInfo info)
    {
        // Walks every exercise config and its skills to find the one that unlocks this skill. The
        // first match fills the panel and returns; if none matches, the panel keeps its previous
        // content.
        List<ExercisesConfig> lists = GameDB.GetExercisesConfigs();
        for (int i = 0; i < lists.Count; i++)
        {
            List<SkillInfo> skills = GetSkills(lists[i]);
            for (int j = 0; j < skills.Count; j++)
            {
                // GetSkills can return null entries from selfData.GetSkill, so these are skipped
                // before comparing ids.
                if (skills[j] != null)
                {
                    if (skills[j].GetId() == info.GetId())
                    {
                        // An active exercise shows the promotion button (ClipwayBtn); an inactive
                        // one shows the upgrade button instead.
                        bool active = Singleton<PlayerData>.Instance.selfData.GetExrecisesById(lists[i]._id).IsActive();
                        ExeUpgradeBtn.SetActive(!active);
                        ClipwayBtn.SetActive(active);
                        // Quality is used as a 1-based index into Utils.rareColors. The same color
                        // wraps the exercise name and the required level from
                        // skills[j].UnlockLv().
                        TipLabel.SetText("[DEDA78]将秘籍[-][{0}]{1}[-][DEDA78]修炼到[-][{2}]{3}[-][DEDA78]级后开启此技能！[-]", Utils.rareColors[lists[i].Quality - 1], Singleton<TextTool>.Instance.LanguageForNGUI(lists[i].Name), Utils.rareColors[lists[i].Quality - 1], skills[j].UnlockLv());

                        // Stored so that a later ClipwayBtn touch can open ClipPathway for this
                        // exercise.
                        exeConfig = lists[i];
                        Item.Init(lists[i]);

                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    ///  获取技能信息
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    public List<SkillInfo> GetSkills(ExercisesConfig config)
    {
        List<SkillInfo> skills = new List<SkillInfo>();
        // SkillIDValue is read with 1-based positions, from 1 up to and including ListCount().
        for (int i = 1; i <= config.SkillIDValue.ListCount(); i++)
        {
            skills.Add(Singleton<PlayerData>.Instance.selfData.GetSkill((int)config.SkillIDValue.GetValue(i)));
        }
        return skills;
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "CloseTipBtn":
                gameObject.SetActive(false);
                break;
            case "ClipwayBtn":
                {
                    // Creates the ClipPathway panel as a sibling, under this panel's parent. It
                    // uses exeConfig, which is set only by a matching Init.
                    PrefabManager.instance.CreateObject("ClipPathway", transform.parent).GetComponent<ClipPathway>().Init(exeConfig, null);
                }
                break;
        }
    }
}

/// <summary>
///  星星
/// </summary>
public class Stars : MonoBehaviour
{
    public GameObject[] MyStars;

    /// <summary>
    /// Turns on the first index star objects and turns off the rest, skipping null slots. An index
    /// of 0 hides all; any value at or above the array length shows all.
    /// </summary>
    public void Init(int index)
    {
        for (int i = 0; i < MyStars.Length; i++)
        {
            if (MyStars[i] != null)
                MyStars[i].SetActive(i < index);
        }
    }
}

/// <summary>
/// 强化结束面板
/// </summary>
public class StrengthenEndPanel : MonoBehaviour 
{
    /// <summary>
    /// 描述
    /// </summary>
    public UILabel DescLabel;
    /// <summary>
    /// 等级标签
    /// </summary>
    public UILabel LevelLabel;
    /// <summary>
    /// 图标
    /// </summary>
    public UISprite Icon;
    /// <summary>
    /// 装备色彩图标
    /// </summary>
    public UISprite RareSprite;
    /// <summary>
    /// 进度条
    /// </summary>
    public UIProgressBar Bar;
    /// <summary>
    /// 标签集合
    /// </summary>
    private string[] labels;
    /// <summary>
    /// 标签文本
    /// </summary>
    private string labelText;
    /// <summary>
    /// 索引
    /// </summary>
    private int index = 0;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="info"></param>
    /// <param name="desc"></param>
    public void Init(ItemInfo info, string desc)
    {
        // Splits desc into lines, shows the first one at once, and then adds one more line every
        // 0.5 seconds through Change.
        Bar.value = 1f;
        // Split always returns at least one element, even for an empty string, so labels[0] below
        // exists.
        labels = desc.Split('\n');
        index = 0;
        labelText = "";
        labelText += labels[index] + "\n";
        DescLabel.text = labelText;
        LevelLabel.text = "LV" + info.GetLv(false);
        Icon.spriteName = info.GetItemIconName();
        RareSprite.spriteName = info.GetEquipRareBG();
        Invoke("Change", 0.5f);
    }

    /// <summary>
    ///  改变
    /// </summary>
    void Change()
    {
        // Each tick adds the next line and schedules itself again. For "a\nb\nc", a shows at 0 s,
        // a and b at 0.5 s, all three at 1.0 s, and the tick at 1.5 s finds index 3 ≥ 3 and stops.
        Bar.value = 1f;
        index++;
        if (index >= labels.Length)
        {
            CancelInvoke("Change");
            return;
        }
        labelText += labels[index] + "\n";
        DescLabel.text = labelText;
        Invoke("Change", 0.5f);

    }
}

/// <summary>
///  洗练套装属性
/// </summary>
public class SuitAttribute : MonoBehaviour 
{
    public UILabel ThreeLabel1;
    public UILabel ThreeLabel2;
    public UILabel FourLabel1;
    public UILabel FourLabel2;
    public UILabel FiveLabel1;
    public UILabel FiveLabel2;
    public UILabel SixLabel1;
    public UILabel SixLabel2;

    private SuitConfig suitConfig;
    /// <summary>
    /// 更新属性
    /// </summary>
    /// <param name="suitID"></param>
    public void Init(int suitID)
    {
        // The four attribute slots of the suit config fill the rows labelled Three, Four, Five and
        // Six in order. Each row shows the attribute name and its value with a "+" prefix.
        suitConfig = GameDB.GetSuitConfig(suitID);
        ThreeLabel1.text = GameDB.GetAttributeConfig(suitConfig.AttID1).GetName();
        ThreeLabel2.text = "+" + suitConfig.AttValue1;
        FourLabel1.text = GameDB.GetAttributeConfig(suitConfig.AttID2).GetName();
        FourLabel2.text = "+" + suitConfig.AttValue2;
        FiveLabel1.text = GameDB.GetAttributeConfig(suitConfig.AttID3).GetName();
        FiveLabel2.text = "+" + suitConfig.AttValue3;
        SixLabel1.text = GameDB.GetAttributeConfig(suitConfig.AttID4).GetName();
        SixLabel2.text = "+" + suitConfig.AttValue4;
    }
}

/// <summary>
///  任务子项
/// </summary>
public class TaskItem : ButtonInterface 
{
    /// <summary>
    ///  图标
    /// </summary>
    public UISprite Icon;
    /// <summary>
    ///  名称
    /// </summary>
    public UILabel NameLabel;
    /// <summary>
    ///  描述
    /// </summary>
    public UILabel DescLabel;
    /// <summary>
    ///  奖励
    /// </summary>
    public UILabel RewardLabel;
    /// <summary>
    ///  提示
    /// </summary>
    public UILabel tip;
    /// <summary>
    ///  完成按钮
    /// </summary>
    public Btn DoneBtn;

    /// <summary>
    ///  任务信息
    /// </summary>
    private TaskInfo taskInfo;
    /// <summary>
    /// Called from procTouchUp with this task, or with null when a type-2 task fails its check, so
    /// the receiver has to accept null.
    /// </summary>
    private System.Action<TaskInfo> callback;

    /// <summary>
    ///  初始化
    /// </summary>
    /// <param name="info"></param>
    /// <param name="cb"></param>
    public void Init(TaskInfo info, System.Action<TaskInfo> cb)
    {
        callback = cb;
        taskInfo = info;
        // The icon sprite is "taskicon" followed by the task's GetType() value.
        Icon.spriteName = "taskicon" + info.GetType();
        NameLabel.text = info.GetTaskType();
        DescLabel.text = info.GetDescribe();
        // Each non-zero reward adds a piece of text to this string, and the pieces are separated
        // by two spaces.
        string rewardtext = "";
        if (info.GetGoldReward() > 0)
        {
            rewardtext += info.GetGoldReward() + Singleton<TextTool>.Instance.LanguageForNGUI("金币") + "  ";
        }
        if (info.GetDiamondReward() > 0)
        {
            RewardLabel.SetText("{0}钻石", info.GetDiamondReward());
            rewardtext += info.GetDiamondReward() + Singleton<TextTool>.Instance.LanguageForNGUI("钻石") + "  ";
        }
        if (info.GetItemCount() > 0)
        {
            // The item name comes from a new ItemInfo built from the task's item id; the count
            // follows after "X".
            ItemInfo tmpinfo = new ItemInfo(info.GetItemID());
            rewardtext += tmpinfo.GetName() + "X" + info.GetItemCount();
        }
        if (info.GetActive() > 0)
        {
            rewardtext += "  " + Singleton<TextTool>.Instance.LanguageForNGUI("活跃度") + "X" + info.GetActive();
        }
        // Tasks with type name 14 also show the remaining month-card days, but only while the
        // player has a month card.
        if (info.GetTypeName() == 14)
        {
            if (Singleton<PlayerData>.Instance.HasMonthCard())
            {
                rewardtext += "  " + string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("剩余{0}天"), Singleton<PlayerData>.Instance.GetMonthCardRemainingDay());
            }
        }

        //限时任务（签到，每日获得奖励的任务加上完成次数）
        if (info.IsCountTask() && info.GetState() != (int)TASK_STATUS.DONE)
        {
            NameLabel.text += " " + string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("(已完成{0}次)"), info.GetDayCount());
        }
        RewardLabel.text = rewardtext;
        // The tip starts as not done. FINISH shows DoneBtn; DONE hides the button and switches the
        // tip to done; any other state hides the button and keeps the not-done tip.
        tip.SetText("未完成");
        if (info.GetState() == (int)TASK_STATUS.FINISH)
        {
            DoneBtn.gameObject.SetActive(true);
        }
        else
        {
            if (info.GetState() == (int)TASK_STATUS.DONE)
            {
                tip.SetText("已完成");
            }
            DoneBtn.gameObject.SetActive(false);
        }
    }

    public override void procTouchUp(GameObject n)
    {
        if (n.name == "DoneBtn")
        {
            // Type-2 tasks must also pass CheckGetPowerTask before they are handed on. On failure,
            // the callback gets null and a "未完成" tip is shown.
            if (taskInfo.GetTypeName() == 2)
            {
                if (taskInfo.CheckGetPowerTask())
                {
                    callback(taskInfo);
                }
                else
                {
                    callback(null);
                    TipTools.ShowTip("未完成", 2);
                }
            }
            else
            {
                callback(taskInfo);
            }
        }
    }

    /// <summary>
    ///  获取任务信息
    /// </summary>
    /// <returns></returns>
    public TaskInfo GetInfo()
    {
        return taskInfo;
    }
}

/// <summary>
/// 累计购买子项
/// </summary>
public class TotalUseDiamondItem : ButtonInterface 
{
    /// <summary>
    /// 数量标签
    /// </summary>
    public UILabel CountLabel;
    /// <summary>
    /// 进度数量标签
    /// </summary>
    public UILabel ProCountLabel;
    /// <summary>
    /// 图标1
    /// </summary>
    public UISprite Icon1;
    /// <summary>
    /// 图标2
    /// </summary>
    public UISprite Icon2;
    /// <summary>
    /// 数量1
    /// </summary>
    public UILabel Num1;
    /// <summary>
    /// 数量2
    /// </summary>
    public UILabel Num2;
    /// <summary>
    /// 状态1
    /// </summary>
    public GameObject State1;
    /// <summary>
    /// 状态2
    /// </summary>
    public GameObject State2;
    /// <summary>
    /// 状态3
    /// </summary>
    public GameObject State3;
    /// <summary>
    /// 领取按钮
    /// </summary>
    public Btn ReceiveBtn;
    /// <summary>
    /// 购买基础数据
    /// </summary>
    private BuyConfig config;
    /// <summary>
    /// 索引
    /// </summary>
    private int index;
    /// <summary>
    /// 数量
    /// </summary>
    private int count = 0;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="index"></param>
    /// <param name="bin"></param>
    public void Init(int index, int count, GameObject bin)
    {
        // The config is loaded before Refresh runs, because Refresh reads config.Number3. GameDB
        // ids are 1-based (index + 1), while GetBuyState() is indexed from 0 with index.
        this.count = count;
        config = GameDB.GetBuyConfig(index + 1);
        this.index = index;
        Refresh();
        ReceiveBtn.bin = bin;
        // Number3 is the required amount; Refresh compares the count passed in with it.
        CountLabel.SetText("{0}颗", config.Number3);
        ItemInfo info = new ItemInfo(config.ID1);
        // Like SevenDaySignItem, equipment and equipment-chip rewards are replaced by the entry 78
        // ids higher when IsMan() is false.
        if (info.GetItemType() == ItemType.EQUIP_CHIP || info.GetItemType() == ItemType.EQUIP)
        {
            if (!Singleton<PlayerData>.Instance.selfData.IsMan())
            {
                info = new ItemInfo(config.ID1 + 78);
            }
        }
        Icon1.spriteName = info.GetItemIconName();
        Num1.color = Color.white;
        Num1.text = info.GetColorName();

        info = new ItemInfo(config.ID2);
        if (info.GetItemType() == ItemType.EQUIP_CHIP || info.GetItemType() == ItemType.EQUIP)
        {
            if (!Singleton<PlayerData>.Instance.selfData.IsMan())
            {
                info = new ItemInfo(config.ID2 + 78);
            }
        }
        Icon2.spriteName = info.GetItemIconName();
        // The second reward shows config.Number2 as its count, while the first shows only its
        // colored name.
        Num2.text = config.Number2.ToString();
    }

    /// <summary>
    /// With buy state 0, the row is either in progress (State1) or ready to claim (State2). Any
    /// other buy state means claimed (State3). For example, with Number3 100: count 40 gives
    /// "40/100" and State1, and count 150 gives "100/100" and State2.
    /// </summary>
    public void Refresh()
    {
        State1.SetActive(false);
        State2.SetActive(false);
        State3.SetActive(false);
        if (Singleton<PlayerData>.Instance.GetBuyState()[index] == 0)
        {
            if (count >= config.Number3)
            {
                State2.SetActive(true);
                // The progress text is capped at the target, so overshooting never shows more than
                // Number3/Number3.
                ProCountLabel.text = config.Number3 + "/" + config.Number3;
            }
            else
            {
                State1.SetActive(true);
                ProCountLabel.text = count + "/" + config.Number3;
            }
        }
        else
        {
            ProCountLabel.text = config.Number3 + "/" + config.Number3;
            State3.SetActive(true);
        }
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "Item1":
                // Builds the info from the raw config id; ShowItem then applies the IsMan() swap
                // itself.
                ItemInfo info = new ItemInfo(config.ID1);
                ShowItem(info);
                break;
            case "Item2":
                info = new ItemInfo(config.ID2);
                ShowItem(info);
                break;
        }
        
    }

    /// <summary>
    /// 显示物品
    /// </summary>
    /// <param name="info"></param>
    void ShowItem(ItemInfo info)
    {
        // Applies the same 78-id swap for equipment and chips before picking the kind of preview.
        if ((info.GetItemType() == ItemType.EQUIP || info.GetItemType() == ItemType.EQUIP_CHIP) && !Singleton<PlayerData>.Instance.selfData.IsMan())
            info = new ItemInfo(info.GetId() + 78);
        if (info.GetItemType() == ItemType.EQUIP)
        {
            TipTools.ShowEquipItemShow(info);
        }
        else if (info.GetItemType() == ItemType.EQUIP_CHIP)
        {
            // A chip is previewed as the equipment whose id GetCompId() returns.
            ItemInfo tmp = new ItemInfo(info.GetCompId());
            TipTools.ShowEquipItemShow(tmp);
        }
        else if (info.GetItemType() == ItemType.MERCENARY || info.GetItemType() == ItemType.MERCENARY_CHIP)
        {
            // Mercenaries and mercenary chips are previewed from a MercenarInfo built from the
            // item's GetParam().
            TipTools.ShowMercenaryItemShow(new MercenarInfo(info.GetParam()));
        }
        else
        {
            TipTools.ShowTip(info.GetNote(),2);
        }
    }

    /// <summary>
    /// 获取购买基础数据
    /// </summary>
    /// <returns></returns>
    public BuyConfig GetBuyConfig()
    {
        return config;
    }
}

/// <summary>
///  宝箱装备项目
/// </summary>
public class TreasureEquipItem : ButtonInterface 
{
    /// <summary>
    ///  图标
    /// </summary>
    public UISprite Icon;
    /// <summary>
    ///  碎片图标
    /// </summary>
    public GameObject ChipIcon;
    /// <summary>
    ///  数量
    /// </summary>
    public UILabel NumLabel;
    /// <summary>
    ///  名称
    /// </summary>
    public UILabel NameLabel;
    /// <summary>
    ///  亮度
    /// </summary>
    public UISprite Light;
    /// <summary>
    /// 装备色彩图标
    /// </summary>
    public UISprite RareSprite;
    /// <summary>
    /// 转换成碎片
    /// </summary>
    public GameObject ItemToChipLabel;

    /// <summary>
    ///  装备信息
    /// </summary>
    private ItemInfo info;

    /// <summary>
    ///  关闭动画
    /// </summary>
    public void CloseTween()
    {
        // Both tween components must exist on the prefab; disabling them stops any motion they
        // would play.
        GetComponent<TweenPosition>().enabled = false;
        GetComponent<TweenScale>().enabled = false;
    }

    /// <summary>
    ///  初始化
    /// </summary>
    /// <param name="inf"></param>
    public void Init(ItemInfo inf)
    {
        info = inf;
        Icon.spriteName = info.GetItemIconName();
        ChipIcon.SetActive(inf.GetTableIndex() == ItemTabelIndex.CHIPS);
        // The "to chip" label follows the info's flag, and the flag is then cleared on that info.
        ItemToChipLabel.SetActive(info.GetItemToClip());
        info.SetItemToClip(false);
        // Currency-type items show no count text. A positive amount is written before the name;
        // otherwise only the name is shown.
        if (info.GetId() == (int)GameConfig.DAIMOND_ITEMID 
            || info.GetId() == (int)GameConfig.GOLD_ITEMID 
            || info.GetId() == (int)GameConfig.FIGHT_ITEMID)
        {
            NumLabel.text = "";
            if (info.GetNum() > 0)//领取签到道具
            {
                NameLabel.text = info.GetNum() + info.GetName();
            }
            else
            {
                NameLabel.text = info.GetName();//领取技能等级上限提升道具
            }
        }
        else
        {
            if (info.GetNum() > 0)
            {
                NumLabel.text = "X" + inf.GetNum();
                // Counts are left-aligned for chips and right-aligned for all other items; a count
                // of zero or less leaves the text empty.
                NumLabel.alignment = inf.GetTableIndex() == ItemTabelIndex.CHIPS?NGUIText.Alignment.Left:NGUIText.Alignment.Right;
            }
            else
            {
                NumLabel.text = "";
            }
            NameLabel.color = Color.white;
            NameLabel.text = info.GetColorName();
        }
        Light.gameObject.SetActive(false);
        // The glow uses the same rare-level rule as the shop cell, but never appears for items
        // from the ITEMS table.
        if (inf.GetRealRareLv() > 1 && inf.GetTableIndex() != ItemTabelIndex.ITEMS)
        {
            Light.gameObject.SetActive(true);
            Light.spriteName = "EquipBGLight" + (inf.GetRealRareLv() - 1);
        }
        RareSprite.spriteName = info.GetEquipRareBG();
    }

    /// <summary>
    /// Any touch on this component opens a preview, whatever object n is. It uses the same kinds of
    /// preview as TotalUseDiamondItem.ShowItem, but without the 78-id swap, so it shows the stored
    /// info as it is.
    /// </summary>
    public override void procTouchUp(GameObject n)
    {
        if (info.GetItemType() == ItemType.EQUIP)
        {
            TipTools.ShowEquipItemShow(info);
        }
        else if (info.GetItemType() == ItemType.EQUIP_CHIP)
        {
            ItemInfo tmp = new ItemInfo(info.GetCompId());
            TipTools.ShowEquipItemShow(tmp);
        }
        else if (info.GetItemType() == ItemType.MERCENARY || info.GetItemType() == ItemType.MERCENARY_CHIP)
        {
            TipTools.ShowMercenaryItemShow(new MercenarInfo(info.GetParam()));
        }
        else
        {
            TipTools.ShowTip(info.GetNote(), 2);
        }
    }
}
