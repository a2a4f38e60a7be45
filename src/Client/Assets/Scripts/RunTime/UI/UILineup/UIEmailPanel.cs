/*
 * Lists the player's mails, shows the selected one's text and rewards, and claims those rewards.
 * Refresh rebuilds one EmailItem per mail and highlights the entry at index, while ShowEmail fills
 * the title, body and reward icons for one mail. ReceiveBtn grants every reward of the selected
 * mail, removes the mail, resets the selection to the first entry and rebuilds the list. It then
 * shows the gained items one at a time through ShowGetItem.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIEmailPanel : ButtonInterface
{
    public Transform EmailItems;
    public UIGrid EmailItemsGrid;
    /// <summary>
    /// Parallel to the mail list: entry i wraps mail i, so index addresses both.
    /// </summary>
    List<EmailItem> EmailItemObjs;

    public UILabel TitleLabel;
    public UILabel DescLabel;

    public Transform EquipmentItems;
    public UIGrid EquipmentItemsGrid;
    public GameObject revBtn;

    public UIScrollBar ScrollBar;

    System.Action backAction;
    EquipCompose compose;
    List<ItemInfo> items;
    /// <summary>
    /// Position of the selected entry in EmailItemObjs, reset to 0 before each rebuild so it stays
    /// inside the new list.
    /// </summary>
    int index = 0;

    public void Init(System.Action back)
    {
        this.backAction = back;
        EmailItemObjs = new List<EmailItem>();
        index = 0;
        Refresh();
    }

    void Refresh()
    {
        ClearUIGrid(EmailItems.GetComponent<UIGrid>());
        EmailItemObjs = new List<EmailItem>();
        for (int i = 0; i < Singleton<PlayerData>.Instance.GetMails().Count; i++)
        {
            GameObject obj = PrefabManager.instance.CreateObject("EmailItem", this.EmailItems);
            obj.SetActive(true);
            EmailItem emial = obj.GetComponent<EmailItem>();
            emial.SetBtnBin(this.gameObject, Singleton<PlayerData>.Instance.GetMails()[i]);
            // The stored index lets a touch on this entry select it without searching the list.
            emial.Index = i;
            emial.SetSelectSprite(false);
            obj.name = "EmailItem";
            EmailItemObjs.Add(emial);
        }

        if (Singleton<PlayerData>.Instance.GetMails().Count > 0)
        {
            EmailItemObjs[index].SetSelectSprite(true);
            ShowEmail(Singleton<PlayerData>.Instance.GetMails()[0]);
            ScrollBar.value = 0;
        }
        else
        {
            ShowEmail(null);
        }

        EmailItemsGrid.Reposition();
    }


    /// <summary>
    /// Shows the first pending item and passes itself as the callback, so each time EquipCompose
    /// calls back the next item appears; once the list is empty the popup is closed with Dis. The
    /// popup is created once and reused for the whole chain.
    /// </summary>
    public void ShowGetItem()
    {
        if (items.Count > 0)
        {
            ItemInfo info = items[0];
            items.RemoveAt(0);
            if (compose == null)
            {
                compose = PrefabManager.instance.CreateObject("EquipCompose", this.transform).GetComponent<EquipCompose>();
            }
            compose.Init(info, ShowGetItem);
        }
        else
        {
            if (compose != null)
            {
                compose.Dis();
            }
        }
    }
    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "BackBtn":
                if (this.backAction != null)
                    this.backAction();
                break;
            case "EmailItem":
                EmailItem email = n.transform.GetComponent<EmailItem>();
                // The highlight moves only when a different entry is touched; the mail is shown
                // again either way.
                if (email.Index != index)
                {
                    email.SetSelectSprite(true);
                    EmailItemObjs[index].SetSelectSprite(false);
                    index = email.Index;
                }
                ShowEmail(email.GetMail());
                break;
            case "ReceiveBtn":
                MailRaw EmailInfo = EmailItemObjs[index].GetMail();
                items = new List<ItemInfo>();
                string[] rewards = EmailInfo.GetRewardIds();
                string[] counts = EmailInfo.GetRewardCount();
                revBtn.SetActive(false);
                // Numeric ids are items; any other id is a keyword handled in the else branch,
                // e.g. VIP adds its count as VIP experience.
                for (int i = 0; i < rewards.Length; i++)
                {
                    int cc;
                    if (int.TryParse(rewards[i], out cc))
                    {
                        ItemInfo info = new ItemInfo(int.Parse(rewards[i]), int.Parse(counts[i]), true, true);
                        // The display list keeps what AddItem returns rather than the parsed info.
                        items.Add(Singleton<PlayerData>.Instance.GetBag().AddItem(info, false, false));
                    }
                    else
                    {
                        Debug.Log("这个不是一个道具：" + rewards[i]);
                        if (rewards[i] == "VIP")
                        {
                            Singleton<PlayerData>.Instance.AddVipExp(int.Parse(counts[i]));
                        }
                        else if (rewards[i] == "MCAR")
                        {
                            Singleton<PlayerData>.Instance.SetFirstPay(0);
                            Singleton<BatNet>.Instance.SaveMonthCard();
                        }
                    }
                }
                // Index goes back to 0 before Refresh because the removed mail may have been the
                // last entry, which would leave index past the end of the rebuilt list.
                Singleton<PlayerData>.Instance.RemoveMail(EmailInfo);
                index = 0;
                Refresh();
                ShowGetItem();
                Singleton<BatNet>.Instance.SaveAllItem();
                break;
        }
    }

    void ShowEmail(MailRaw mr)
    {
        ClearUIGrid(EquipmentItemsGrid);
        if (mr == null)
        {
            revBtn.SetActive(false);
            TitleLabel.SetText("没有邮件");
            DescLabel.text = "";
        }
        else
        {
            TitleLabel.SetText(mr.theme);
            DescLabel.SetText(mr.content);
            if (mr.HasItems())
            {
                string[] rewards = mr.GetRewardIds();
                string[] counts = mr.GetRewardCount();
                for (int i = 0; i < rewards.Length; i++)
                {
                    int cc;
                    if (int.TryParse(rewards[i], out cc))
                    {
                        ItemInfo info = new ItemInfo(int.Parse(rewards[i]), int.Parse(counts[i]), true, true);
                        bool isMan = Singleton<PlayerData>.Instance.selfData.IsMan();
                        if (info.GetItemType() == ItemType.EQUIP)
                        {
                            // Equipment ids shift by 78 across 1078 depending on IsMan, e.g. id
                            // 1080 shows as 1002 when IsMan is true, and 1002 shows as 1080 when
                            // it is false.
                            if (isMan && info.GetId() >= 1078)
                            {
                                info = new ItemInfo(info.GetId() - 78, info.GetNum(), info.IsNewItem(), true);
                            }
                            else if (!isMan && info.GetId() < 1078)
                            {
                                info = new ItemInfo(info.GetId() + 78, info.GetNum(), info.IsNewItem(), true);
                            }
                        }
                        // Same shift for chips around 2078, e.g. 2010 shows as 2088 when IsMan is
                        // false.
                        if (info.GetItemType() == ItemType.EQUIP_CHIP)
                        {
                            if (isMan && info.GetId() >= 2078)
                            {
                                info = new ItemInfo(info.GetId() - 78, info.GetNum(), info.IsNewItem(), true);
                            }
                            else if (!isMan && info.GetId() < 2078)
                            {
                                info = new ItemInfo(info.GetId() + 78, info.GetNum(), info.IsNewItem(), true);
                            }
                        }

                        GameObject obj = PrefabManager.instance.CreateObject("LevelRewardItem", EquipmentItems);
                        obj.GetComponent<LevelRewardItem>().Init(info);
                    }
                    else
                    {
                        Debug.Log("这个不是一个道具：" + rewards[i]);
                    }
                }
                EquipmentItemsGrid.Reposition();
            }
            // The claim button appears only for mails that carry rewards and have not been taken
            // yet.
            if(mr.HasItems() && !mr.isGet)
            {
                revBtn.SetActive(true);
            }
            else
            {
                revBtn.SetActive(false);
            }
          
        }

    }

    void ClearUIGrid(UIGrid grid)
    {
        // Reparenting takes the child out of the grid, so the next child moves into slot i; the
        // i-- keeps the loop on that slot until childCount reaches zero, since Destroy alone takes
        // effect later in the frame.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            GameObject obj = grid.transform.GetChild(i).gameObject;
            obj.SetActive(false);
            obj.transform.SetParent(this.transform);
            GameObject.Destroy(obj);
            i--;
            grid.Reposition();
        }
    }
}
