/*
 * Arena lobby screen. Init requests the player's arena rank; when that answers, it requests the
 * opponents, who are laid out as ArenaPlayer buttons. BackBtn is ignored until that list arrives.
 * Two once-a-second timers show the countdown to 21:00 server time and the challenge cooldown.
 * Tapping an opponent checks tickets first, then cooldown, and offers a diamond reset for either
 * before opening the challenge panel for that opponent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIArenaPanel : ButtonInterface {
    public Transform ArenaPlayers;
    public UIGrid ArenaPlayersGrid;

    public GameObject RulePanel;

    public UILabel RankNumLabel;
    public UILabel CountLabel;
    public UILabel TimeLabel;

    public UILabel RankTimeLabel;

    private System.Action backAction;
    /// <summary>
    /// One GameObject per shown opponent, rebuilt by ShowArenaPlayers.
    /// </summary>
    private GameObject[] players;
    /// <summary>
    /// Set by RunTimer while the challenge cooldown runs; procTouchUp then offers ResetCD.
    /// </summary>
    bool isCD = false;
    /// <summary>
    /// True while a rank or opponent request is pending; BackBtn is ignored while it is set.
    /// </summary>
    bool isLoading = false;

    private List<RankInfo> tempPlayer;
    /// <summary>
    /// Opponent id from the last tap, kept so ResetCD can open the challenge panel after payment.
    /// </summary>
    private string arenaPlayerID = null;
    static Dictionary<string, int> hr = null;

    public void Init(System.Action back) {
        backAction = back;
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Arena)) {
            Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.Arena);
        }

        AudioTools.instance.GetAudioManager().PlaySE("Arena",0f);
        ShowLoading.Soon();

        isLoading = true;
        // The requests are chained: GetRankRes sends GetArenaPlayer, and GetPlayer ends the
        // loading state.
        Singleton<BatNet>.Instance.GetArenaPlayerRank(GetRankRes);
        InvokeRepeating("RunTimer", 0, 1);
        InvokeRepeating("RunRankTimer", 0, 1);
        // Remaining tickets over total: 5 tickets with 2 used shows "3/5".
        CountLabel.text = (Singleton<PlayerData>.Instance.ComputeVsTicket() - Singleton<PlayerData>.Instance.GetArenaCounts()) + "/" + Singleton<PlayerData>.Instance.ComputeVsTicket();
    }

    private void GetRankRes(ResponsePackage res) {
        isLoading = true;
        // The opponent request is sent before the rank label is filled, so isLoading stays on.
        Singleton<BatNet>.Instance.GetArenaPlayer(GetPlayer);
        ArenaPlayerRank data = res.GetResData<ArenaPlayerRank>();
        RankNumLabel.text = data.svr_arenaRank.ToString();
        // The rank is also cached on the player's own data.
        Singleton<PlayerData>.Instance.selfData.svr_arenaRank = data.svr_arenaRank;
    }

    private void RunRankTimer() {
        // Counts down to the next 21:00 server time. At 10:00 the target is today's 21:00, 11
        // hours away; at 21:00 or later it is the next day's 21:00, so 22:30 gives 22.5 hours.
        DateTime now = GameTimer.GetServerDataTime();
        DateTime NextTime = now.Date;
        if (now.Hour >= 21) {
            NextTime = NextTime.AddDays(1);
            NextTime = NextTime.AddHours(21);
        }else {
            NextTime = NextTime.AddHours(21);
        }
        TimeSpan subTime = NextTime - now;
        RankTimeLabel.SetText("距离结算还有：{0}", Utils.GetTimeString((int)subTime.TotalSeconds));
    }

    private void RunTimer() {
        // Time elapsed since the moment built from GetArenaTimes is compared with ARENA_CD
        // minutes; stime is what remains.
        System.DateTime competeTime = GameTimer.CreateServerDataTime(Singleton<PlayerData>.Instance.GetArenaTimes());
        System.DateTime now = GameTimer.GetServerDataTime();
        System.TimeSpan subtime = now - competeTime;
        System.TimeSpan limit = new System.TimeSpan(0, (int)GameConfig.ARENA_CD, 0);
        System.TimeSpan stime = limit - subtime;
        // Once the cooldown has passed or every ticket is used, the timer stops and the label is
        // hidden. Only Init starts this timer.
        if (subtime.TotalMinutes > (int)GameConfig.ARENA_CD || Singleton<PlayerData>.Instance.GetArenaCounts() >= Singleton<PlayerData>.Instance.ComputeVsTicket()) {
            CancelInvoke("RunTimer");
            TimeLabel.parent.gameObject.SetActive(false);
            isCD = false;
        } else {
            isCD = true;
            TimeLabel.parent.gameObject.SetActive(true);
            // Formats as 0M:SS, so 4 minutes 7 seconds shows "04:07". The leading zero is fixed,
            // so this suits minutes below 10.
            TimeLabel.text = "0" + stime.Minutes + ":" + (stime.Seconds > 9 ? "" + stime.Seconds : ("0" + stime.Seconds));
        }
    }

    private void GetPlayer(ResponsePackage res) {
        tempPlayer = res.GetResData<List<RankInfo>>();

        ShowLoading.Reset();
        TipTools.DisMaskLoading();
        ShowArenaPlayers();
    }

    private void GetPlayerDataInfo(ResponsePackage rp)
    {
        PlayerPackage_R2 p2 = rp.GetResData<PlayerPackage_R2>();
        Debug.Log("p2.name ================= " + p2.nickName);
    }

    private void ShowArenaPlayers() {

        isLoading = false;

        // Old entries are moved out of the grid parent and deactivated before Destroy, which waits
        // until frame end, so Reposition below lays out only the new ones.
        if (players != null) {
            foreach (GameObject go in players) {
                go.transform.SetParent(this.transform);
                go.SetActive(false);
                Destroy(go);
            }
        }

        // Exactly VS_COUNT entries are built, so the server list must hold at least that many.
        players = new GameObject[(int)GameConfig.VS_COUNT];

        for (int i = 0; i < (int)GameConfig.VS_COUNT; i++) {
            GameObject go = PrefabManager.instance.CreateObject("ArenaPlayer", ArenaPlayers);
            go.SetActive(true);
            // The name must stay "ArenaPlayer" for procTouchUp to recognise taps on it.
            go.name = "ArenaPlayer";
            go.GetComponent<ArenaPlayer>().SetDekaronBtnBin(this.gameObject, tempPlayer[i]);
            players[i] = go;
        }
        ArenaPlayersGrid.Reposition();
    }

    private void ChangeSkillBackAction(List<int> list) {
        string logString = "";
        // Ids are joined without a separator, for the log only.
        for (int i = 0; i < list.Count; i++) {
            logString += list[i].ToString();
        }
        Singleton<PlayerData>.Instance.selfData.SetArenaUsedSkillList(list);
        Debug.Log("竞技场使用SkillID：" + logString);
    }

    public override void procTouchUp(GameObject n) {
        switch (n.name) {
            case "ArenaPlayer": //点击角色开始竞技场
                Debug.Log("人物挑战");

                arenaPlayerID = n.GetComponent<ArenaPlayer>().GetArenaPlayerID();

                // Tickets are checked before cooldown. With none left, the reset costs
                // ComputeVsTicket × ARENA_RESET_DIAMOND; 5 tickets at 10 each would cost 50.
                if (Singleton<PlayerData>.Instance.GetArenaCounts() >= Singleton<PlayerData>.Instance.ComputeVsTicket()) {
                    TipTools.ShowDailog(string.Format((Singleton<TextTool>.Instance.LanguageForNGUI("竞技场次数已用完！ \n是否花费{0}钻石重置次数？")), Singleton<PlayerData>.Instance.ComputeVsTicket() * (int)GameConfig.ARENA_RESET_DIAMOND), true, ResetArenaCount,Cancel);
                } else if (isCD) {
                    // During cooldown, the dialog shows the current TimeLabel text, and ResetCD
                    // charges 50 diamonds.
                    TipTools.ShowDailog(string.Format((Singleton<TextTool>.Instance.LanguageForNGUI("距离挑战时间还有{0}，请耐心等待！ \n是否花费50钻石立即挑战？")),TimeLabel.text), true, ResetCD,Cancel);
                } else {
                    PrefabManager.instance.CreateObject("ArenaChallengePanel", base.transform).GetComponent<ArenaChallengePanel>().Init(arenaPlayerID);
                }

                break;

            case "RefreshBtn":
                // Only the opponent list is reloaded, not the rank.
                ShowLoading.Soon();
                isLoading = true;
                Singleton<BatNet>.Instance.GetArenaPlayer(GetPlayer);
                break;
            case "RuleBtn":
                RulePanel.SetActive(true);
                break;
            case "RulePanelBackBtn":
                RulePanel.SetActive(false);
                break;
            case "RankingListBtn":
                PrefabManager.instance.CreateObject("ArenaRankListPanel", base.transform).GetComponent<UIArenaRankList>().Init();
                break;
            case "RecordBtn":
                PrefabManager.instance.CreateObject("ArenaRecordPanel", base.transform).GetComponent<UIArenaRecord>().Init();
                break;
            case "RewardBtn":
                PrefabManager.instance.CreateObject("RewardShopPanel", base.transform).GetComponent<UIRewardShop>().Init();
                break;
            case "BackBtn":
                // Does nothing until loading ends. It then stops the arena sound and hands control
                // back through backAction, without destroying this panel.
                if(isLoading==false) {
                    AudioTools.instance.GetAudioManager().StopSE("Arena");
                    if(backAction!= null) {
                        backAction();
                    }
                }
                break;
        }
    }

    public void ResetArenaCount() {
        // Charges the reset price, resets and saves the count, then refreshes the ticket label.
        if (Singleton<PlayerData>.Instance.UseDaimond(Singleton<PlayerData>.Instance.ComputeVsTicket() * (int)GameConfig.ARENA_RESET_DIAMOND)) {
            Singleton<PlayerData>.Instance.ResetArenaCount();
            Singleton<BatNet>.Instance.SaveArenaCounts();
            CountLabel.text = (Singleton<PlayerData>.Instance.ComputeVsTicket() - Singleton<PlayerData>.Instance.GetArenaCounts()) + "/" + Singleton<PlayerData>.Instance.ComputeVsTicket();
        } else {
            TipTools.ShowDailog("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy);
        }

    }

    public void ResetCD() {
        // After paying, 1000 is stored via SetArenaTimes and saved, and the challenge panel opens
        // at once for the last tapped opponent.
        if (Singleton<PlayerData>.Instance.UseDaimond(50)) {
            Singleton<PlayerData>.Instance.SetArenaTimes(1000);
            Singleton<BatNet>.Instance.SaveArenaCounts();
            PrefabManager.instance.CreateObject("ArenaChallengePanel", base.transform).GetComponent<ArenaChallengePanel>().Init(arenaPlayerID);
        } else {
            TipTools.ShowDailog("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy);
        }
    }

    private void SureBuyDaimond() {
        // The recharge store is attached to this panel's parent.
        GameObject go = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform.parent);
        go.GetComponent<UIRechargeStorePanel>().Init(null, true);
    }

    private void CancelBuy() {

    }

    public void Cancel() {

    }


}
