/*
 * Shows three leaderboards, battle power, boss damage and arena, selected by btnIndex 1 to 3, plus
 * the details of one chosen entry. Init stores the three rank data sets and the back callback and
 * starts on the battle tab. Each tab or row tap sets btnIndex or chooseIndex and calls Refresh,
 * which rebuilds the list and detail view from scratch. The details are the entry's title, name,
 * power, stats, equipment or fashion suit on a male or female model, and mercenary icons built by
 * GetMercenaryInfo. With an empty list the detail side shows the player's own data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRankPanel : ButtonInterface
{
    public UILabel LevelLabel;
    public UILabel RankLabel;
    public UILabel NameLabel;
    public UILabel BattleLabel;
    public UILabel Title2Label;

    public RankMercenaryIcon[] RankMercenaryIcons;
    public UIGrid RankMercenaryIconsGrid;

    public RolePropertyUI RoleUI;
    public UISprite[] RankBtns;
    public GameObject ListItem;

    public Transform ListItems;
    public UIGrid ListItemsGrid;
    public Transform ListItemSelect;

    public ChangeEquController ChangeEquMan;
    public ChangeEquController ChangeEquGirl;

    public GameObject NoRankLabel;

    private ChangeEquController changeEqu;

    private RoleInfo roleInfo;
    private Action backAction;
    private RankData batRank;
    private BossRankData bossRankData;
    private ArenaRankData arenaRankData;

    /// <summary>
    /// Index into the current rank list; rows are numbered i + 1, so it equals rank - 1.
    /// </summary>
    private int chooseIndex;
    private int btnIndex = 0;
    private int oldBtnIndex = 0;

    public void Init(Action back, RankData brd, BossRankData bossRank, ArenaRankData rdate)
    {
        batRank = brd;
        bossRankData = bossRank;
        arenaRankData = rdate;
        backAction = back;
        roleInfo = Singleton<PlayerData>.Instance.selfData.GetRoleInfo();
        btnIndex = 1;
        Refresh();
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            // Each tab switch goes back to the first row, because the previous index may not exist
            // in the new list.
            case "BattleRankBtn":
                chooseIndex = 0;
                btnIndex = 1;
                Refresh();
                break;

            case "HurtRankBtn":
                chooseIndex = 0;
                btnIndex = 2;
                Refresh();
                break;

            case "ArenaRankBtn":
                chooseIndex = 0;
                btnIndex = 3;
                Refresh();
                break;

            case "ListItem":
                ListItemSelect.SetParent(n.transform, false);
                ListItemSelect.localPosition = Vector3.zero;
                // Refresh gives each row the rank i + 1, so rank - 1 maps back to its list index.
                chooseIndex = n.GetComponent<WorldBossRankLiatPanelItem>().GetRank() - 1;
                Refresh();
                break;

            case "BackBtn":
                if (backAction != null)
                {
                    backAction();
                }

                break;
        }
    }

    /// <summary>
    /// Turns an entry's slot ids into mercenary infos by matching ids against nMercanarList.
    /// </summary>
    private List<MercenarInfo> GetMercenaryInfo(RankInfo info)
    {
        List<nMercenarData> mlist = info.nMercanarList;
        List<MercenarInfo> lmer = new List<MercenarInfo>();

        int[] cmer = info.currentMercanar;
        // The arena tab prefers the arena team and falls back to the normal team when it is null.
        if (btnIndex == 3)
        {
            if (info.arenaCurrentMercanar == null)
                cmer = info.currentMercanar;
            else
                cmer = info.arenaCurrentMercanar;
        }


        // An id with no match in mlist adds nothing, so the result can be shorter than cmer, with
        // later slots moving up.
        for (int i = 0; i < cmer.Length; i++)
        {
            for (int j = 0; j < mlist.Count; j++)
            {
                // Id 0 marks an empty slot and keeps its position with a null. This only happens
                // when mlist has at least one entry, since the check sits inside the inner loop.
                if (cmer[i] == 0)
                {
                    lmer.Add(null);
                    break;
                }

                if (cmer[i] == mlist[j].id)
                {
                    lmer.Add(new MercenarInfo(mlist[j], false));
                }
            }
        }

        return lmer;
    }

    private void Refresh()
    {
        // Highlights the tab button at btnIndex - 1 and blanks the others.
        for (int i = 0; i < RankBtns.Length; i++)
        {
            if (i == btnIndex - 1)
            {
                RankBtns[i].spriteName = "RankBtnBG";
            }
            else
            {
                RankBtns[i].spriteName = "noImage";
            }
        }

        // Moves the selector out of the list first so it is not destroyed with the old rows.
        ListItemSelect.SetParent(transform);

        // The result includes ListItems itself, hence the name check below.
        Transform[] items = ListItems.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].name != "ListItems")
            {
                // Destroy is deferred to the end of the frame, so rows are moved out first to keep
                // ListItemsGrid.Reposition from laying them out.
                items[i].SetParent(transform);
                Destroy(items[i].gameObject);
            }
        }

        List<RankInfo> lr = new List<RankInfo>();

        switch (btnIndex)
        {
            case 1:
                Title2Label.SetText("战力");
                RankLabel.text = batRank.crank + "";
                lr = batRank.rankList;
                break;

            case 2:
                lr = bossRankData.rankList;
                Title2Label.SetText("伤害量");

                // A crank of 0 means the player has no boss rank, shown as text instead of 0.
                if (bossRankData.crank == 0)
                {
                    RankLabel.SetText("无排名");
                }
                else
                {
                    RankLabel.text = bossRankData.crank + "";
                }

                break;

            case 3:
                Title2Label.SetText("战力");
                RankLabel.text = arenaRankData.currRank + "";
                lr = arenaRankData.rankList;

                break;
        }

        for (int i = 0; i < lr.Count; i++)
        {
            GameObject o = Instantiate(ListItem) as GameObject;
            o.SetActive(true);
            o.name = "ListItem";
            o.transform.SetParent(ListItems, false);
            string att = "0";

            // The value column is combat power for the battle and arena tabs and damage for the
            // boss tab. Arena rows without combat data show "0".
            if (btnIndex == 1)
            {
                att = lr[i].svr_combat.combatPowerVal + "";
            }
            else if (btnIndex == 2)
            {
                att = lr[i].attack + "";
            }
            else if (btnIndex == 3)
            {
                if (lr[i].svr_combat != null)
                {
                    att = lr[i].svr_combat.combatPowerVal + "";
                }
            }

            string nickName = lr[i].nickName;
            // Arena entries carry a prefix; everything up to the first '-' is dropped, so "x-Name"
            // becomes "Name". With no '-', IndexOf gives -1 and the whole name is kept.
            if (lr[i].uid == "arenaplayer")
            {
                nickName = nickName.Substring(nickName.IndexOf("-") + 1);
            }

            Ranks r = new Ranks(nickName, att, i + 1);
            o.GetComponent<WorldBossRankLiatPanelItem>().Init(r);

            if (i == chooseIndex)
            {
                ListItemSelect.SetParent(o.transform, false);
                ListItemSelect.localPosition = Vector3.zero;
            }
        }

        ChangeEquMan.gameObject.SetActive(false);
        ChangeEquGirl.gameObject.SetActive(false);
        
        

        if (lr.Count > 0)
        {
            ListItemSelect.gameObject.SetActive(true);
            NoRankLabel.SetActive(false);
            // Without combat data, BattleLabel and RoleUI keep whatever the previous selection
            // showed.
            if (lr[chooseIndex].svr_combat != null)
            {
                BattleLabel.text = lr[chooseIndex].svr_combat.combatPowerVal + "";
                RoleUI.Init(lr[chooseIndex].svr_combat);
            }

            LevelLabel.text = GameDB.GetRoleTitle(lr[chooseIndex].role.id, lr[chooseIndex].role.lv);
            string nickName = lr[chooseIndex].nickName;
            if (lr[chooseIndex].uid == "arenaplayer")
            {
                nickName = nickName.Substring(nickName.IndexOf("-") + 1);
            }

            NameLabel.text = nickName;

            // Any role id other than MAN_PLAYER uses the female model.
            if (lr[chooseIndex].role.id == GameConfig.MAN_PLAYER)
            {
                changeEqu = ChangeEquMan;
            }
            else
            {
                changeEqu = ChangeEquGirl;
            }

            changeEqu.gameObject.SetActive(true);

            // A fashion entry shows a fixed suit per gender. Otherwise each equipment id is
            // applied, taken from the second set when isEquip2 is true.
            if (lr[chooseIndex].isFashion)
            {
                if (lr[chooseIndex].role.id == GameConfig.MAN_PLAYER)
                {
                    changeEqu.ChangeSuit(13, GameConfig.MAN_PLAYER);
                }
                else
                {
                    changeEqu.ChangeSuit(26, GameConfig.WOMAN_PLAYER);
                }
            }
            else
            {
                int[] equipids = lr[chooseIndex].isEquip2 ? lr[chooseIndex].currentEquips2 : lr[chooseIndex].currentEquips;
                for (var j = 0; j < equipids.Length; j++)
                {
                    ItemInfo info = new ItemInfo(equipids[j]);
                    
                    changeEqu.ChangeEquip(info, lr[chooseIndex].role.id, true);
                }
            }


            // Stays all zeros when there is no combat data.
            int[] bat = new int[3];
            if (lr[chooseIndex].svr_combat != null)
            {
                if (btnIndex == 3)
                {
                    bat = new int[]
                    {
                        lr[chooseIndex].svr_combat.arenam1cpv, lr[chooseIndex].svr_combat.arenam2cpv,
                        lr[chooseIndex].svr_combat.arenam3cpv
                    };
                }
                else
                {
                    bat = new int[]
                    {
                        lr[chooseIndex].svr_combat.m1cpv, lr[chooseIndex].svr_combat.m2cpv,
                        lr[chooseIndex].svr_combat.m3cpv
                    };
                }
            }

            List<MercenarInfo> lm = GetMercenaryInfo(lr[chooseIndex]);

            for (int i = 0; i < RankMercenaryIcons.Length; i++)
            {
                RankMercenaryIcons[i].gameObject.SetActive(true);
                // Slots past the built list or marked empty are hidden; the rest get the slot's
                // power value from bat.
                if (i >= lm.Count || lm[i] == null)
                {
                    RankMercenaryIcons[i].gameObject.SetActive(false);
                    continue;
                }

                RankMercenaryIcons[i].Init(lm[i], bat[i]);
            }

            RankMercenaryIconsGrid.Reposition();
            ListItemsGrid.Reposition();
        }
        else
        {
            // With no ranked entries, the model, labels, equipment and mercenaries come from the
            // player's own data.
            if (Singleton<PlayerData>.Instance.selfData.IsMan())
            {
                changeEqu = ChangeEquMan;
            }
            else
            {
                changeEqu = ChangeEquGirl;
            }

            changeEqu.gameObject.SetActive(true);
            ListItemSelect.gameObject.SetActive(false);
            NoRankLabel.SetActive(true);
            BattleLabel.text = Singleton<PlayerData>.Instance.GetSelfDataBattleNum().ToString();
            LevelLabel.text =
                GameDB.GetRoleTitle(Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetLv());
            NameLabel.text = Singleton<PlayerData>.Instance.GetNickName();

            if (Singleton<PlayerData>.Instance.selfData.UseFashion())
            {
                if (Singleton<PlayerData>.Instance.selfData.IsMan())
                {
                    changeEqu.ChangeSuit(13);
                }
                else
                {
                    changeEqu.ChangeSuit(26);
                    Debug.Log("这个是女角的时装");
                }
            }
            else
            {
                ItemInfo[] cur = Singleton<PlayerData>.Instance.selfData.GetCurrentEquips();
                for (int i = 0; i < cur.Length; i++)
                {
                    changeEqu.ChangeEquip(cur[i]);
                }
            }


            for (int i = 0; i < RankMercenaryIcons.Length; i++)
            {
                // The player's mercenary list is read by icon slot, one entry per icon.
                if (Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar()[i] == null)
                {
                    RankMercenaryIcons[i].gameObject.SetActive(false);
                }
                else
                {
                    RankMercenaryIcons[i].Init(Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar()[i]);
                }
            }

            RankMercenaryIconsGrid.Reposition();
            RoleUI.Init(Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetCurrentPro());
        }
    }
}
