/*
 * Runs a level-up reward event panel in which five level tiers each give a diamond amount; it
 * shows the player's character, the tier titles, the claimed marks and the event dates. Init picks
 * the male or female preview, fills in titles and dates and stores the callback. ReceiveBtn grants
 * every unclaimed tier the player's level has reached, then shows the granted items one at a time
 * through ShowGetItem. Claimed flags come from GetDynParty().GetUpgradeReward() and are indexed in
 * parallel with Levels, awards, Titles and IsGetSprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class OpenServiceAward1 : ButtonInterface
{
    public ChangeEquController ManCtrl;
    public ChangeEquController WomanCtrl;

    public GameObject[] IsGetSprites;
    public UILabel[] Titles;
    public UILabel DateLabel;
    public UISprite ReceiveBtn;

    ChangeEquController EquCtrl;
    /// <summary>
    /// Levels and awards are parallel arrays: tier 0 needs level 20 and gives 100 before
    /// GetDaimond, and tier 4 needs level 60 and gives 500.
    /// </summary>
    int[] Levels = new int[] { 20, 30, 40, 50, 60 };
    int[] awards = new int[] { 100, 150, 300, 400, 500 };
    List<ItemInfo> items;
    EquipCompose compose;
    System.Action receiveBack;
    void Start()
    {
        WomanCtrl.ChangeSuit(26, -1);
        ManCtrl.ChangeSuit(13, -1);
    }
    public void Init(PartyTime time, System.Action back)
    {
        if (time == null)
        {
            return;
        }
        receiveBack = back;
        ManCtrl.gameObject.SetActive(false);
        WomanCtrl.gameObject.SetActive(false);

        // The woman preview is the default and is replaced by the man preview when
        // selfData.IsMan() is true; only the chosen preview is shown.
        EquCtrl = WomanCtrl;
        EquCtrl.ChangeSuit(26, -1);
        if (Singleton<PlayerData>.Instance.selfData.IsMan())
        {
            EquCtrl = ManCtrl;
            EquCtrl.ChangeSuit(13, -1);
        }
        EquCtrl.gameObject.SetActive(true);
        for (int i = 0; i < Singleton<PlayerData>.Instance.GetDynParty().GetUpgradeReward().Length; i++)
        {
            IsGetSprites[i].SetActive(Singleton<PlayerData>.Instance.GetDynParty().GetUpgradeReward()[i]);
        }
        for (int i = 0; i < Titles.Length; i++)
        {
            Titles[i].SetText("{0}\n{1}钻石", GameDB.GetRoleTitle(Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId(), Levels[i]), GameConfig.GetDaimond(awards[i]));
        }
        DateLabel.SetText("活动时间：{0}至{1}", GameTimer.GetDifTimeToString2(time.startTime), GameTimer.GetDifTimeToString2(time.endingTime));
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "ReceiveBtn":
                items = new List<ItemInfo>();
                for (int i = 0; i < Singleton<PlayerData>.Instance.GetDynParty().GetUpgradeReward().Length; i++)
                {
                    IsGetSprites[i].SetActive(Singleton<PlayerData>.Instance.GetDynParty().GetUpgradeReward()[i]);
                    if (!Singleton<PlayerData>.Instance.GetDynParty().GetUpgradeReward()[i])
                    {
                        // A player at level 35 with nothing claimed gets tiers 0 and 1 (levels 20
                        // and 30), each added as a diamond item, paid out and flagged as claimed.
                        if (i != 5 && Singleton<PlayerData>.Instance.selfData.GetLv() >= Levels[i])
                        {
                            items.Add(new ItemInfo((int)GameConfig.DAIMOND_ITEMID, (int)GameConfig.GetDaimond(awards[i]), true, true));
                            Singleton<PlayerData>.Instance.AddDaimond((int)GameConfig.GetDaimond(awards[i]));
                            Singleton<PlayerData>.Instance.GetDynParty().SetUpgradeReward(i);
                        }
                    }
                }
                if (receiveBack != null)
                {
                    receiveBack();
                }
                ShowGetItem();
                Debug.Log("当前等级：" + Singleton<PlayerData>.Instance.selfData.GetLv());
                break;
        }
    }

    /// <summary>
    /// Each call shows one pending item in a shared EquipCompose and passes itself as the callback,
    /// so the items play in sequence; when none are left, the compose panel is dismissed. The
    /// claimed marks are refreshed at the end because ReceiveBtn sets them before it flags the
    /// tier.
    /// </summary>
    public void ShowGetItem()
    {
        if (items.Count > 0)
        {
            var it = items[0];
            items.RemoveAt(0);
            if (compose == null)
            {
                compose = PrefabManager.instance.CreateObject("EquipCompose", GameObject.Find("UI Root").transform).GetComponent<EquipCompose>();
            }
            compose.Init(it, ShowGetItem);
        }
        else
        {
            if (compose != null)
            {
                compose.Dis();
            }
        }
        for (int i = 0; i < Singleton<PlayerData>.Instance.GetDynParty().GetUpgradeReward().Length; i++)
        {
            IsGetSprites[i].SetActive(Singleton<PlayerData>.Instance.GetDynParty().GetUpgradeReward()[i]);
        }
    }
}
