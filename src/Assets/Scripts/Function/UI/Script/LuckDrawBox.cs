/*
 * Drives one lottery box, either gold or diamond, chosen by Init. Update polls the player's
 * LuckDraw data every frame and switches between the free-draw button and the paid button with a
 * countdown bar. GetLuckItem performs the free draw and switches the box back to the paid layout.
 */
using UnityEngine;

public class LuckDrawBox : MonoBehaviour {

    public UILabel DescLabel;
    public UISprite TimeSprite;
    public UILabel TimeLabel;
    public UILabel OneMoney;
    public UILabel OneBtnLabel;
    public UILabel TenMoney;
    public GameObject TimerBg;
    public GameObject freeBtn;
    public GameObject OneBtn;
    public GameObject OneMoneyGameObject;
    public FirstLuckDrawDesc FirstDesc;
    public GameObject FreeTitle;
    public GameObject Title;

    bool isGold;

    void Update()
    {
        // The gold box offers a free draw only when AllowFreeGoldDraw is true; the diamond box has
        // no such gate.
        if (isGold)//金币
        {
            if (Singleton<PlayerData>.Instance.GetLuckDraw().AllowFreeGoldDraw())//有免费方式
            {
                // The free-time counter rising up to FREE_GOLD_TIME means the free draw is not
                // ready yet. The bar fills in proportion and the label shows the remaining time,
                // FREE_GOLD_TIME minus the counter.
                if (Singleton<PlayerData>.Instance.GetLuckDraw().GetFreeGoldTime() < (int)GameConfig.FREE_GOLD_TIME)
                {
                    freeBtn.SetActive(false);
                    FreeTitle.SetActive(false);
                    OneMoneyGameObject.SetActive(true);
                    TimerBg.SetActive(true);
                    OneBtn.SetActive(true);
                    // Bar width is counter / allTime * 235. For example, 1800 out of 3600 gives
                    // 117 px. allTime is set in Init, so Init must run before the first Update.
                    TimeSprite.width = (int)(((float)Singleton<PlayerData>.Instance.GetLuckDraw().GetFreeGoldTime() / (float)allTime) * 235);
                    TimeLabel.SetText("{0}后免费", Utils.GetTimeString((int)GameConfig.FREE_GOLD_TIME- Singleton<PlayerData>.Instance.GetLuckDraw().GetFreeGoldTime()));
                }
                else
                {
                    freeBtn.SetActive(true);
                    FreeTitle.SetActive(true);
                    OneMoneyGameObject.SetActive(false);
                    TimerBg.SetActive(false);
                    OneBtn.SetActive(false);
                }
            }
            else
            {
                freeBtn.SetActive(false);
                FreeTitle.SetActive(false);
                OneMoneyGameObject.SetActive(true);
                TimerBg.SetActive(false);
                OneBtn.SetActive(true);
            }
        }
        else
        {
            if (Singleton<PlayerData>.Instance.GetLuckDraw().GetFreeDaimondTime() < (int)GameConfig.FREE_DAIMOND_TIME)
            {
                freeBtn.SetActive(false);
                FreeTitle.SetActive(false);
                OneMoneyGameObject.SetActive(true);
                TimerBg.SetActive(true);
                OneBtn.SetActive(true);
                TimeSprite.width = (int)(((float)Singleton<PlayerData>.Instance.GetLuckDraw().GetFreeDaimondTime() / (float)allTime) * 235);
                TimeLabel.SetText("{0}后免费", Utils.GetTimeString((int)GameConfig.FREE_DAIMOND_TIME - Singleton<PlayerData>.Instance.GetLuckDraw().GetFreeDaimondTime()));
            }
            else
            {
                freeBtn.SetActive(true);
                FreeTitle.SetActive(true);
                OneMoneyGameObject.SetActive(false);
                TimerBg.SetActive(false);
                OneBtn.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Full countdown length for the bar. It equals FREE_GOLD_TIME or FREE_DAIMOND_TIME, depending
    /// on the box.
    /// </summary>
    int allTime=0;
    public void Init(bool _isGold)
    {
        isGold = _isGold;
        int itemId = (int)GameConfig.GOLD_TENDRAW_FIRST_ITEM;
        if (isGold)
        {
            allTime = (int)GameConfig.FREE_GOLD_TIME;
            OneMoney.text = GameConfig.GOLD_ONEDRAW_PRICE.ToString();
            TenMoney.text = GameConfig.GOLD_TENDRAW_PRICE.ToString();
            // Title is shown when the first-draw flag is set, and the first ten-draw description
            // is shown otherwise.
            Title.SetActive(Singleton<PlayerData>.Instance.GetLuckDraw().GoldFirst);
            FirstDesc.gameObject.SetActive(!Singleton<PlayerData>.Instance.GetLuckDraw().GoldFirst);
        }
        else
        {
            itemId = (int)GameConfig.DAIMOND_TENDRAW_FIRST_ITEM;
            allTime = (int)GameConfig.FREE_DAIMOND_TIME;
            // Diamond prices go through GameConfig.GetDaimond, while gold prices are shown as they
            // are.
            OneMoney.text = GameConfig.GetDaimond(GameConfig.DAIMOND_ONEDRAW_PRICE).ToString();
            TenMoney.text = GameConfig.GetDaimond( GameConfig.DAIMOND_TENDRAW_PRICE).ToString();
            Title.SetActive(Singleton<PlayerData>.Instance.GetLuckDraw().DaimondFirst);
            FirstDesc.gameObject.SetActive(!Singleton<PlayerData>.Instance.GetLuckDraw().DaimondFirst);
        }
        if (!Singleton<PlayerData>.Instance.selfData.IsMan())
        {
            // The first-draw reward item id is offset by 78 for a non-male player.
            itemId += 78;
        }
        FirstDesc.Init(new ItemInfo(itemId));
    }

    /// <summary>
    /// Switches the box to the paid layout at once, before Update runs again, then performs the
    /// gold or diamond free draw and returns the item it yields.
    /// </summary>
    public ItemInfo GetLuckItem()
    {
        FreeTitle.SetActive(false);
        freeBtn.SetActive(false);
        OneMoneyGameObject.SetActive(true);
        OneBtn.SetActive(true);
        TimerBg.SetActive(true);
        ItemInfo item;
        if (isGold)
        {
            item = Singleton<PlayerData>.Instance.GetLuckDraw().FreeGoldDraw();
        }
        else
        {
            item = Singleton<PlayerData>.Instance.GetLuckDraw().FreeDaimondDraw();
        }
        return item;
    }
}
