/*
 * Drives the in-battle HUD: health, mana and mercenary bars, the countdown clock, the combo
 * counter, boss warnings, the timing bar for the seal skill, the win and lose flow, and the button
 * handling routed through procTouchUp. Start resets the widgets and calls GameStart, which begins
 * a 0.1-second RunTimer loop, and then Init, which builds the mercenary portraits and may pause
 * for a first-play story. Per-frame Update moves the seal-skill marker and counts down its lock
 * timer. GameWin and GameOver stop the timer, and the flags isOver, isWin and isPause are shared
 * by every path. Revival calls GameStart again, which restarts the clock from zero.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIGameScenePanel : ButtonInterface
{
    public GameObject RedMask;
    public TweenAlpha RedMaskTA;
    public GameObject WarningLeft;
    public GameObject WarningRight;

    public GameObject Boss;
    public SkeletonAnimation BossAnim;
    public TweenAlpha BossTA;
    public GameObject Go;

    public UILabel HPLabel;
    public UISprite HPSprite;

    public UILabel MPLabel;
    public UISprite MPSprite;

    public UISprite PlayerIcon;

    public SkeletonAnimation ComboAnim;
    public GameObject Combo;
    public GameObject ComboNum;
    public TweenScale ComboTS;

    public Transform MercenaryIcons;
    public UIGrid MercenaryIconsGrid;

    public UILabel MapTimeLabel;

    public Transform MapBar;
    public UISprite MapProgress;

    public GameObject FightingSpiritBtn;
    public GameObject FightingSpriteAnim;//战魂按钮点击动画
    bool isFightingSpirit;//是否开启战魂
    protected bool isShowFSTime;//是否显示战魂计时器

    public GameObject ForceBtn;//内力按钮
    public GameObject ForceBtnAnim;//内力按钮流动动画
    bool isForce;

    public GameObject Force;//内力
    public UISprite ForceBG1;
    public UISprite ForceBG2;
    public Transform ForceIcon;
    public GameObject ForceIconObject;
    public SkeletonAnimation ForceAnim;
    public UISprite ForceResultSprite;
    public TweenScale ForceResultSpriteTS;

    public Transform UIRoot;

    public UISprite BossBtnCDImage;
    public GameObject BossBtn;//boss召唤按钮
    public GameObject BossBtnAnim;//boss按钮流动动画

    public GameObject PausePanel;

    public GameObject MPTip;
    public Transform MPTips;
    public GameObject BOSSHP;//世界boss血条
    public MonsterInfo BossInfo;
    public GameObject Map;
    public UISprite BossIcon;
    public UISprite BossHPSprite;
    public GameObject BossAnger;
    public SkeletonAnimation WinAnim;
    public GameObject AutoBtnSprite;
    public UILabel AutoLabel;

    public UILabel FightingSpiritTimeLabel;//战魂计时器
    public UILabel ForceTimeLabel;//封印技计时器
    /// <summary>
    /// Remaining seal-skill lock time in seconds; Update counts it down and parks it at -1 once it
    /// expires, so the label is cleared only once.
    /// </summary>
    float forceTime = 0;
    /// <summary>
    /// Pixel length of the map progress bar, so UpdateBattleBar(0.5f) puts the marker at 190.
    /// </summary>
    int mapProgressLength = 380;
    bool isForcePlay = false;
    /// <summary>
    /// Number of edge bounces the seal-skill marker has made. Odd values move it left and even
    /// values move it right.
    /// </summary>
    int forceCount = 0;
    protected float bossSkillTime;
    /// <summary>
    /// Right edge of the marker's travel. ForceResult uses it to turn pixel widths and positions
    /// into fractions of the track.
    /// </summary>
    protected float forceIconMaxX = 765;
    public bool IsWorldBoss = false;
    public bool IsTutorial = false;
    protected float forceBarSpeed = 1;//依据BOSS等级计算出动条速度
    float forceLength1 = 1;//内力条1的长度比例
    float forceLength2 = 1;//内力条2的长度比例
    DateTime startTime;
    /// <summary>
    /// Full pixel width that SetForceBar scales the two target zones from.
    /// </summary>
    int forceLength = 500;
    /// <summary>
    /// Elapsed battle seconds, advanced 0.1 per RunTimer tick rather than by real frame time.
    /// </summary>
    float time = 0;
    bool isPause = false;
    protected bool isDying = false;//是否正在濒死状态
    /// <summary>
    /// A value of -1 means no reading yet. UpdateRoleHP replaces it with the maximum HP on its
    /// first call.
    /// </summary>
    protected float oldHP = -1;//血量减少时会统一大范围闪红
    protected int maxAtkCount = 0;//最大连击
    protected UIGameMercenaryIcon[] GameMercenaryIcons;//雇佣小兵头像UI数组
    bool isBoss = false;//是否需要显示BOSS闪烁
    bool bossIsFound = false;//是否遇到了第一波怪物
    int diamond = 50;//钻石数量
    int reviveCount = 0;//复活次数
    GameObject gameLose;//游戏失败界面
    UIPlotPanel Plot;
    string levelName;//游戏时间界面上的关卡名称
    bool isWin = false;//是否已经赢得比赛
    bool isOver = false;//游戏是否已经结束，防止多次结束
    int oldLevelStars = 0;//该游戏以前记录的星级
    /// <summary>
    /// Current combo streak. It is reset to zero by CloseCombo two seconds after the last hit.
    /// </summary>
    protected int comboCount = 0;

    private int maxHurt;
    private int killCounts;
    private int star;
    private float hpPct;

    protected virtual void Start()
    {
        forceTime = 0;

        isWin = false;
        WinAnim.gameObject.SetActive(false);
        BOSSHP.SetActive(false);
        PausePanel.SetActive(false);
        // The fighting-spirit button appears only once the role level reaches the configured
        // unlock level.
        FightingSpiritBtn.SetActive(Singleton<GameManager>.Instance.GetRoleData().GetLv() >= GameDB.GetOpenConfig(TableBase.OpenFunction.FightingSpirit).Lv);
        FightingSpriteAnim.SetActive(false);
        ForceResultSprite.gameObject.SetActive(false);

        // Runs before the later SetActive calls, so the force button stays hidden here even when
        // GameStart would allow it.
        GameStart();

        ForceBtn.SetActive(false);
        Force.SetActive(false);
        UpdateBattleBar(0);
        UpdateRoleHP(Singleton<GameManager>.Instance.GetRoleData().GetRoleInfo().GetHPCurr(), Singleton<GameManager>.Instance.GetRoleData().GetRoleInfo().GetHPInit());

        // Slot 2 of the current mercenary list holds the summonable boss unit, so the summon
        // button shows only when that slot is filled.
        BossBtn.SetActive(!(Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar()[2] == null));
        BossBtnAnim.SetActive(!(Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar()[2] == null));


        bossSkillTime = 0;
        // bossSkillTime is 0 here, so the cooldown overlay starts empty.
        BossBtnCDImage.fillAmount = bossSkillTime / (int)GameConfig.BOSS_SKILL_CD;

        if (IsWorldBoss)
        {
            Map.SetActive(false);
            MapTimeLabel.gameObject.SetActive(false);
            //创建世界boss信息，更新血量
            if (!IsTutorial)
            {
                UpdateBossHP(Singleton<PlayerData>.Instance.boss.GetBossHp());
            }
        }

        if (AutoLabel != null)
        {
            AutoLabel.SetText("自动战斗");
        }

        Init();
    }

    /// <summary>
    /// Builds one portrait per non-boss mercenary, reads the level record, and builds the level
    /// title used by the timer label.
    /// </summary>
    public void Init()
    {
        MercenarInfo[] current = Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar();
        // The array is sized to the full slot list, but boss entries are skipped. Trailing entries
        // may therefore stay null, which is why the revive paths check for null.
        GameMercenaryIcons = new UIGameMercenaryIcon[current.Length];
        PlayerIcon.spriteName = "PlayerIcon" + Singleton<PlayerData>.Instance.GetPlayerIconID();
        int j = 0;
        for (int i = 0; i < current.Length; i++)
        {
            if (current[i] != null && current[i].GetMercanarType() != MercenarType.BOSS)
            {
                GameObject GameMercenaryIcon = ResourceLoader.CreateCommonObj("GameMercenaryIcon", MercenaryIcons);
                GameMercenaryIcon.GetComponent<UIGameMercenaryIcon>().Init(current[i], -1);

                //存储雇从头像的指针，用于后面的血量刷新，由于BOSS是第三个雇佣单位，因此这个数组可能只有两位
                GameMercenaryIcons[j] = GameMercenaryIcon.GetComponent<UIGameMercenaryIcon>();
                j++;
            }
        }
        MercenaryIconsGrid.Reposition();
        LevelInfo level = Singleton<PlayerData>.Instance.GetlevelById(Singleton<GameManager>.Instance.LvlID);
        oldLevelStars = level.GetStar();
        // On a level's first play with a story attached, the battle pauses and the plot panel
        // opens. StoryEnd resumes play and marks the level as seen.
        if (level.GetIsFrist() == 0)
        {
            int storyId = level.GetStoryId();
            if (storyId != 0)
            {
                isPause = true;
                Singleton<GameManager>.Instance.StoryPause();
                Plot = ResourceLoader.CreateCommonObj("PlotPanel",null).GetComponent<UIPlotPanel>();
                Plot.Init(storyId, StoryEnd, true);
            }
        }

        levelName = "";
        if (level.GetLevelType() == LevelType.NORMAL)
        {
            levelName = String.Format(Singleton<TextTool>.Instance.LanguageForNGUI("第{0}关  "), level.GetMapID() + "-" + level.GetLevelID());
        }
        else if (level.GetLevelType() == LevelType.HARD)
        {
            // Hard-mode map IDs are offset by 100, so map 103, level 5 is labelled "3-5".
            levelName = String.Format(Singleton<TextTool>.Instance.LanguageForNGUI("第{0}关  "), (level.GetMapID() - 100) + "-" + level.GetLevelID());
        }

        MapTimeLabel.width = 200;
    }

    /// <summary>
    /// Callback from the plot panel. It flags the level as already played so the story does not
    /// repeat, frees the panel, and resumes the game manager.
    /// </summary>
    void StoryEnd()
    {
        LevelInfo level = Singleton<PlayerData>.Instance.GetlevelById(Singleton<GameManager>.Instance.LvlID);
        level.SetFrist(1);
        isPause = false;
        Destroy(Plot.gameObject);
        Plot = null;
        Resources.UnloadUnusedAssets();
        Singleton<GameManager>.Instance.StoryContinue();
    }

    /// <summary>
    /// Called every 0.1 s through InvokeRepeating from GameStart, and does nothing while paused. It
    /// advances the clock, drains the boss-summon cooldown, refreshes the time label, and ends the
    /// battle on timeout.
    /// </summary>
    void RunTimer()
    {
        if (!isPause)
        {
            time += 0.1f;
            if (bossSkillTime > 0)
            {
                BossBtnAnim.SetActive(false);
                // The cooldown drops by 0.1 per tick, so a 10-second cooldown takes 100 ticks. The
                // summon button comes back once CeilToInt reaches 0, that is, once the value is at
                // or below zero.
                bossSkillTime -= 0.1f;
                BossBtnCDImage.fillAmount = bossSkillTime / (int)GameConfig.BOSS_SKILL_CD;
                if (Mathf.CeilToInt(bossSkillTime) == 0)
                {
                    bossSkillTime = 0;
                    BossBtn.SetActive(true);
                    BossBtnAnim.SetActive(true);
                }
            }

            // Shows the level time minus the elapsed time rounded up. With a 180-second limit and
            // time 12.3, it shows 167 seconds.
            MapTimeLabel.text = levelName + Utils.GetTimeString(GameDB.GetLevelConfig(Singleton<GameManager>.Instance.LvlID).Time - Mathf.CeilToInt(time));

            // World-boss fights have no time limit. Other levels fail through GameOver and stop
            // this loop.
            if (time >= GameDB.GetLevelConfig(Singleton<GameManager>.Instance.LvlID).Time && !IsWorldBoss)
            {
                TipTools.ShowTip("时间不足，挑战失败!", 2);
                Singleton<GameManager>.Instance.StoryPause();
                GameOver(0, 0);
                CancelInvoke("RunTimer");
            }
        }
    }

    void Update()
    {
        // The seal-skill marker moves forceBarSpeed units per frame and reverses at either end.
        // After the fourth bounce with no tap, ForceResult runs without a click, which produces a
        // Fail.
        if (isForcePlay)
        {
            ForceIcon.localPosition += new Vector3(forceCount % 2 != 0 ? -forceBarSpeed : forceBarSpeed, 0);
            if (ForceIcon.localPosition.x >= forceIconMaxX || ForceIcon.localPosition.x <= 0)
            {
                forceCount++;
            }

            if (forceCount > 3)
            {
                isForcePlay = false;
                ForceResult();
            }
        }

        //战魂计时器
        if (isShowFSTime && Singleton<PlayerData>.Instance.selfData.GetFight().GetKeepTime() > 0)
        {
            if (FightingSpiritTimeLabel != null)
            {
                FightingSpiritTimeLabel.text = Singleton<PlayerData>.Instance.selfData.GetFight().GetKeepTime().ToString("f0");
            }
        }

        //封印技计时器
        if (forceTime > 0)
        {
            forceTime -= Time.deltaTime;
            if (ForceTimeLabel != null)
                ForceTimeLabel.text = forceTime.ToString("f1");
        }
        else if (forceTime > -1)
        {
            forceTime = -1;
            if (ForceTimeLabel != null)
                ForceTimeLabel.text = "";
        }
    }

    /// <summary>
    /// Resets the per-attempt state and is used both at scene start and after a revive. The clock
    /// returns to zero, the fighting-spirit and force buttons become available and un-greyed again,
    /// and the force button shows only once a boss has been met.
    /// </summary>
    public void GameStart()
    {
        if (FightingSpiritTimeLabel != null)
        {
            FightingSpiritTimeLabel.text = "";
        }
        isOver = false;
        time = 0;
        // GameOver and GameWin cancel this loop before any revive calls GameStart again.
        InvokeRepeating("RunTimer", 0f, 0.1f);
        isPause = false;
        isFightingSpirit = false;
        isShowFSTime = false;
        isForce = false;

        MapTimeLabel.text = Utils.GetTimeString(GameDB.GetLevelConfig(Singleton<GameManager>.Instance.LvlID).Time - (int)time);
        FightingSpiritBtn.SetActive(Singleton<GameManager>.Instance.GetRoleData().GetLv() >= GameDB.GetOpenConfig(TableBase.OpenFunction.FightingSpirit).Lv);
        GreyUIController.GetInstance().ChangeObjectsToGray(FightingSpiritBtn, false, GreyUIController.AtlasName.GameScene);
        ForceBtn.SetActive(Singleton<GameManager>.Instance.GetRoleData().GetLv() >= GameDB.GetOpenConfig(TableBase.OpenFunction.Force).Lv && bossIsFound);
        ForceBtnAnim.SetActive(true);
        GreyUIController.GetInstance().ChangeObjectsToGray(ForceBtn, false, GreyUIController.AtlasName.GameScene);
    }

    public void EndFightingSpirit()
    {
        if (FightingSpriteAnim != null)
        {
            FightingSpriteAnim.SetActive(false);
        }
    }

    public void GamePause()
    {
        isPause = !isPause;
    }

    public void ShowHit()
    {
        RedMask.SetActive(true);
        RedMaskTA.ResetToBeginning();
        RedMaskTA.PlayForward();
    }

    public void WorldBossEndHit()
    {
        isDying = false;
    }

    /// <summary>
    /// End handler for the red-mask fade. While the hero is near death, it restarts the flash so
    /// the flash keeps looping.
    /// </summary>
    public void TweenAlphaFinish()
    {
        RedMask.SetActive(false);
        if (isDying)
        {
            ShowHit();
        }

        // After a boss warning, isBoss adds exactly one extra flash.
        if (isBoss)
        {
            isBoss = false;
            ShowHit();
        }
    }

    /// <summary>
    /// Runs only while the boss banner is hidden, so a second boss does not replay it. It shows the
    /// boss HP bar, flashes red, plays the "boss1" animation (AnimationEnd hides the banner), and
    /// unlocks the force button if the level allows it.
    /// </summary>
    public void ShowBossWaring(BaseInfo info)
    {
        if (!Boss.activeSelf)
        {
            bossIsFound = true;//标记为BOSS，开启封印技按钮
            AudioTools.instance.GetAudioManager().PlaySE("BossWaring");
            ShowBossHP((MonsterInfo)info);
            RedMask.SetActive(false);
            ShowHit();
            Boss.SetActive(true);

            SkeletonAnimationController.SetEnd(BossAnim, new System.Action<Spine.AnimationState, int>(AnimationEnd), 0, "boss1", false);
            BossTA.ResetToBeginning();
            BossTA.PlayForward();

            if (Singleton<GameManager>.Instance.GetRoleData().GetLv() >= GameDB.GetOpenConfig(TableBase.OpenFunction.Force).Lv)
            {
                ForceBtn.SetActive(true);
                ForceBtnAnim.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Stores the boss info that UpdateBossHP divides by, and swaps the map bar for the boss bar.
    /// For regular bosses it must run before UpdateBossHP.
    /// </summary>
    public void ShowBossHP(MonsterInfo info)
    {
        isBoss = true;
        BOSSHP.SetActive(true);
        BossInfo = info;
        BossIcon.spriteName = BossInfo.GetPortrait();
        Map.SetActive(false);
    }

    private void AnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        Boss.SetActive(false);
    }

    /// <summary>
    /// Each call restarts the 2-second timer that hides both side warnings.
    /// </summary>
    public void ShowEnemyWaring(bool isLeft = false, bool isRight = false)
    {
        WarningLeft.SetActive(isLeft);
        WarningRight.SetActive(isRight);
        CancelInvoke("HideEnemyWaring");
        Invoke("HideEnemyWaring", 2);
    }

    void HideEnemyWaring()
    {
        CancelInvoke("HideEnemyWaring");
        WarningLeft.SetActive(false);
        WarningRight.SetActive(false);
    }

    public void ShowGoGoGO(bool isShow)
    {
        Go.SetActive(isShow);
    }

    /// <summary>
    /// Updates the HP label and bar, shown as coloured current HP over maximum HP. Below 20% HP
    /// while still alive, it enters the dying state, which starts the looping red flash through
    /// TweenAlphaFinish.
    /// </summary>
    public virtual void UpdateRoleHP(int hp, int allHP, ControllerBase.EGroup group = ControllerBase.EGroup.Self)
    {
        HPLabel.SetText("[FF7900]{0}[-]/{1}", hp, allHP);
        HPSprite.fillAmount = (float)hp / allHP;
        if (oldHP == -1)
        {
            oldHP = allHP;
        }
        if (((float)hp / allHP) < 0.2f && hp > 0)
        {
            if (!isDying)
            {
                ShowHit();
                isDying = true;
            }
        }
        else
        {
            isDying = false;
        }
        // Outside the dying state, a single drop of at least 8% of maximum HP flashes red. With a
        // maximum of 1000, dropping from 900 to 820 loses 80 HP and triggers the flash.
        if (oldHP > hp && !isDying && oldHP - hp >= (allHP * 0.08))
        {
            ShowHit();
        }
        oldHP = hp;
    }

    public virtual void UpdateRoleMP(int mp, int allMP, ControllerBase.EGroup group = ControllerBase.EGroup.Self)
    {
        MPLabel.SetText("[FF7900]{0}[-]/{1}", mp, allMP);
        MPSprite.fillAmount = (float)mp / allMP;
    }

    public void ShowMPTip()
    {
        GameObject mpTip = Instantiate(MPTip);
        mpTip.transform.SetParent(MPTips, false);
        mpTip.SetActive(true);
    }

    public virtual void UpdateMer1HP(int hp, ControllerBase.EGroup group = ControllerBase.EGroup.Self)
    {
        // Indexes follow the order that Init filled the portraits in, skipping boss entries.
        GameMercenaryIcons[0].SetHp(hp);
    }

    public virtual void UpdateMer2HP(int hp, ControllerBase.EGroup group = ControllerBase.EGroup.Self)
    {
        GameMercenaryIcons[1].SetHp(hp);
    }

    /// <summary>
    /// A boss HP of zero or below pauses the clock. World-boss fights outside the tutorial scale
    /// against the shared world-boss total, and all other fights scale against BossInfo from
    /// ShowBossHP.
    /// </summary>
    public void UpdateBossHP(long hp)
    {
        if (hp <= 0)
        {
            isPause = true;
        }

        if (IsWorldBoss && !IsTutorial)//如果是世界Boss的血条
        {
            BossHPSprite.fillAmount = (float)hp / Singleton<PlayerData>.Instance.boss.GetBossAllHp();
        }
        else
        {
            BossHPSprite.fillAmount = (float)hp / BossInfo.GetHPInit();
        }
    }

    public void SetBossAnger(bool isShow)
    {
        BossAnger.SetActive(isShow);
    }

    /// <summary>
    /// Each hit raises the streak and records the best streak for the score screen. It also
    /// restarts a 2-second CloseCombo timer, so two seconds without a hit clear the counter.
    /// </summary>
    public void ShowCombo()
    {
        if (comboCount > 0)
        {
            CancelInvoke("CloseCombo");
        }

        Invoke("CloseCombo", 2);
        comboCount++;

        if (maxAtkCount < comboCount)
        {
            maxAtkCount = comboCount;
        }

        // The first hit of a streak plays the "lianji" intro, and ComboEnd then reveals the
        // number. Later hits only replay the scale tween.
        if (!Combo.activeSelf)
        {
            Combo.SetActive(true);
            SkeletonAnimationController.SetEnd(ComboAnim, new Action<Spine.AnimationState, int>(ComboEnd), 0, "lianji", false);
        }
        else
        {
            ComboTS.ResetToBeginning();
            ComboTS.PlayForward();
        }
        ComboNum.GetComponent<ComboNum>().SetNum(comboCount);
    }

    public void CloseCombo()
    {
        CancelInvoke("CloseCombo");
        comboCount = 0;
        Combo.SetActive(false);
        ComboNum.SetActive(false);
    }

    protected void ComboEnd(Spine.AnimationState state, int trackIndex)
    {
        ComboNum.SetActive(true);
    }

    /// <summary>
    /// Stops the clock and marks the win. This blocks GameOver and changes what UsePower charges.
    /// </summary>
    public void GameWin()
    {
        CancelInvoke("RunTimer");
        isPause = true;
        isWin = true;
    }

    /// <summary>
    /// Plays the victory effects and works out the stars. The score panel opens only after the
    /// "win1" animation ends, in WinAnimEnd.
    /// </summary>
    public virtual void GameWin(int maxHurt, int killCounts)
    {
        if (isOver) return;   //胜利时KillAllEnemy杀死的第二个Boss会再次触发胜利：只结束一次
        isOver = true;
        AudioTools.instance.GetAudioManager().StopBGM();
        AudioTools.instance.GetAudioManager().PlaySE("Victory");
        WinAnim.gameObject.SetActive(true);
        SkeletonAnimationController.SetEnd(WinAnim, new System.Action<Spine.AnimationState, int>(WinAnimEnd), 0, "win1", false);
        // Stars are 1 as a base, plus 1 if the hero was never revived, plus 1 if at least 60 s
        // were left. A 180-second level cleared at time 100 with no revive scores 3.
        int star = 1;
        if (reviveCount == 0)
        {
            star += 1;
        }
        if (GameDB.GetLevelConfig(Singleton<GameManager>.Instance.LvlID).Time - time >= 60)
        {
            star += 1;
        }

        this.maxHurt = maxHurt;
        this.killCounts = killCounts;
        this.star = star;
        // The HP percentage comes from the current fill of the health bar, so it is a value from 0
        // to 100.
        hpPct = HPSprite.fillAmount * 100;
    }

    public virtual void SetMaxHurt(int maxHurt)
    {
        this.maxHurt = maxHurt;

    }

    /// <summary>
    /// Opens the score panel with the values saved by GameWin. It also wires the panel's buttons
    /// back to this object, so SureBtn and AgainBtn arrive in procTouchUp.
    /// </summary>
    protected void WinAnimEnd(Spine.AnimationState state, int trackIndex)
    {
        WinAnim.gameObject.SetActive(false);
        GameObject score = ResourceLoader.CreateCommonObj("GameOverScore", UIRoot);

        score.GetComponent<UIGameOverScore>().Init(star, maxHurt, maxAtkCount, killCounts, hpPct, (int)time);
        score.GetComponent<UIGameOverScore>().SetBtnBin(this.gameObject);
        score.GetComponent<UIGameOverScore>().SetThreeStar(true, (GameDB.GetLevelConfig(Singleton<GameManager>.Instance.LvlID).Time - time > 60), reviveCount == 0);
    }

    public void WorldBossGameWin(long allAtk, long maxAtk)
    {
        GameObject score = ResourceLoader.CreateCommonObj("BossGameOverScore", UIRoot);
        score.GetComponent<BossGameOverScore>().Init(allAtk, maxAtkCount, maxAtk);
    }

    /// <summary>
    /// Does nothing once the battle is over or won. Otherwise it stops the clock and sound, resets
    /// the flash and combo state, and opens the lose panel with a revive price.
    /// </summary>
    public virtual void GameOver(int killCounts, int MaxHurt = 0)
    {
        if (isOver)
        {
            return;
        }
        if (!isWin)
        {
            CancelInvoke("RunTimer");
            AudioTools.instance.GetAudioManager().StopBGM();
            AudioTools.instance.GetAudioManager().PlaySE("Lose");
            isPause = true;
            isOver = true;
            isWin = false;
            isDying = false;
            oldHP = -1;
            maxAtkCount = 0;
            isBoss = false;

            // The price grows with the square of prior revives and is capped at 200: 50 with no
            // revives, 100 after one, and 250 after two, which is capped to 200.
            // GameConfig.GetDaimond then adjusts the result.
            diamond = 50 + reviveCount * reviveCount * 50;
            if (diamond > 200)
            {
                diamond = 200;
            }
            diamond = (int)GameConfig.GetDaimond(diamond);

            gameLose = ResourceLoader.CreateCommonObj("GameLose", UIRoot);
            gameLose.GetComponent<UIGameLose>().Init(diamond, killCounts);
            gameLose.GetComponent<UIGameLose>().SetBtnBin(this.gameObject);
            // Counted after the lose panel is built, so the panel's price uses the count of
            // earlier revives.
            reviveCount++;
        }
    }

    public void UpdateBattleBar(float percent)
    {
        MapBar.localPosition = new Vector3(percent * mapProgressLength, 0);
        MapProgress.width = (int)(percent * mapProgressLength);
    }

    /// <summary>
    /// Sets how fast the seal-skill marker moves and how wide its two target zones are.
    /// </summary>
    public void SetForceBar(int BossLv, float length1 = 1, float length2 = 1)//进度条速度，按钮1的长度，按钮2的长度，比例
    {
        float basicForceBarSpeed = 10;//基础移动速度

        // Each boss level above the force skill's level adds 14% speed. A boss at level 12 against
        // a skill at level 10 gives 10 × 1.28 = 12.8 units per frame, and a lower-level boss slows
        // the marker.
        forceBarSpeed = basicForceBarSpeed * (1f + (BossLv - Singleton<GameManager>.Instance.GetRoleData().GetForceInfo().GetLv(false)) * 0.14f);//根据BOSS等级修改进度条速度 BasicForceBarSpeed * (1 + (当前BOSS等级 - 当前封印技计 算等级) * 0.14
        forceLength1 = length1;
        forceLength2 = length2;
        ForceBG1.width = (int)(forceLength1 * forceLength);
        ForceBG2.width = (int)(forceLength2 * forceLength);
    }

    /// <summary>
    /// Opens the seal-skill panel with its zones hidden until the "fengyinjiLine1" intro finishes
    /// and ForceAnimEnd starts the marker.
    /// </summary>
    void ShowForceBar()
    {
        Force.SetActive(true);
        ForceIconObject.SetActive(false);
        ForceBG1.gameObject.SetActive(false);
        ForceBG2.gameObject.SetActive(false);
        ForceResultSprite.gameObject.SetActive(false);
        SkeletonAnimationController.SetEnd(ForceAnim, new System.Action<Spine.AnimationState, int>(ForceAnimEnd), 0, "fengyinjiLine1", false);
    }

    //进度条准备完成，显示进度条
    void ForceAnimEnd(Spine.AnimationState state, int trackIndex)
    {
        // Queues the looping "fengyinjiLine2" on the next track, then resets the marker to the
        // left edge with no bounces.
        state.AddAnimation(trackIndex + 1, "fengyinjiLine2", true, 0);
        ForceBG1.gameObject.SetActive(true);
        ForceBG2.gameObject.SetActive(true);
        ForceIconObject.SetActive(true);
        ForceIcon.localPosition = Vector3.zero;
        isForcePlay = true;
        forceCount = 0;
    }

    /// <summary>
    /// Judges the marker by its distance from the track centre, measured as a fraction of
    /// forceIconMaxX. A distance within half the second zone's width is Perfect, within half the
    /// first zone's width is Success, and anything else is Fail.
    /// </summary>
    void ForceResult(bool isClick = false)
    {
        ForceResultType type = ForceResultType.Fail;
        if (isClick)//点击才判断结果
        {
            // With ForceBG2 100 wide, half its width is 100/765/2 ≈ 0.065. A marker at x = 400
            // sits at 0.523, which is 0.023 from centre, so the result is Perfect.
            float length1 = ForceBG1.width / forceIconMaxX / 2f;
            float length2 = ForceBG2.width / forceIconMaxX / 2f;
            float position = ForceIcon.localPosition.x / forceIconMaxX;
            position = Mathf.Abs(0.5f - position);
            if (position <= length2)
            {
                type = ForceResultType.Perfect;
            }
            else if (position <= length1)
            {
                type = ForceResultType.Success;
            }
        }

        // A Fail leaves the lock time at 0, so the next Update moves it to -1 and clears the
        // label.
        forceTime = 0;
        switch (type)
        {
            case ForceResultType.Perfect:
                forceTime = Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetLockTime();//获取锁定时间
                break;
            case ForceResultType.Success:
                forceTime = Singleton<PlayerData>.Instance.selfData.GetForceInfo().GetLockTime() * 0.7f;//获取锁定时间的百分之70
                break;
        }

        // The result sprite is chosen by the enum's integer value.
        ForceResultSprite.spriteName = "ForceResult" + (int)type;
        ForceResultSprite.MakePixelPerfect();
        ForceResultSprite.gameObject.SetActive(true);
        ForceResultSpriteTS.to = new Vector3(1.7f, 1.7f);
        ForceResultSpriteTS.ResetToBeginning();
        ForceResultSpriteTS.PlayForward();
        SkeletonAnimationController.SetEnd(ForceAnim, new System.Action<Spine.AnimationState, int>(ForceAnimEnd2), 0, "fengyinjiLine3", false);

        Singleton<GameManager>.Instance.ForceResult(type);
    }

    //收起进度条
    void ForceAnimEnd2(Spine.AnimationState state, int trackIndex)
    {
        Force.SetActive(false);
        ForceResultSprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// Dispatches every HUD and result-panel button by its GameObject name.
    /// </summary>
    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "FightingSpiritBtn":
                // Fighting spirit can be used once per GameStart. The button turns grey and
                // isFightingSpirit blocks repeats until a revive resets it.
                if (!isFightingSpirit)
                {
                    isShowFSTime = true;
                    AudioTools.instance.GetAudioManager().PlaySE("FightingSpiritBtn");
                    GreyUIController.GetInstance().ChangeObjectsToGray(FightingSpiritBtn, true, GreyUIController.AtlasName.GameScene);
                    FightingSpriteAnim.SetActive(true);
                    isFightingSpirit = true;
                    Singleton<GameManager>.Instance.StartFight();
                    Debug.Log("战魂");
                }
                break;
            case "ForceBtn":
                // The seal skill can also be used once per GameStart. It pauses the game manager
                // while the timing bar plays.
                if (!isForce)
                {//当前封印技计时结束，可以释放
                    GreyUIController.GetInstance().ChangeObjectsToGray(ForceBtn, true, GreyUIController.AtlasName.GameScene);
                    ForceBtn.SetActive(true);
                    ForceBtnAnim.SetActive(false);
                    isForce = true;
                    Singleton<GameManager>.Instance.Pause();
                    Debug.Log("内力");
                    ShowForceBar();
                }
                break;
            case "BossBtn":
                // Summoning works only once the cooldown has run out. It then restarts the
                // cooldown that RunTimer drains.
                if (Mathf.CeilToInt(bossSkillTime) == 0)
                {
                    AudioTools.instance.GetAudioManager().PlaySE("BossBtn");
                    Singleton<GameManager>.Instance.SummonBoss();
                    bossSkillTime = (int)GameConfig.BOSS_SKILL_CD;
                    BossBtn.SetActive(true);
                    BossBtnAnim.SetActive(false);
                }
                break;
            case "ForceIcon":
                // A tap on the marker is accepted only while it is moving. Clearing isForcePlay
                // first stops Update from also judging a Fail.
                if (isForcePlay)
                {
                    isForcePlay = false;
                    ForceResult(true);
                }
                break;
            case "SureBtn":
                Debug.Log("确定，返回界面");
                EndBat();
                break;
            // Retrying charges stamina through UsePower and then reloads the battle scene.
            case "AgainBtn":
                AudioTools.instance.GetAudioManager().StopSE();
                UsePower();
                UILoading.LoadingTo("GameScene2D", 0);
                Debug.Log("再来一局，重复游戏");
                break;
            case "ReviveBtn":
                gameLose.GetComponent<UIGameLose>().EndNoviceGuide();
                // reviveCount has already been raised by GameOver, so the fourth loss makes it 4
                // and revival is refused.
                if (reviveCount > 3)
                {
                    TipTools.ShowTip("当前复活次数用完，不可复活", 1);
                    break;
                }
                // A free revive is used before diamonds are spent. If both are unavailable, a
                // recharge dialog opens instead.
                if (Singleton<PlayerData>.Instance.GetFreeRelive() > 0)
                {
                    SetReLive();
                    Singleton<PlayerData>.Instance.DelFreeRelive();
                    Singleton<BatNet>.Instance.SavePlayerData();
                }
                else if (Singleton<PlayerData>.Instance.UseDaimond(diamond))
                {
                    SetReLive();
                }
                else
                {
                    //钻石不足，弹出充值窗口
                    TipTools.ShowDailog("钻石不足，无法复活，是否充值？", true, ToRechargeStorePanel, CancelReccharge, null, true);
                }
                break;
            case "PauseBtn":
                PausePanel.SetActive(true);
                isPause = true;
                Singleton<GameManager>.Instance.StoryPause();
                break;
            case "AutoBtn":
                // Auto-battle requires AutoFight() to return true and the player to have VIP or a
                // high enough level. Otherwise a tip names the rank needed.
                if (Singleton<PlayerData>.Instance.AutoFight() && 
                    (Singleton<PlayerData>.Instance.GetVip() > 0||Singleton<PlayerData>.Instance.selfData.GetLv() >= (int)GameConfig.OPEN_AUTO_LV))
                {
                    AutoBtnSprite.SetActive(!AutoBtnSprite.activeSelf);
                    Singleton<GameManager>.Instance.SwitchAutoGame();
                    Debug.Log("自动战斗");
                }
                else
                {
                    TipTools.ShowTip(String.Format(Singleton<TextTool>.Instance.LanguageForNGUI("VIP1或到达{0}开启自动战斗"), GameDB.GetRoleTitle((int)GameConfig.OPEN_AUTO_LV)), 1);
                }
                break;
            case "ContinueGameBtn":
                PausePanel.SetActive(false);
                isPause = false;
                Singleton<GameManager>.Instance.StoryContinue();
                break;
            case "ExitLevelBtn"://返回关卡界面
                EndBat();
                break;
            case "ReturnToMainMenuBtn":
                UILoading.LoadingTo("WorldMap", 0);
                break;
        }
    }
    /// <summary>
    /// The auto-battle highlight sprite shows when the button is not pressed.
    /// </summary>
    public void SetAutoBtn(bool isPress = false)
    {
        AutoBtnSprite.SetActive(!isPress);
    }
    void ToRechargeStorePanel()
    {
        GameObject RechargeStorePanel = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform);
        RechargeStorePanel.GetComponent<UIRechargeStorePanel>().Init(null, true);
    }

    void CancelReccharge()
    {

    }

    /// <summary>
    /// Leaves the battle for the world map after charging stamina. Team levels return to instance
    /// zones, and all other levels return to the battle panel.
    /// </summary>
    void EndBat()
    {
        AudioTools.instance.GetAudioManager().StopSE();
        UsePower();
        LevelInfo levelInfo = Singleton<PlayerData>.Instance.GetlevelById(Singleton<GameManager>.Instance.LvlID);
        if (levelInfo.GetLevelType() == LevelType.TEAM)
        {
            WorldMapView.SetNextPanel(Transition.ToInstanceZones);
        }
        else
        {
            // A first win on the last level of a map moves LvlID on by one, so the battle panel
            // opens on the next map.
            if (levelInfo.GetLevelID() == (int)GameConfig.MAP_LEVEL_COUNT && isWin && oldLevelStars == 0)
            {//如果是标准关卡的最后一个关卡，并且胜利，并且该关卡以前没有星级记录，前往下一个标准关卡
                Singleton<GameManager>.Instance.LvlID += 1;
            }
            WorldMapView.SetNextPanel(Transition.ToBattlePanel);
        }
        UILoading.LoadingTo("WorldMap", 0);
    }

    /// <summary>
    /// Clears the portraits and lose panel, restarts the clock and flags through GameStart, and has
    /// the game manager revive and continue. The tip shows MAX_RELIVE minus the revives already
    /// used.
    /// </summary>
    void SetReLive()
    {
        for (int i = 0; i < GameMercenaryIcons.Length; i++)
        {
            if (GameMercenaryIcons[i] != null)
            {
                GameMercenaryIcons[i].Reset();
            }
        }
        ForceResultSprite.gameObject.SetActive(false);
        Destroy(gameLose);
        GameStart();
        Singleton<GameManager>.Instance.Revive();
        Singleton<GameManager>.Instance.Continue();
        AudioTools.instance.GetAudioManager().StopSE();
        TipTools.ShowTip(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("英雄满血复活，当前还可以复活{0}次"), (int)GameConfig.MAX_RELIVE - reviveCount), 1);
        Debug.Log("复活成功,给英雄满血复活");
    }

    /// <summary>
    /// Resets the same UI as SetReLive but does not call the game manager's Revive or Continue.
    /// </summary>
    public void WorldBossSetReLive()
    {
        for (int i = 0; i < GameMercenaryIcons.Length; i++)
        {
            if (GameMercenaryIcons[i] != null)
            {
                GameMercenaryIcons[i].Reset();
            }
        }
        ForceResultSprite.gameObject.SetActive(false);
        Destroy(gameLose);
        GameStart();
    }

    /// <summary>
    /// Charges stamina only when the battle was not won: 2 for hard levels and 1 for others. The
    /// player data is saved in every case.
    /// </summary>
    void UsePower()
    {
        if (!isWin)
        {
            if (Singleton<PlayerData>.Instance.GetlevelById(Singleton<GameManager>.Instance.LvlID).GetLevelType() == LevelType.HARD)
            {
                Singleton<PlayerData>.Instance.GetPowerInfo().UsePower(2);
            }
            else
            {
                Singleton<PlayerData>.Instance.GetPowerInfo().UsePower(1);
            }
        }
        Singleton<BatNet>.Instance.SavePlayerData();
    }
}
