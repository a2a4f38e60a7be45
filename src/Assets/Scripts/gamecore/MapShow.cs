/*
 * Fills a level detail panel from a LevelInfo: title, description, remaining attempts, energy cost
 * against the player's current power, star rating and the list of possible rewards. The reward
 * list is rebuilt on each Init by destroying the old LevelRewardItem children and creating new
 * ones. The mop-up button is greyed out unless the level has at least three stars and the player's
 * MopUp check passes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapShow : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel DescLabel;
    public UILabel CountLabel;
    public UILabel EnergyLabel;
    public GameObject mopUpBtn;
    public UILabel mopUpTickt;
    public Stars MyStars;
    public Transform LevelRewardItems;
    public UIGrid LevelRewardItemsGrid;
    public GameObject BuyCountsBtn;
    public UIScrollBar ScrollBar;

    LevelInfo info;
    public void Init(LevelInfo info)
    {
        TitleLabel.SetText(info.GetLevelNote());
        DescLabel.text = info.GetMapDesc();
        ScrollBar.value = 0;
        int mpc = Singleton<PlayerData>.Instance.GetBag().GetMoneyNumber(ItemType.MOP_UP);
        // Counts of 999 or more are shown as 999 with the upper-limit note.
        mopUpTickt.SetText(mpc >= 999 ? "999（达到上限）" : mpc.ToString());
        BuyCountsBtn.SetActive(false);
        // A max count of -1 means no attempt limit; otherwise the buy-attempts button appears once
        // the remaining count is zero or below.
        if (info.GetMaxCount() == -1)
        {
            CountLabel.SetText("[ff0000]不限次数[-]");
        }
        else
        {
            if (info.GetRemaingRushCount() <= 0)
            {
                BuyCountsBtn.SetActive(true);
            }
            CountLabel.text = "[ff0000]" + info.GetRemaingRushCount() + "[-]/" + info.GetMaxCount();
        }
        string TabColor;
        // Power is shown in red when it is below the level's energy cost, for example 4 power
        // against a cost of 6.
        TabColor = (Singleton<PlayerData>.Instance.GetPowerInfo().GetPower() >= info.GetEnergy()) ? "[DEDA78]" : "[FF0000]";
        EnergyLabel.text = TabColor + Singleton<PlayerData>.Instance.GetPowerInfo().GetPower() + "[-][DEDA78]/" + info.GetEnergy();
        MyStars.Init(info.GetStar());
        DelLevelRewardItems();
        List<ItemInfo> items = info.GetMaybeGameAward();
        for (int i = 0; i < items.Count; i++)
        {
            var item = PrefabManager.instance.CreateObject("LevelRewardItem", LevelRewardItems);
            item.SetActive(true);
            item.GetComponent<LevelRewardItem>().Init(items[i]);
            item.GetComponent<LevelRewardItem>().HideStars();
        }
        LevelRewardItemsGrid.Reposition();
        if (info.GetStar() >= 3 && Singleton<PlayerData>.Instance.MopUp())
        {
            GreyUIController.GetInstance().ChangeObjectsToGray(mopUpBtn, false, GreyUIController.AtlasName.WorldMap);
        }
        else
        {
            GreyUIController.GetInstance().ChangeObjectsToGray(mopUpBtn, true, GreyUIController.AtlasName.WorldMap);
        }
    }

    void DelLevelRewardItems()
    {
        LevelRewardItem[] items = LevelRewardItems.GetComponentsInChildren<LevelRewardItem>(true);
        foreach (var item in items)
        {
            // Destroy is deferred, so items are first moved out of the grid parent and hidden;
            // this keeps them out of the Reposition call later in Init.
            item.transform.SetParent(transform);
            item.gameObject.SetActive(false);
            Destroy(item.gameObject);
        }
    }
}
