/*
 * Runs the main world map screen. It fills the top bar with the player's resources, shows or locks
 * feature buttons by comparing the player's level with the open configs, and sets red-point
 * notices. It also runs the role level-up timer and its tip panel, counts down to the world boss,
 * and turns button taps into screen transitions through a callback. Start sets the static
 * references and callbacks, sends the network requests and calls Refresh, which either opens the
 * seven-day sign panel or runs CheckRoleLvUp and CheckRedPoint. FixedUpdate polls the role upgrade
 * state and the boss time on every physics step. Static fields carry the pending transition, the
 * guide flag and shared panels between instances and static callers.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;
using Spine;

/// <summary>
/// Inherits the touch entry point from ButtonInterface; procTouchUp below dispatches on the tapped
/// GameObject's name.
/// </summary>
public class WorldMapView : ButtonInterface
{
    public UILabel levupTime;
    public UISprite LevelUpSprite;
    public GameObject PlayerTimeState;
    public UILabel gold;
    public UILabel diamond;
    public UILabel nickName;
    public UILabel power;
    public GameObject VIP0;
    public GameObject VIP;
    public UILabel VIPLabel;
    public UILabel LevelLabel;
    public UISprite PlayerIcon;
    public UIGrid TopRightGrid;
    public UIGrid ButtonsGrid;
    public UIGrid ButtonsGrid2;
    public GameObject[] Buttons;
    public GameObject[] RedPoints;
    public UITreasurePanel treasurePanel;
    public Transform UIRoot;
    public GameObject LevelBtn;
    public GameObject PlayerTipPanel;
    public GameObject ManPlayer;
    public GameObject WomanPlayer;
    public RolePropertyAddUI PlayerAddUI;
    public RolePropertyUI PlayerUI;
    public UILabel PlayerPanelLevelLabel;
    public GameObject ManLabel;
    public GameObject WomanLabel;
    public GameObject PlayerLevelPanel;
    public UILabel ExercisesStateLabel;
    public GameObject ExercisesState;
    public UILabel LevelBtnLabel;
    public SkeletonAnimation WorldBossAnim;
    public GameObject WorldBossLock;
    public BattleNumPanel BattleNum;
    public GameObject Player1;
    public GameObject Player2;
    public UIChatPanel ChatPanel;
    /// <summary>
    /// Set by Show; Start calls it for a pending transition, so Show has to run before Start.
    /// </summary>
    System.Action<Transition> toTrans = null;
    /// <summary>
    /// True while a guide or modal flow owns the screen, such as the seven-day panel, a level-up
    /// request or a highlighted guide button. CheckRoleLvUp, HasShowNeedGuide and ShowNeedGuide
    /// skip their prompts while it is set.
    /// </summary>
    static bool isGuide = false;
    /// <summary>
    /// A pending transition kept in a static so it survives this view being destroyed and rebuilt.
    /// </summary>
    static Transition NextPanel = Transition.None;
    WorldMapSpineBtn spineBtn = null;
    /// <summary>
    /// Seconds until the boss appears. It stays at 600 until the server replies, then FixedUpdate
    /// counts it down.
    /// </summary>
    private float bossTime = 600;
    /// <summary>
    /// Set by SetOpenOrShow once the boss button's open level is reached; it enables all boss tip
    /// updates in FixedUpdate.
    /// </summary>
    bool needShowBossInfo = false;
    bool isLoadingBossTime = false;
    bool needRefreshPower = false;
    /// <summary>
    /// Latch that makes the one-time actions for an open or complete role upgrade run once per
    /// state change.
    /// </summary>
    bool isSetOpen = false;
    /// <summary>
    /// Lets the boss end animation start only once per boss-time reply.
    /// </summary>
    bool isPlayerBossAnim = false;
    public Transform brodcastPanel;
    public GameObject Brodcast;
    private GameObject sevenDaySignPanel;
    private UISevenDaySignPanel sevenDay;
    private bool isSevenDay;
    /// <summary>
    /// Static copies of the inspector references, filled in Start so the static accessors below can
    /// reach them.
    /// </summary>
    static Transform bdp;
    static GameObject brodcast;
    static BattleNumPanel battleNum;
    /// <summary>
    /// Destroys the objects reached through the static fields when this view goes away.
    /// </summary>
    void OnDestroy()
    {
        if (bdp != null) Destroy(bdp);
        if (brodcast != null) Destroy(brodcast);
        if (battleNum != null) Destroy(battleNum);
    }
    static System.Action onRefresh = null;
    /// <summary>
    /// Clearing a pending ToOpenBox sets NextPanel first so that the refresh sees None. Refresh can
    /// then run the level-up and guide checks that were held back while the box guide was pending.
    /// </summary>
    public static void SetNextPanel(Transition next)
    {
        if (next == Transition.None && NextPanel == Transition.ToOpenBox)
        {
            NextPanel = next;
            onRefresh();
        }
        NextPanel = next;
    }
    public static Transition GetNextPanel()
    {
        var next = NextPanel;
        return next;
    }
    public static bool IsGuide
    {
        set { isGuide = value; }
        get { return isGuide; }
    }
    /// <summary>
    /// Syncs the broadcast object's active state with TipTools.scrollTipIsActive on every call
    /// before returning the panel transform.
    /// </summary>
    public static Transform GetBrodcastTransform()
    {
        if (brodcast != null) brodcast.SetActive(TipTools.scrollTipIsActive);
        return bdp;
    }
    /// <summary>
    /// Both battle-power helpers depend on Start having stored battleNum.
    /// </summary>
    public static void InitBattlePowerNum(int num)
    {
        battleNum.Init(num);
    }
    public static void SetBattlePowerNum(int num)
    {
        battleNum.SetNum(num);
    }
    /// <summary>
    /// The order matters. The pending transition is dispatched before anything is refreshed, and
    /// onRefresh and the static references are set before Refresh runs.
    /// </summary>
    void Start()
    {
        isSevenDay = true;
        ChatPanel = GetComponentInChildren<UIChatPanel>();
        Player1.SetActive(Singleton<PlayerData>.Instance.selfData.IsMan());
        Player2.SetActive(!Singleton<PlayerData>.Instance.selfData.IsMan());
        // Only a ToBattlePanel transition stays pending after dispatch; any other transition is
        // consumed here.
        if (NextPanel != Transition.None && !HasShowNeedGuide())
        {
            toTrans(NextPanel);
            if (NextPanel != Transition.ToBattlePanel)
                NextPanel = Transition.None;
        }
        onRefresh = Refresh;
        bdp = brodcastPanel;//竖向跑马灯系统需要用
        brodcast = Brodcast;
        battleNum = BattleNum;
        // Queues the looping idle animation on track 1. FixedUpdate later swaps it for the end
        // animation when the boss time reaches zero.
        WorldBossAnim.state.AddAnimation(1, "loong3", true, 0.0f);
        Singleton<PlayerData>.Instance.isAtkBoss = false;
        Singleton<PlayerData>.Instance.stopUpdateRolePro = false;
        // Resets the state ID so that the world-map checks in CheckRoleLvUp and ShowPlayerTipPanel
        // pass.
        FSM.GetCrtID = FSMStateID.None;
        // Hides every red point so that only those the checks set again are visible after Refresh.
        foreach (GameObject go in RedPoints) go.SetActive(false);
        Refresh();
        Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetProperty().SetScale(0);
        // The power callback only raises a flag, so the label is updated on the next FixedUpdate.
        Singleton<PlayerData>.Instance.GetPowerInfo().SetCallBack(SetPower);
        // Until SetBossTime replies, FixedUpdate shows the loading text on the boss tip when boss
        // info is enabled.
        isLoadingBossTime = false;
        Singleton<BatNet>.Instance.GetWorldBossTime(SetBossTime);
        Singleton<BatNet>.Instance.FirstShopping(GetFirst);
        Singleton<BatNet>.Instance.SaveShopItem();
        Singleton<BatNet>.Instance.SaveArenaShopItem();
    }
    /// <summary>
    /// Stores the first-purchase flags from the FirstShopping reply.
    /// </summary>
    private void GetFirst(ResponsePackage rp)
    {
        var rd = rp.GetResData<FirstList>();
        Singleton<PlayerData>.Instance.SetFrlist(rd.isFirst);
    }
    /// <summary>
    /// Reply to GetWorldBossTime. It stores the seconds, ends the loading state and arms the
    /// one-shot end animation.
    /// </summary>
    void SetBossTime(float t)
    {
        bossTime = t;
        isLoadingBossTime = true;
        isPlayerBossAnim = true;
    }
    void FixedUpdate()
    {
        RedPoints[14].SetActive(Singleton<PlayerData>.Instance.showRereshShopRedPoint && !Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Shop));
        if (needRefreshPower)
        {
            power.text = Singleton<PlayerData>.Instance.GetPowerInfo().GetPower() + "";
            needRefreshPower = false;
        }
        // A role waiting to open hides the timer and, outside the seven-day flow and any guide,
        // offers the upgrade tip panel once. A finished upgrade only hides the timer. Any other
        // state clears the latch so the countdown shows again.
        if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().IsWaitOpen())
        {
            if (!isSetOpen)
            {
                isSetOpen = true;
                PlayerTimeState.SetActive(false);
                // isSevenDay stays true from Start until Refresh or SevenDayBack clears it, so the
                // tip panel is not offered on top of the sign panel.
                if (!isSevenDay)
                {
                    if (!HasShowNeedGuide() && !isGuide)
                    {
                        ShowPlayerTipPanel();
                    }
                }
            }
        }
        else
        {
            if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().UpgradeIsComplate())
            {
                if (!isSetOpen)
                {
                    isSetOpen = true;
                    PlayerTimeState.SetActive(false);
                }
            }
            else
            {
                isSetOpen = false;
                LevelBtn.SetActive(false);
            }
        }
        if (!isSetOpen)
        {
            PlayerTimeState.SetActive(true);
            // Fill grows as the remaining time falls. For example, 300 seconds left of 1200 gives
            // 1 - 0.25 = 0.75.
            LevelUpSprite.fillAmount = 1 - ((float)Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRemainigTimes()) / (float)Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetCurrentLevupNeedTime();
            // Above the current exercise's level cap but below the role cap, a paused label
            // replaces the countdown and the level button is hidden.
            if (Singleton<PlayerData>.Instance.selfData.GetLv() > Singleton<PlayerData>.Instance.selfData.GetCurrentExeciseInfo().GetLvMax() && Singleton<PlayerData>.Instance.selfData.GetLv() < (int)GameConfig.ROLE_MAX_LV)
            {
                levupTime.SetText("暂停修炼");
                LevelBtn.SetActive(false);
            }
            else
                levupTime.text = GameTimer.GetTimeToString(Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRemainigTimes());
        }
        // Before the first boss-time reply only the loading text is shown, and the countdown does
        // not advance.
        if (!isLoadingBossTime && needShowBossInfo)
        {
            Buttons[13].transform.Find("Tip").GetComponent<WorldMapIconTipLabel>().gameObject.SetActive(true);
            Buttons[13].transform.Find("Tip").GetComponent<WorldMapIconTipLabel>().SetTipLabel("Loading……");
        }
        else
        {
            // The countdown is clamped at 0 so the exact equality checks below can match. For
            // example, 0.01 minus a step of 0.02 gives 0. Values at or below zero are left as they
            // are, so a 0 or -99 from the server stays in place.
            if (bossTime > 0) bossTime = Mathf.Max(0, bossTime - Time.deltaTime);
            RedPoints[18].SetActive(false);
            if (needShowBossInfo)
            {
                Buttons[13].transform.Find("Tip").GetComponent<WorldMapIconTipLabel>().gameObject.SetActive(true);
                // At zero, the end animation plays once, then the appeared label and red point 18
                // stay on until the next reply.
                if (bossTime == 0)
                {
                    if (isPlayerBossAnim)
                    {
                        isPlayerBossAnim = false;
                        SkeletonAnimationController.SetEnd(WorldBossAnim, LoongEnd, 1, "loong2");
                    }
                    Buttons[13].transform.Find("Tip").GetComponent<WorldMapIconTipLabel>().SetTipLabel("神兽已出现");
                    RedPoints[18].SetActive(true);
                }
                else if (bossTime == -99)
                {
                    Buttons[13].transform.Find("Tip").GetComponent<WorldMapIconTipLabel>().SetTipLabel("神兽已被击杀");
                }
                else
                    Buttons[13].transform.Find("Tip").GetComponent<WorldMapIconTipLabel>().SetTipLabel(Singleton<TextTool>.Instance.LanguageForNGUI("距离神兽出现还剩:") + GameTimer.GetTimeToString((int)bossTime));
            }
        }
    }
    /// <summary>
    /// Completion callback given to SetEnd. It queues the looping loong1 animation on the track
    /// above the one that ended, so track 1 leads to track 2.
    /// </summary>
    void LoongEnd(Spine.AnimationState state, int trackIndex)
    {
        WorldBossAnim.state.AddAnimation(trackIndex + 1, "loong1", true, 0.0f);
    }
    /// <summary>
    /// At the role cap this only shows the level button with the max-level label. Otherwise the
    /// panel opens only on the world map state. It shows the model for the player's gender,
    /// compares current and next properties, replays the scale tween from its start, and names the
    /// title for the next level.
    /// </summary>
    void ShowPlayerTipPanel()
    {
        if (Singleton<PlayerData>.Instance.selfData.GetLv() >= (int)GameConfig.ROLE_MAX_LV)
        {
            LevelBtn.SetActive(true);
            LevelBtnLabel.SetText("满级");
        }
        else
        {
            if (FSM.GetCrtID == FSMStateID.None || FSM.GetCrtID == FSMStateID.WorldMap)
            {
                ManPlayer.SetActive(Singleton<PlayerData>.Instance.selfData.IsMan());
                WomanPlayer.SetActive(!Singleton<PlayerData>.Instance.selfData.IsMan());
                PlayerTipPanel.SetActive(true);
                BaseProperty property = Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetProperty();
                BaseProperty next = Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetNextProperty();
                PlayerAddUI.Init(property, next);
                PlayerTipPanel.GetComponentInChildren<TweenScale>().ResetToBeginning();
                PlayerTipPanel.GetComponentInChildren<TweenScale>().PlayForward();
                PlayerUI.Init(Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetCurrentPro());
                PlayerPanelLevelLabel.SetText("晋升为{0}！", GameDB.GetRoleTitle(Singleton<PlayerData>.Instance.selfData.GetLv() + 1));
            }
        }
    }
    /// <summary>
    /// IsGuide blocks other prompts while SetAddLv works; AddLvBack is called when it finishes.
    /// </summary>
    void Updrade()
    {
        PlayerTipPanel.SetActive(false);
        RoleInfo playerRole = Singleton<PlayerData>.Instance.selfData.GetRoleInfo();
        if (playerRole.IsWaitOpen())
        {
            IsGuide = true;
            playerRole.SetAddLv(AddLvBack);
        }
    }
    /// <summary>
    /// Clears the guide flag, then recomputes level-up prompts before the next upgrade starts.
    /// </summary>
    void AddLvBack()
    {
        IsGuide = false;
        RoleInfo playerRole = Singleton<PlayerData>.Instance.selfData.GetRoleInfo();
        CheckRoleLvUp();
        // A new upgrade starts only while the current exercise's level cap is above the player's
        // level. Otherwise a tip says the exercise limits further levels.
        if (Singleton<PlayerData>.Instance.selfData.GetCurrentExeciseInfo().GetLvMax() > Singleton<PlayerData>.Instance.selfData.GetLv())
        {
            AudioTools.instance.GetAudioManager().PlaySE("Upgrade", 0);
            playerRole.SetComplate();
            // If StartUpgrade returns false, the level button switches to the max-level state and
            // a tip is shown.
            if (playerRole.StartUpgrade(Singleton<PlayerData>.Instance.selfData.GetLv()))
                Refresh();
            else
            {
                LevelBtn.SetActive(true);
                LevelBtnLabel.SetText("满级");
                TipTools.ShowTip("已经达到满级!", 3);
            }
        }
        else
            TipTools.ShowTip("秘籍无法提升人物等级，请更换高级秘籍！", 1);
        // Reports the level and saves player data in every branch.
        AudioTools.instance.GetNativeProxy().LoginRank(Singleton<PlayerData>.Instance.selfData.GetLv() + "");

        Singleton<BatNet>.Instance.SavePlayerData();
    }

    void SetPower()
    {
        needRefreshPower = true;
    }

    /// <summary>
    /// Redraws the top bar, fills empty skill slots, then either opens the seven-day sign flow or
    /// runs the level-up and red-point checks.
    /// </summary>
    public void Refresh()
    {
        nickName.text = Singleton<PlayerData>.Instance.selfData.GetNickName();
        diamond.text = Singleton<PlayerData>.Instance.GetDaimond() + "";
        gold.text = Singleton<PlayerData>.Instance.GetGold() + "";
        power.text = Singleton<PlayerData>.Instance.GetPowerInfo().GetPower() + "";
        LevelLabel.text = GameDB.GetRoleTitle(Singleton<PlayerData>.Instance.selfData.GetLv());
        PlayerIcon.spriteName = "PlayerIcon" + Singleton<PlayerData>.Instance.GetPlayerIconID();
        SetUsedSkills();
        treasurePanel.Init();
        // The sign panel opens only at game start, with fewer than 7 sign days, and when it has
        // not been shown yet.
        if (UIStart.IsStart && Singleton<PlayerData>.Instance.GetSevenCount() < 7
            && !Singleton<PlayerData>.Instance.GetSevenIsShow())
        {
            isSevenDay = true;
            // The null check stops a second sign panel being created if Refresh runs again while
            // the first one is open.
            if (sevenDaySignPanel == null)
            {
                // Buttons are laid out before the panel opens, because CheckRoleLvUp, which
                // normally does this, is skipped in this branch.
                SetOpenOrShow();
                // Held until SevenDayBack, so no guide or tip panel appears under the sign panel.
                IsGuide = true;
                sevenDaySignPanel = PrefabManager.instance.CreateObject("SevenDaySignPanel", UIRoot);
                sevenDay = sevenDaySignPanel.GetComponent<UISevenDaySignPanel>();
                sevenDay.Init(SevenDayBack);
            }
        }
        else
        {
            isSevenDay = false;
            // A pending box guide is opened here. CheckRoleLvUp then skips scheduling the other
            // guides while it is pending.
            if (NextPanel == Transition.ToOpenBox)
                treasurePanel.OpenBoxNoviceGuide();
            CheckRoleLvUp();
            CheckRedPoint();
        }
        if (Singleton<PlayerData>.Instance.GetVip() > 0)
        {
            VIP.SetActive(true); VIP0.SetActive(false);
            VIPLabel.text = Singleton<PlayerData>.Instance.GetVip() + "";
        }
        else
        {
            VIP.SetActive(false); VIP0.SetActive(true);
        }
        // At the role cap the level button always shows the max-level label, whichever branch ran
        // above.
        if (Singleton<PlayerData>.Instance.selfData.GetLv() >= (int)GameConfig.ROLE_MAX_LV)
        {
            LevelBtn.SetActive(true);
            LevelBtnLabel.SetText("满级");
        }
    }

    /// <summary>
    /// UIStart.IsStart is cleared before Refresh so that Refresh takes the normal branch and runs
    /// the level-up and red-point checks it skipped earlier.
    /// </summary>
    private void SevenDayBack()
    {
        isSevenDay = false;
        isGuide = false;
        UIStart.IsStart = false;
        sevenDay = null;
        Destroy(sevenDaySignPanel);
        Refresh();
        if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().IsWaitOpen())
        {
            if (!HasShowNeedGuide())
            {
                ShowPlayerTipPanel();
            }
        }
    }

    /// <summary>
    /// Walks the open configs in parallel with Buttons, so the list needs at least Buttons.Length
    /// entries. Entries marked Show hide their button until the level is reached. Other buttons
    /// stay visible and use their tip label as a lock notice.
    /// </summary>
    void SetOpenOrShow()
    {
        List<OpenConfig> list = GameDB.GetOpenConfigs();
        for (int i = 0; i < Buttons.Length; i++)
        {
            if (list[i].IsShow == "Show")
            {
                // For example, at level 5 with list[i].Lv 10, a Show button is hidden.
                Buttons[i].SetActive(Singleton<PlayerData>.Instance.selfData.GetLv() >= list[i].Lv);
            }
            else
            {
                if (Singleton<PlayerData>.Instance.selfData.GetLv() >= list[i].Lv)
                {
                    // GetComponentInChildren skips inactive objects, so after the label is hidden
                    // here, later calls return null and this block is skipped. procTouchUp treats
                    // a null label as unlocked.
                    if (Buttons[i].GetComponentInChildren<WorldMapIconTipLabel>() != null)
                    {
                        // OpenLv is kept on the label for the level check in the world tap case.
                        Buttons[i].GetComponentInChildren<WorldMapIconTipLabel>().OpenLv = list[i].Lv;
                        Buttons[i].GetComponentInChildren<WorldMapIconTipLabel>().gameObject.SetActive(false);
                    }
                    if (i == (int)GameConfig.WORLD_BOSS_MAP_OPEN)
                    {
                        needShowBossInfo = true;
                        WorldBossLock.SetActive(false);
                    }
                }
                else
                {
                    if (i == (int)GameConfig.WORLD_BOSS_MAP_OPEN)
                    {
                        needShowBossInfo = false;
                        WorldBossLock.SetActive(true);
                    }
                    // A locked button shows the title for the required level plus an unlock text.
                    Buttons[i].GetComponentInChildren<WorldMapIconTipLabel>().SetTipLabel(GameDB.GetRoleTitle(list[i].Lv) + Singleton<TextTool>.Instance.LanguageForNGUI("开启此功能"));
                    Buttons[i].GetComponentInChildren<WorldMapIconTipLabel>().gameObject.SetActive(true);
                    Buttons[i].GetComponentInChildren<WorldMapIconTipLabel>().OpenLv = list[i].Lv;
                }
            }
        }
        // The grids are repositioned because the set of active children may have changed.
        TopRightGrid.Reposition();
        ButtonsGrid.Reposition();
        ButtonsGrid2.Reposition();
    }

    /// <summary>
    /// Sets the boss tip text directly. FixedUpdate overwrites it on the next step whenever
    /// needShowBossInfo is true.
    /// </summary>
    public void SetWorldBossTip(string s)
    {
        Debug.Log("bttons.legnt = " + Buttons.Length);
        Buttons[13].transform.Find("Tip").GetComponent<WorldMapIconTipLabel>().gameObject.SetActive(true);
        Buttons[13].transform.Find("Tip").GetComponent<WorldMapIconTipLabel>().SetTipLabel(s);
    }
    /// <summary>
    /// Returns true when a guide should take priority over normal taps and prompts. That is the
    /// case when a box guide is pending, when the battle guide is due after the player guide with
    /// no guide active, or when a button unlocks at exactly the current level and its guide is
    /// pending. It hides the chat panel whenever it returns true for the last two cases.
    /// </summary>
    bool HasShowNeedGuide()
    {
        if (NextPanel == Transition.ToOpenBox) return true;
        if (!Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.PlayerGuide) && !isGuide)
        {
            if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Battle))
            {
                ChatPanel.HidePanel();
                return true;
            }
        }
        List<OpenConfig> list = GameDB.GetOpenConfigs();
        for (int i = 0; i < Buttons.Length; i++)
        {
            // Guide indices follow button order. For example, at level 10 with list[3].Lv equal to
            // 10, a pending (GuideIndex)3 returns true.
            if (Singleton<PlayerData>.Instance.selfData.GetLv() == list[i].Lv && Singleton<PlayerData>.Instance.NeedGuide((GuideIndex)i) && !isGuide)
            {
                ChatPanel.HidePanel();
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Called by name through Invoke two seconds after CheckRoleLvUp. It removes the loading mask
    /// shown there, then highlights at most one guide target.
    /// </summary>
    void ShowNeedGuide()
    {
        TipTools.DisMaskLoading();
        List<OpenConfig> list = GameDB.GetOpenConfigs();
        if (!Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.PlayerGuide) && !isGuide)
        {
            if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Battle))
            {
                ChatPanel.HidePanel();
                IsGuide = true;
                // The battle guide always targets the first button and returns at once.
                spineBtn = Buttons[0].GetComponent<WorldMapSpineBtn>();
                NoviceGuide.SetHightLight(Buttons[0].transform, "");
                spineBtn.Init(10000);
                return;
            }
        }

        for (int i = 0; i < Buttons.Length; i++)
        {
            if (list[i].IsShow == "Show")
            {
                if (Singleton<PlayerData>.Instance.selfData.GetLv() == list[i].Lv && Singleton<PlayerData>.Instance.NeedGuide((GuideIndex)i) && !isGuide)
                {
                    ChatPanel.HidePanel();
                    // Setting IsGuide here makes !isGuide false for the rest of the loop, so only
                    // the first matching button is highlighted.
                    IsGuide = true;
                    NoviceGuide.SetHightLight(Buttons[i].transform, "");
                }
            }
            else
            {
                if (Singleton<PlayerData>.Instance.selfData.GetLv() == list[i].Lv && Singleton<PlayerData>.Instance.NeedGuide((GuideIndex)i) && !isGuide)
                {
                    // Buttons 6 and 10 first scroll the map to positions 1 and 0 so the
                    // highlighted button is in view.
                    if (i == 6)
                    {
                        GetComponentInChildren<DotaMap>().SetPositionNow(1);
                    }
                    if (i == 10)
                    {
                        GetComponentInChildren<DotaMap>().SetPositionNow(0);
                    }
                    ChatPanel.HidePanel();

                    IsGuide = true;
                    spineBtn = Buttons[i].GetComponent<WorldMapSpineBtn>();
                    NoviceGuide.SetHightLight(Buttons[i].transform, "");
                    spineBtn.Init(10000);
                }
            }
        }
    }
    /// <summary>
    /// Fills empty (0) skill slots from owned skills and writes the list back in either case.
    /// </summary>
    void SetUsedSkills()
    {
        var oldlist = Singleton<PlayerData>.Instance.GetBattleUsedSkillList();
        if (ValueIsFoundInList(oldlist, 0))
        {
            ChangeSkillId(oldlist);
        }
        Singleton<PlayerData>.Instance.SetBattleUsedSkillList(oldlist);
    }
    /// <summary>
    /// Each zero slot takes the first owned skill id not already in the list. For example, [5,0,0]
    /// with owned [5,7,9] becomes [5,7,9]. Slots stay 0 when no unused owned skill is left.
    /// </summary>
    void ChangeSkillId(List<int> tempList)
    {
        List<SkillInfo> hasList = Singleton<PlayerData>.Instance.selfData.GetHasSkill();
        for (int i = 0; i < tempList.Count; i++)
        {
            for (int k = 0; k < hasList.Count; k++)
            {
                if (tempList[i] == 0 && !ValueIsFoundInList(tempList, hasList[k].GetId()))
                {
                    tempList[i] = hasList[k].GetId();
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Linear scan; an empty list returns false.
    /// </summary>
    bool ValueIsFoundInList(List<int> list, int value)
    {
        bool flag = false;
        foreach (int tempValue in list)
        {
            if (tempValue == value)
                return true;
        }
        return flag;
    }
    /// <summary>
    /// Runs only on the world map and when no guide is active. It sets the level-up red point, may
    /// offer the tip panel, relayouts the buttons and schedules the delayed guide check.
    /// </summary>
    void CheckRoleLvUp()
    {
        if (FSM.GetCrtID == FSMStateID.None || FSM.GetCrtID == FSMStateID.WorldMap)
        {
            if (!isGuide)
            {
                // Red point 0 is shown when an upgrade is finished or waiting to open and the
                // player is below the role cap.
                if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().UpgradeIsComplate() || Singleton<PlayerData>.Instance.selfData.GetRoleInfo().IsWaitOpen())
                {
                    if (Singleton<PlayerData>.Instance.selfData.GetLv() < (int)GameConfig.ROLE_MAX_LV)
                    {
                        RedPoints[0].SetActive(true);
                        if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().IsWaitOpen())
                        {
                            if (!HasShowNeedGuide() && !isGuide)
                            {
                                ShowPlayerTipPanel();
                            }
                        }
                    }
                    else
                        RedPoints[0].SetActive(false);
                }
                else
                    RedPoints[0].SetActive(false);
                SetOpenOrShow();
                // Invoke and CancelInvoke look up methods by string, so renaming RepostionBtn or
                // ShowNeedGuide stops them running without any compile error.
                Invoke("RepostionBtn", 1);
                if (NextPanel != Transition.ToOpenBox)
                {
                    TipTools.ShowMaskLoading();
                    // Cancelling first means that two calls close together, such as AddLvBack
                    // followed by Refresh, schedule only one guide check.
                    CancelInvoke("ShowNeedGuide");
                    Invoke("ShowNeedGuide", 2);
                }
            }
        }
    }
    /// <summary>
    /// Target of the delayed Invoke from CheckRoleLvUp; it repeats the grid layout one second
    /// later.
    /// </summary>
    void RepostionBtn()
    {
        ButtonsGrid2.Reposition();
        TopRightGrid.Reposition();
        ButtonsGrid.Reposition();
    }
    /// <summary>
    /// Recomputes every red point whose source is on the player data; points 14 and 18 are handled
    /// in FixedUpdate.
    /// </summary>
    void CheckRedPoint()
    {
        CheckNewEquip();
        CheckFight();
        CheckExer();
        CheckInForce();
        CheckAchier();
        CheckTask();
        CheckMercanery();
        CheckEmail();
        CheckSign();
        CheckLuckDraw();
        CheckTeamMode();
        RedPoints[13].SetActive(Singleton<PlayerData>.Instance.GetMerShop().needShowRed);
        RedPoints[3].SetActive(Singleton<PlayerData>.Instance.CheckSkillRed());
        RedPoints[20].SetActive(Singleton<PlayerData>.Instance.GetOpenServiceRed());
    }

    /// <summary>
    /// While the raids guide is pending the point is left as it was. Otherwise any team battle
    /// count above zero shows it.
    /// </summary>
    void CheckTeamMode()
    {
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Raids)) return;
        bool show = false;
        for (int i = 0; i < Singleton<PlayerData>.Instance.GetTeamBatCount().Length; i++)
        {
            if (Singleton<PlayerData>.Instance.GetTeamBatCount()[i] > 0) show = true;
        }
        RedPoints[19].SetActive(show);
    }

    void CheckLuckDraw()
    {
        // The point is left unchanged while the luck-draw guide is pending.
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.LuckDraw)) return;
        if (Singleton<PlayerData>.Instance.GetLuckDraw().CheckAllowShowRed())
            RedPoints[15].SetActive(true);
        else
            RedPoints[15].SetActive(false);
    }
    void CheckSign()
    {
        if (Singleton<PlayerData>.Instance.GetSignInfo().AllowGetSignReward())
        {
            RedPoints[11].SetActive(true);
        }
        else RedPoints[11].SetActive(false);
    }
    void CheckEmail()
    {
        if (Singleton<PlayerData>.Instance.HasNewEmail())
        {
            RedPoints[12].SetActive(true);
        }
        else RedPoints[12].SetActive(false);
    }
    /// <summary>
    /// Two levels of notice share one point: the RedPoint sprite for an upgradeable rare item,
    /// otherwise GreenPoint when an item can be strengthened.
    /// </summary>
    void CheckNewEquip()
    {
        bool needshowRed = Singleton<PlayerData>.Instance.HasUpgradeRareEquip();
        if (needshowRed)
        {
            RedPoints[1].SetActive(true);
            RedPoints[1].GetComponent<UISprite>().spriteName = "RedPoint";
        }
        else
        {
            if (Singleton<PlayerData>.Instance.HasStrengthEquip())
            {
                RedPoints[1].SetActive(true);
                RedPoints[1].GetComponent<UISprite>().spriteName = "GreenPoint";
            }
            else
                RedPoints[1].SetActive(false);
        }
    }
    /// <summary>
    /// Same two-level notice, using the noImage sprite for the lower level. The state badge is
    /// shown only when no exercise is upgrading.
    /// </summary>
    void CheckExer()
    {
        bool needshowRed = Singleton<PlayerData>.Instance.HasAdvExecise();
        if (needshowRed)
        {
            RedPoints[2].SetActive(true);
            RedPoints[2].GetComponent<UISprite>().spriteName = "RedPoint";
        }
        else
        {
            if (Singleton<PlayerData>.Instance.HasUpgradeExecise())
            {
                RedPoints[2].SetActive(true);
                RedPoints[2].GetComponent<UISprite>().spriteName = "noImage";
            }
            else
                RedPoints[2].SetActive(false);
        }
        ExerciseInfo upgrading = Singleton<PlayerData>.Instance.GetUpgradeExciseInfo();
        if (upgrading == null)
        {
            ExercisesState.SetActive(true);
            ExercisesStateLabel.SetText("可修炼");
        }
        else
        {
            ExercisesState.SetActive(false);
            ExercisesStateLabel.SetText("正在修炼");
        }
    }
    /// <summary>
    /// Two-level notice for mercenaries, using the RedPoint and GreenPoint sprites.
    /// </summary>
    void CheckMercanery()
    {
        bool needshowRed = Singleton<PlayerData>.Instance.HasAdvMercenary();
        if (needshowRed)
        {
            RedPoints[6].SetActive(true);
            RedPoints[6].GetComponent<UISprite>().spriteName = "RedPoint";
        }
        else
        {
            if (Singleton<PlayerData>.Instance.HasUpgradeMercenary())
            {
                RedPoints[6].SetActive(true);
                RedPoints[6].GetComponent<UISprite>().spriteName = "GreenPoint";
            }
            else
                RedPoints[6].SetActive(false);
        }
    }
    /// <summary>
    /// Shown while any fight points remain.
    /// </summary>
    void CheckFight()
    {
        bool needshowRed = Singleton<PlayerData>.Instance.selfData.GetFight().GetRemaingPoint() > 0 ? true : false;
        if (needshowRed)
        {
            RedPoints[4].SetActive(true);
        }
        else
        {
            RedPoints[4].SetActive(false);
        }
    }
    /// <summary>
    /// Shown while the force level-up count is below the maximum.
    /// </summary>
    void CheckInForce()
    {
        bool needshowRed = Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetLevupCount() < Singleton<PlayerData>.Instance.GetMaxInforceCount();
        if (needshowRed)
        {
            RedPoints[5].SetActive(true);
        }
        else
        {
            RedPoints[5].SetActive(false);
        }
    }
    void CheckTask()
    {
        RedPoints[7].SetActive(Singleton<PlayerData>.Instance.CheckTask());
    }
    /// <summary>
    /// Each achievement in the CANGET state shows a tip with a rising count argument and is moved
    /// on with SetAllowget. Because count starts at 1, a value above 1 means at least one changed
    /// and triggers a save. For example, two such achievements give tips 1 and 2 and end with count
    /// 3.
    /// </summary>
    void CheckAchier()
    {
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.AchievementBtn)) return;
        bool showRed = false;
        int count = 1;
        for (int i = 0; i < Singleton<PlayerData>.Instance.GetAllAchieve().Count; i++)
        {
            if (Singleton<PlayerData>.Instance.GetAllAchieve()[i].GetState() == (int)State.CANGET)
            {
                TipTools.ShowTip(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("恭喜您，完成 {0} 成就！"), Singleton<PlayerData>.Instance.GetAllAchieve()[i].GetDescribe()), count);
                Singleton<PlayerData>.Instance.GetAllAchieve()[i].SetAllowget();
                count++;
            }
            // The state is read again after SetAllowget, so an achievement changed in the same
            // pass can already set the red point.
            if (Singleton<PlayerData>.Instance.GetAllAchieve()[i].GetState() == (int)State.CANBUY)
            {
                showRed = true;
            }
        }
        if (count > 1)
        {
            Singleton<BatNet>.Instance.SaveAchievements();
        }
        if (showRed)
            RedPoints[9].SetActive(true);
        else
            RedPoints[9].SetActive(false);
    }
    /// <summary>
    /// Stores the transition callback used by Start and procTouchUp.
    /// </summary>
    public void Show(System.Action<Transition> action)
    {
        this.toTrans = action;
    }

    /// <summary>
    /// Any pending guide highlight and spine button are reset first. Taps are then ignored while
    /// HasShowNeedGuide reports a guide with priority, so the guide scheduled by CheckRoleLvUp can
    /// run.
    /// </summary>
    public override void procTouchUp(GameObject n)
    {
        if (spineBtn != null)
        {
            spineBtn.Reset();
            spineBtn = null;
        }
        NoviceGuide.ClearHightLight();
        if (HasShowNeedGuide())
        {
            return;
        }
        // Cases match scene GameObject names, so renaming an object in the scene silently disables
        // its case.
        switch (n.name)
        {
            case "ActivityBtn":
                toTrans(Transition.ToOpenServiceAward);
                break;
            case "LevelBG":
                PlayerLevelPanel.SetActive(true);
                PlayerLevelPanel.GetComponentInChildren<TweenScale>().ResetToBeginning();
                PlayerLevelPanel.GetComponentInChildren<TweenScale>().PlayForward();
                ManLabel.SetActive(Singleton<PlayerData>.Instance.selfData.IsMan());
                WomanLabel.SetActive(!Singleton<PlayerData>.Instance.selfData.IsMan());
                break;
            case "PlayerLevelPanel":
                PlayerLevelPanel.SetActive(false);
                break;
            case "LevelBtn":
                if (Singleton<PlayerData>.Instance.selfData.GetLv() < (int)GameConfig.ROLE_MAX_LV)
                {
                    ShowPlayerTipPanel();
                }
                break;
            case "DiamondAddBtn":
                toTrans(Transition.ToPechargeStorePanel);
                break;
            case "GoldAddBtn":
                PrefabManager.instance.CreateObject("DiamondToGold", UIRoot).GetComponent<UIDiamondToGold>().Init(Refresh);
                UnityEngine.Debug.Log("购买金币");
                break;
            case "RankBtn":
                toTrans(Transition.ToRankPanel);
                break;
            case "FruitBtn":
                toTrans(Transition.ToFruitLuckDraw);
                break;
            case "ExercisesBtn":
                toTrans(Transition.ToExercises);
                break;
            case "PlayerTipClose":
                PlayerTipPanel.SetActive(false);
                break;
            case "TipSureBtn":
                toTrans(Transition.ToPlayerPanel);
                PlayerTipPanel.SetActive(false);
                break;
            case "PlayerIcon":
            case "FigureBtn":
                toTrans(Transition.ToPlayerPanel);
                break;
            case "PlayerUpBtn":
                Updrade();
                break;
            case "SkillBtn":
                toTrans(Transition.ToSkillsPanel);
                break;
            case "ExquipmentBtn":
                toTrans(Transition.ToEquipPanel);
                break;
            case "MercenaryBtn":
                toTrans(Transition.ToMercenaryPanel);
                break;
            case "FightingSpiritBtn":
                toTrans(Transition.ToFightingSpirit);
                break;
            case "InternalForceBtn":
                toTrans(Transition.ToInternalForce);
                break;
            case "ForgeBtn":
                toTrans(Transition.ToForgePanel);
                break;
            case "VIPBtn":
                toTrans(Transition.ToVIPPanel);
                break;
            case "AchievementBtn":
                toTrans(Transition.ToGameAchievement);
                break;
            case "TaskBtn":
                toTrans(Transition.ToTaskPanel);
                break;
            case "MercenaryShopBtn":
                toTrans(Transition.ToMercenaryShop);
                break;
            case "EnergyAddBtn":
                toTrans(Transition.ToEnergyPanel);
                break;
            case "Shop":
                // A null label means SetOpenOrShow hid it when the level was reached. A visible
                // label means locked, and its lock text is shown instead.
                if (n.GetComponentInChildren<WorldMapIconTipLabel>() == null)
                {
                    toTrans(Transition.ToShopPanel);
                }
                else
                {
                    TipTools.ShowTip(n.GetComponentInChildren<WorldMapIconTipLabel>().TipLabel.text, 2);
                }
                break;
            case "SettingBtn":
                toTrans(Transition.ToSettingPanel);
                break;
            case "EmailBtn":
                toTrans(Transition.ToEmailPanel);
                break;
            case "PechargeStoreBtn":
                toTrans(Transition.ToPechargeStorePanel);
                break;
            case "raids":
                if (n.GetComponentInChildren<WorldMapIconTipLabel>() == null)
                {
                    toTrans(Transition.ToInstanceZones);
                }
                else
                {
                    TipTools.ShowTip(n.GetComponentInChildren<WorldMapIconTipLabel>().TipLabel.text, 2);
                }
                break;
            case "Battle":
                toTrans(Transition.ToBattlePanel);
                break;
            case "Forging house":
                if (n.GetComponentInChildren<WorldMapIconTipLabel>() == null)
                {
                    toTrans(Transition.ToLuckDraw);
                }
                else
                {
                    TipTools.ShowTip(n.GetComponentInChildren<WorldMapIconTipLabel>().TipLabel.text, 2);
                }
                break;
            case "arena":
                if (n.GetComponentInChildren<WorldMapIconTipLabel>() == null)
                {
                    toTrans(Transition.ToArenaPanel);
                }
                else
                {
                    TipTools.ShowTip(n.GetComponentInChildren<WorldMapIconTipLabel>().TipLabel.text, 2);
                }
                break;
            case "SignRewardBtn":
                toTrans(Transition.ToSignRewardPanel);
                break;
            case "Energy":
                // When power is not full, the tip shows the time until the next point comes back.
                if (Singleton<PlayerData>.Instance.GetPowerInfo().IsMaxPower())
                {
                    TipTools.ShowTip("体力已满", 2);
                }
                else
                {
                    TipTools.ShowTip(GameTimer.GetTimeToString(Singleton<PlayerData>.Instance.GetPowerInfo().GetRemainigTimes()) + "后恢复1点体力", 2);
                }
                break;
            case "world":
                // Compares the level with the OpenLv stored by SetOpenOrShow. WorldBossInfo
                // reports back through ToBoss.
                if (Singleton<PlayerData>.Instance.selfData.GetLv() >= n.GetComponentInChildren<WorldMapIconTipLabel>().OpenLv)
                {
                    Singleton<PlayerData>.Instance.boss = new WorldBossInfo(ToBoss);
                }
                else
                {
                    TipTools.ShowTip(n.GetComponentInChildren<WorldMapIconTipLabel>().TipLabel.text, 2);
                }
                break;
        }
    }
    /// <summary>
    /// On success, loads the boss scene. On failure, the reason selects a tip. The first failure
    /// while the world-boss guide is pending shows a longer schedule tip and closes that guide.
    /// </summary>
    void ToBoss(bool b, string s)
    {
        if (b == true)
        {
            UILoading.LoadingTo("GameSceneBoss");
        }
        else
        {
            switch (s)
            {
                case "TIME":
                    if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.WorldBOSS))
                    {
                        TipTools.ShowTip("每周四，周日，中午12：00神兽准时刷新，可提前五分钟进入，轮大BOSS要趁早哦！", 3);
                        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.WorldBOSS);
                    }
                    else
                    {
                        TipTools.ShowTip("神兽出现前5分钟才可进入", 2);
                    }
                    break;
                case "DEAD":
                    if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.WorldBOSS))
                    {
                        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.WorldBOSS);
                        TipTools.ShowTip("每周四，周日，中午12：00神兽准时刷新，可提前五分钟进入，轮大BOSS要趁早哦！", 3);
                    }
                    else
                    {
                        TipTools.ShowTip("神兽已被击杀", 2);
                    }
                    // Also sets the boss tip label for the DEAD reason.
                    Buttons[13].transform.Find("Tip").GetComponent<WorldMapIconTipLabel>().SetTipLabel("神兽已被击杀");
                    break;
            }
            // Every failure, including an unknown reason, asks for the boss time again so the
            // countdown matches the server.
            Singleton<BatNet>.Instance.GetWorldBossTime(SetBossTime);
        }
    }
}
