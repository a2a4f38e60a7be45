/*
 * Runs a 20-cell ring lottery where a spin costs a diamond bet and a light walks around the ring
 * until it lands on a weighted-random cell. Init builds the ring, and the StartBtn touch takes the
 * bet and calls LuckDrawStart, which picks the cell through GetStopPos. LuckDrawStart then runs
 * the FruitsStart coroutine, which speeds the light up, slows it down and hands the landing cell
 * to LuckDrawStop. LuckDrawStop grants the outcome, saves it and re-enables the buttons. currPos
 * and hitPos are shared by the coroutines and LightenNext, so each spin starts from the cell where
 * the last one stopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class FruitsLuckDraw : ButtonInterface
{
    /// <summary>
    /// Count of ring cells; Init creates exactly this many, and every wrap-around of currPos uses
    /// it, so it must match the layout.
    /// </summary>
    public static int ITEM_NUMS = 20;
    /// <summary>
    /// Cell indices that DoLucky checks to decide how many chain cells to light, and that
    /// RandomLuckPos never picks as chain targets.
    /// </summary>
    public static int RED_LUCK_ID = 18;
    public static int GREEN_LUCK_ID = 8;

    public Transform Items;

    public UILabel BetCountLabel;
    public UISprite StartBtn;
    public UISprite CancelBtn;
    public UILabel DaimondLabel;

    public GameObject ShowLuckDraw;
    public GameObject ShowLose;
    public UILabel ShowLuckDrawCountLabel;
    public Transform DiamondTrans;
    public GameObject ManPlayer;
    public GameObject WomanPlayer;
    private System.Action backAction;
    private List<FruitLuckDrawItem> luckDrawItems;
    private float oddsCount = 0;
    private int allBetCount;
    /// <summary>
    /// Cells won in the current round, both the main stop and any chain positions; ResetGame clears
    /// it.
    /// </summary>
    private List<int> luckIDs = new List<int>();
    private int currPos = 0; //当前掷骰子位置
    private int hitPos = 0; //掷到的位置
    private bool isStart; //是否开始掷骰子
    /// <summary>
    /// Stays -1 until the first spin, and LuckDrawStop reads this field, so LuckDrawStart must set
    /// it before the coroutine ends.
    /// </summary>
    private int stopPos = -1;

    private int diamondCount;

    EquipCompose equipCompose;

    /// <summary>
    /// Resets the panel, fixes the bet at 200 and builds the ring. Cells are created in index
    /// order, so luckDrawItems[i] is the cell with index i.
    /// </summary>
    public void Init(System.Action back)
    {
        isStart = false;
        ShowLuckDraw.SetActive(false);
        ShowLose.SetActive(false);
        DaimondLabel.text = Singleton<PlayerData>.Instance.GetDaimond().ToString();
        backAction = back;
        luckDrawItems = new List<FruitLuckDrawItem>();
        GameObject Item = LoadResource.GetResource<GameObject>("Prefab/UI/Common/FruitLuckDrawItem");
        allBetCount = 200;
        BetCountLabel.text = allBetCount.ToString();
        int index = 0;

        // The four loops lay out cells 120 units apart in clockwise order: 0-6 along the top at
        // y=0 from x=-360 to 360, 7-9 down the right column, 10-16 along the bottom at y=-480 from
        // right to left, and 17-19 up the left column. Because of this order, incrementing currPos
        // walks the ring.
        int mx = -360;
        int my = 0;
        for (int i = 0; i < 7; i++)
        {
            CreateLuckItem(Item, index, mx, my);
            mx += 120;
            index++;
        }
        mx = 360;
        my = -120;
        for (int i = 0; i < 3; i++)
        {
            CreateLuckItem(Item, index, mx, my);
            my -= 120;
            index++;
        }
        mx = 360;
        my = -480;
        for (int i = 0; i < 7; i++)
        {
            CreateLuckItem(Item, index, mx, my);
            mx -= 120;
            index++;
        }
        mx = -360;
        my = -360;
        for (int i = 0; i < 3; i++)
        {
            CreateLuckItem(Item, index, mx, my);
            my += 120;
            index++;
        }
        UpdateBtnState();
    }

    /// <summary>
    /// Draws the landing cell before the animation starts, so the result is fixed and the coroutine
    /// only stages it.
    /// </summary>
    void LuckDrawStart()
    {
        stopPos = GetStopPos();
        luckIDs.Add(stopPos);
        StartCoroutine(FruitsStart(stopPos));
    }

    /// <summary>
    /// Grants the reward for the cell at stopPos. Only FruitsStart and DoLucky call it, after their
    /// light has reached the target.
    /// </summary>
    void LuckDrawStop()
    {
        Debug.Log(stopPos);
        FruitLuckDrawItem item = luckDrawItems[stopPos];
        // Switches on FruitLuckDrawItem's own int GetType, not object.GetType. Type 1 adds the
        // cell's item to the bag and opens an EquipCompose panel for it, type 2 shows the lose
        // panel, and type 3 grants a suit.
        switch (item.GetType())
        {
            case 1:
                ItemInfo info = luckDrawItems[stopPos].GetLuckItemInfo();
                ItemInfo addItem = Singleton<PlayerData>.Instance.GetBag().AddItem(info, true);
                equipCompose = PrefabManager.instance.CreateObject("EquipCompose", transform).GetComponent<EquipCompose>();
                equipCompose.Init(addItem, EquipComposeBack);
                break;

            case 2:
                ShowLose.SetActive(true);
                break;

            case 3:
                ShowLuckDraw.SetActive(true);
                // The suit and preview model depend on the player's gender: suit 13 for the male
                // model and 26 for the female one. The suit is added to the bag, equipped and
                // saved through BatNet.
                ManPlayer.SetActive(Singleton<PlayerData>.Instance.selfData.IsMan());
                ManPlayer.GetComponent<ChangeEquController>().ChangeSuit(13, (int)GameConfig.MAN_PLAYER);
                WomanPlayer.SetActive(!Singleton<PlayerData>.Instance.selfData.IsMan());
                WomanPlayer.GetComponent<ChangeEquController>().ChangeSuit(26, (int)GameConfig.WOMAN_PLAYER);
                ShowLuckDrawCountLabel.SetText("[D40017]{0}[-]", Singleton<PlayerData>.Instance.selfData.IsMan() ? Singleton<TextTool>.Instance.LanguageForNGUI("获得 齐天大圣套装") : Singleton<TextTool>.Instance.LanguageForNGUI("获得 雅典娜套装"));
                Singleton<PlayerData>.Instance.selfData.bag.AddSuit(Singleton<PlayerData>.Instance.selfData.IsMan() ? 13 : 26);
                Singleton<PlayerData>.Instance.selfData.EquipSuit(Singleton<PlayerData>.Instance.selfData.IsMan() ? 13 : 26);
                Singleton<BatNet>.Instance.SaveEquip();

                break;
        }
        // Runs after every outcome type. It records and saves the fruit-luck use, then turns both
        // buttons back on directly while isStart stays true.
        Singleton<PlayerData>.Instance.SetFruitLuck();
        Singleton<BatNet>.Instance.SaveFruitLuck();
        EnableStartBtn();
        EnableCancelBtn();
    }


    void EquipComposeBack()
    {

        Destroy(equipCompose.gameObject);
    }

    /// <summary>
    /// 重置游戏数据
    /// </summary>
    /// <param name="isShowDaimond">是否刷新钻石数量</param>
    private void ResetGame(bool isShowDaimond = true)
    {
        isStart = false;
        ShowLuckDraw.SetActive(false);
        ShowLose.SetActive(false);
        allBetCount = 200;
        BetCountLabel.text = allBetCount.ToString();
        if (isShowDaimond)
        {
            // Cancel shows the balance minus the bet that has just been reset to 200; Reset passes
            // false and leaves the label unchanged.
            DaimondLabel.text = (Singleton<PlayerData>.Instance.GetDaimond() - allBetCount).ToString();
        }
        luckIDs.Clear();
        AudioTools.instance.GetAudioManager().StopBGM();
        UpdateBtnState();
    }

    /// <summary>
    /// Handles every touch on the panel by object name and refreshes the buttons afterwards.
    /// </summary>
    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "DiamondAddBtn":
                SureBuyDaimond();
                break;
            case "BackBtn":
                if (backAction != null)
                {
                    backAction();
                }
                break;
            case "Reset":
                ResetGame(false);
                break;
            case "CancelBtn":
                ResetGame();
                break;
            case "StartBtn":
                // UseDaimond deducts the bet only when the balance covers it. If it does not, no
                // spin starts and the recharge dialog offers SureBuyDaimond.
                if (Singleton<PlayerData>.Instance.UseDaimond(allBetCount))
                {
                    diamondCount = Singleton<PlayerData>.Instance.GetDaimond();
                    DaimondLabel.text = diamondCount.ToString();
                    isStart = true;
                    LuckDrawStart();
                }
                else
                {
                    TipTools.ShowDailog("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy);
                }
                break;
            default:
                break;
        }
        // After a successful Start, isStart is true, so this disables both buttons for the whole
        // spin.
        UpdateBtnState();
    }

    private void SureBuyDaimond()
    {
        var buyDaimondPanel = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform.parent);
        buyDaimondPanel.GetComponent<UIRechargeStorePanel>().Init(ShowDaimond, true);
    }

    private void CancelBuy()
    {

    }

    /// <summary>
    /// Callback from the recharge panel: it shows the new balance minus the current bet.
    /// </summary>
    private void ShowDaimond()
    {
        DaimondLabel.text = (Singleton<PlayerData>.Instance.GetDaimond() - allBetCount).ToString();
    }

    /// <summary>
    /// Instantiates one ring cell under Items at (mx, my). Passing false to SetParent keeps the
    /// local placement instead of the world position.
    /// </summary>
    private void CreateLuckItem(GameObject Item, int index, int mx, int my)
    {
        GameObject itemObject = Instantiate(Item);
        itemObject.transform.SetParent(Items, false);
        FruitLuckDrawItem luckItem = itemObject.GetComponent<FruitLuckDrawItem>();
        luckItem.Init(index);
        itemObject.transform.localPosition = new Vector3(mx, my);
        luckDrawItems.Add(luckItem);
    }
    /// <summary>
    /// Animates one spin that ends on stopPos. The step delay waitTime is tweened from 0.5 s to
    /// 0.05 s over 4 s. Each step subtracts the delay from a random 4-6 s budget, and once the
    /// budget is used up the light has to reach the opposite cell m before it slows again.
    /// </summary>
    IEnumerator FruitsStart(int stopPos)
    {
        float waitTime = 0.5f;
        float turnTime = Random.Range(4.0f, 6.0f);
        // The cell opposite the target. For example, stopPos 3 gives (3 + 10) % 20 = 13, which
        // leaves 9 more steps of slowing down before landing.
        int m = (stopPos + ITEM_NUMS / 2) % ITEM_NUMS;
        bool isTrue = false;
        // Starts the walk from the previous landing cell and records the new one for the next
        // spin.
        currPos = hitPos;
        hitPos = stopPos;
        TurnOffAll();
        DOTween.To(() => waitTime, x => waitTime = x, 0.05f, 4f);
        luckDrawItems[currPos].Lighten(true);
        while (true)
        {
            if (isTrue)
            {
                int next = currPos + 1;
                if (next >= ITEM_NUMS)
                {
                    next = 0;
                }
                // Once slowing has begun, the walk ends just before stepping onto the target. The
                // target is lit with Lighten(false) instead of going through LightenNext.
                if (next == stopPos)
                {
                    luckDrawItems[stopPos].Lighten(false);
                    currPos = stopPos;
                    LuckDrawStop();
                    break;
                }
            }
            LightenNext();
            turnTime -= waitTime;
            if (turnTime < 0)
            {
                // If the budget runs out just after passing m, the light goes round another full
                // lap before slowing. Setting isTrue here makes the next step start checking for
                // stopPos.
                if (m == currPos)
                {
                    DOTween.To(() => waitTime, x => waitTime = x, 0.5f, 3f);
                    isTrue = true;
                }
            }
            yield return new WaitForSeconds(waitTime);
        }
    }

    /// <summary>
    /// 图标连续滚动
    /// </summary>
    /// <returns></returns>
    IEnumerator DoLucky()
    {
        // Decides how many chain cells to light after a spin: 3 on RED_LUCK_ID, 1 or 2 on
        // GREEN_LUCK_ID (the int Range excludes 3), and none elsewhere.
        if (currPos == RED_LUCK_ID)//鬼头
        {
            RandomLuckPos(3);
        }
        else if (currPos == GREEN_LUCK_ID)
        {
            RandomLuckPos(Random.Range(1, 3));
        }
        else
        {
            RandomLuckPos(0);
        }
        // Skips targets that are already lit. For each other target it waits 0.6 s, then runs a
        // light from the last landing cell in a random direction every 0.05 s until the next cell
        // is the target.
        for (int i = 0; i < LuckyPos.Count; i++)
        {
            if (luckDrawItems[LuckyPos[i]].isOn)
            {
                continue;
            }
            yield return new WaitForSeconds(0.6f);
            // Each chain run starts again from hitPos, the main landing cell, and not from the
            // previous chain target.
            currPos = hitPos;
            bool star = Random.Range(0, 2) == 0;
            int next;
            while (true)
            {
                if (star)
                {
                    next = currPos + 1;
                }
                else
                {
                    next = currPos - 1;
                }
                if (next < 0)
                {
                    next = ITEM_NUMS - 1;
                }
                if (next >= ITEM_NUMS)
                {
                    next = 0;
                }
                if (next != LuckyPos[i])
                {
                    LightenNext(star);
                    yield return new WaitForSeconds(0.05f);
                }
                else
                {
                    luckDrawItems[next].Lighten(false);
                    break;
                }
            }
        }

        LuckDrawStop();
    }

    /// <summary>
    /// 骰子掷停
    /// </summary>
    private void FruitsStop()
    {
        StopCoroutine("FruitsStart");
    }

    /// <summary>
    /// 点亮下一个
    /// </summary>
    private void LightenNext(bool direct = true)
    {
        // Moves currPos one cell clockwise or anticlockwise with wrap-around (19 forward becomes
        // 0, 0 back becomes 19) and lights the new cell.
        if (direct)
        {
            currPos++;
        }
        else
        {
            currPos--;
        }
        if (currPos < 0)
        {
            currPos = ITEM_NUMS - 1;
        }
        if (currPos >= ITEM_NUMS)
        {
            currPos = 0;
        }
        luckDrawItems[currPos].Lighten(true);
    }

    /// <summary>
    /// Chain targets picked by RandomLuckPos for the current DoLucky run.
    /// </summary>
    List<int> LuckyPos;//连锁位置
    /// <summary>
    /// 随机一定数量的连锁
    /// </summary>
    /// <param name="count"></param>
    private void RandomLuckPos(int count)
    {
        // Draws weighted cells until count distinct ones are found, skipping the two luck cells
        // and repeats. The loop only ends if at least count other cells have a nonzero weight.
        int i = 0;
        LuckyPos = new List<int>();
        while (i < count)
        {
            int pos = GetStopPos();
            if (pos == GREEN_LUCK_ID || pos == RED_LUCK_ID)
            {
                continue;
            }
            if (LuckyPos.IndexOf(pos) != -1)
            {
                continue;
            }
            LuckyPos.Add(pos);
            luckIDs.Add(pos);
            i++;
        }
    }

    /// <summary>
    /// Weighted pick over the Odds of every cell, each truncated to int. Example: odds 5, 3 and 2
    /// give Weight 10, and a draw of 6 falls in the band [5, 8), so the result is 1.
    /// </summary>
    int GetStopPos()
    {
        int Weight = 0;
        for (int i = 0; i < luckDrawItems.Count; i++)
        {
            Weight += (int)GameDB.GetFruitLuckDrawConfig(luckDrawItems[i].GetIndex()).Odds;
        }
        // The int overload of Range excludes Weight, so the value always lies in [0, Weight-1]
        // when Weight is positive.
        float randomValue = UnityEngine.Random.Range(0, Weight);
        Weight = 0;
        for (int i = 0; i < luckDrawItems.Count; i++)
        {
            int itemWeight = (int)GameDB.GetFruitLuckDrawConfig(luckDrawItems[i].GetIndex()).Odds;

            if (randomValue >= Weight && randomValue < Weight + itemWeight)
            {
                return i;
            }
            Weight += itemWeight;
        }
        // Reached when no band contains the value, for example when every weight is zero; the
        // result is then one past the last index.
        return luckDrawItems.Count;

    }

    void TurnOffAll()
    {
        foreach (FruitLuckDrawItem item in luckDrawItems)
        {
            item.TurnOff();
        }
    }

    /// <summary>
    /// Both buttons are off while a spin runs or when there is no bet, and both are on otherwise.
    /// </summary>
    void UpdateBtnState()
    {
        if (isStart)
        {
            DisableStartBtn();
            DisableCancelBtn();
        }
        else if (allBetCount == 0)
        {
            DisableStartBtn();
            DisableCancelBtn();
        }
        else
        {
            EnableStartBtn();
            EnableCancelBtn();
        }
    }

    void EnableStartBtn()
    {
        StartBtn.GetComponent<BoxCollider>().enabled = true;
        GreyUIController.GetInstance().ChangeUISpriteToGray(StartBtn, false, GreyUIController.AtlasName.WorldMap);
    }

    void DisableStartBtn()
    {
        StartBtn.GetComponent<BoxCollider>().enabled = false;
        GreyUIController.GetInstance().ChangeUISpriteToGray(StartBtn, true, GreyUIController.AtlasName.WorldMap);
    }
    void EnableCancelBtn()
    {
        CancelBtn.GetComponent<BoxCollider>().enabled = true;
        GreyUIController.GetInstance().ChangeUISpriteToGray(CancelBtn, false, GreyUIController.AtlasName.WorldMap);
    }
    void DisableCancelBtn()
    {
        CancelBtn.GetComponent<BoxCollider>().enabled = false;
        GreyUIController.GetInstance().ChangeUISpriteToGray(CancelBtn, true, GreyUIController.AtlasName.WorldMap);
    }

}
