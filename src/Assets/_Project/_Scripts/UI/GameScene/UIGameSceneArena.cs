/*
 * Drives the arena battle HUD. A start animation plays first, and its end callback shows the panel
 * and starts RunTimer, which ticks every 0.1 seconds. Each tick counts down the boss-skill
 * cooldown, the enemy's fighting and boss timers (each enemy action fires once) and the match
 * clock; when the clock runs out, the side with the larger HP bar fill wins. GameOver and GameWin
 * share isPause, so only the first result is sent to the server, and WinerBack builds the result
 * panel from the reply. HP, MP, skill and mercenary updates go to the left head icon for the Self
 * group and to the right one otherwise.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class UIGameSceneArena : UIGameScenePanel
{
    public SkeletonAnimation StartAnim;
    public TweenAlpha AllUIPanelTA;
    public UIArenaHeadIcon HeadIconLeft;
    public UIArenaHeadIcon HeadIconRight;
    public UISprite FightingSprite;
    public UILabel TimerLabel;

    /// <summary>
    /// Set through SetMaxHurt and passed to the result panel in WinerBack.
    /// </summary>
    private int MaxHurt = 0;

    /// <summary>
    /// Seconds for both the player's boss-skill cooldown and the enemy's boss summon delay; at 0.1
    /// per tick, 12 takes about 120 ticks.
    /// </summary>
    private int bossCD = 12;
    private int fightingCD = 8; //战意技cd
    private float fightingTime = 0;
    /// <summary>
    /// Stays true until the boss cooldown first reaches zero; after that, ticks stop lowering
    /// bossSkillTime and fightingTime.
    /// </summary>
    private bool isStart = true;

    private float time = 0; // 时间限制
    /// <summary>
    /// Cleared after ReleaseFightEnemy so that the call happens only once.
    /// </summary>
    private bool isEnemyFighting = true;

    private float enemyBossTime = 0;
    private bool isEnemyBoss = true;

    /// <summary>
    /// Set once a result is reported; it stops RunTimer and makes later GameOver/GameWin calls do
    /// nothing.
    /// </summary>
    private bool isPause = false;

    private void Awake()
    {
        // Rebuilds ComboAnim when it has no state, then queues "lianji" on track 0 without
        // looping.
        if (ComboAnim.state == null)
        {
            ComboAnim.Reset();
            ComboAnim.state.AddAnimation(0, "lianji", false, 0);
        }
    }

    protected override void Start()
    {
        isPause = false;
        time = GameConfig.ARENA_TIME;
        bossSkillTime = bossCD;
        enemyBossTime = bossCD;
        fightingTime = fightingCD;

        AllUIPanelTA.gameObject.SetActive(false);
        // The fighting spirit button appears only if the role level is at least the level in open
        // config 8.
        FightingSpiritBtn.SetActive(Singleton<GameManager>.Instance.GetRoleData().GetLv() >= GameDB.GetOpenConfig(8).Lv);
        FightingSpriteAnim.SetActive(false);
        // Until StartAnim finishes and StartEnd runs, the panel stays hidden and no timer runs.
        SkeletonAnimationController.SetEnd(StartAnim, StartEnd);
        AudioTools.instance.GetAudioManager().PlaySE("ArenaStart");

        // Slot 2 of the arena mercenary list decides the boss button: when it is empty, the button
        // is grey and its animation is hidden.
        GreyUIController.GetInstance().ChangeObjectsToGray(BossBtn, Singleton<PlayerData>.Instance.selfData.GetArenaCurrentMercenar()[2] == null,
            GreyUIController.AtlasName.GameScene);

        BossBtnAnim.SetActive(!(Singleton<PlayerData>.Instance.selfData.GetArenaCurrentMercenar()[2] == null));
        // Starts at 1, because bossSkillTime was just set equal to bossCD.
        BossBtnCDImage.fillAmount = bossSkillTime / bossCD;
        FightingSprite.fillAmount = 1f;

        HeadIconLeft.Init(Singleton<PlayerData>.Instance.selfData);
        HeadIconRight.Init(Singleton<PlayerData>.Instance.otherData[0], true);


        FightingSpiritTimeLabel.text = "";
    }

    private void RunTimer()
    {
        if (isPause)
        {
            return;
        }
        // The fighting countdown lives inside this branch, so it only moves while bossSkillTime is
        // positive; with 12 and 8, fightingTime reaches zero around tick 80, before the boss
        // cooldown ends around tick 120.
        if (bossSkillTime > 0)
        {
            if (isStart)
            {
                BossBtnAnim.SetActive(false);

                bossSkillTime -= 0.1f;
                fightingTime -= 0.1f;
                BossBtnCDImage.fillAmount = bossSkillTime / bossCD;
                FightingSprite.fillAmount = fightingTime / fightingCD;
                if (fightingTime <= 0 && isEnemyFighting)
                {
                    isEnemyFighting = false;
                    Singleton<GameManager>.Instance.ReleaseFightEnemy();
                    FightingSprite.gameObject.SetActive(false);
                }
            }


            // CeilToInt gives 0 only for values in (-1, 0]. A float remainder such as 0.0000001
            // gives 1 and waits one more tick.
            if (Mathf.CeilToInt(bossSkillTime) == 0)
            {
                isStart = false;

                GreyUIController.GetInstance().ChangeObjectsToGray(BossBtn, true,
                    GreyUIController.AtlasName.GameScene);

                BossBtnAnim.SetActive(!(Singleton<PlayerData>.Instance.selfData.GetArenaCurrentMercenar()[2] == null));
            }
        }
        if (enemyBossTime > 0)
        {
            enemyBossTime -= 0.1f;
            if (Mathf.CeilToInt(enemyBossTime) == 0)
            {
                // Parking the timer at -100 keeps the outer check false, so SummonBossEnemy is
                // called once.
                enemyBossTime = -100;
                Singleton<GameManager>.Instance.SummonBossEnemy();
            }
        }

        if (time > 0)
        {
            time -= 0.1f;
            // The label rounds up: 29.95 shows "30 S".
            TimerLabel.text = Mathf.CeilToInt(time) + " S";
        }
        else
        {

            TipTools.ShowTip("时间不足，挑战失败!",2);
            Singleton<GameManager>.Instance.StoryPause();
            // Equal HP fills fall through to GameOver.
            if (HeadIconLeft.HPSprite.fillAmount > HeadIconRight.HPSprite.fillAmount)
            {

                GameWin(0, 0);
            }
            else
            {
                GameOver(0, 0);
            }
            this.CancelInvoke("RunTimer");
        }
    }

    void Update()
    {
        if (isShowFSTime)
        {
            if (Singleton<PlayerData>.Instance.selfData.GetFight().GetKeepTime() > 0)
            {
                FightingSpiritTimeLabel.text = Singleton<PlayerData>.Instance.selfData.GetFight().GetKeepTime().ToString("f0");
            }
        }
    }

    void StartEnd(Spine.AnimationState aState, int trackIndex)
    {
        StartAnim.gameObject.SetActive(false);
        AllUIPanelTA.gameObject.SetActive(true);
        // The first tick fires at once, then every 0.1 seconds; each decrement of 0.1 above relies
        // on this step.
        InvokeRepeating("RunTimer", 0f, 0.1f);

    }

    /// <summary>
    /// Stops the timer and reports "lose" against the first opponent's pid, with WinerBack as the
    /// callback.
    /// </summary>
    public override void GameOver(int killCounts, int MaxHurt = 0)
    {
        if (isPause) { return; }
        isPause = true;
        CancelInvoke("RunTimer");
        AudioTools.instance.GetAudioManager().StopBGM();
        AudioTools.instance.GetAudioManager().PlaySE("Lose");
        Singleton<GameManager>.Instance.StoryPause();
        Singleton<BatNet>.Instance.ArenaWiner(this.WinerBack, Singleton<PlayerData>.Instance.otherData[0].pid, "lose");
    }

    /// <summary>
    /// Same flow as GameOver but reports "win"; neither argument is read.
    /// </summary>
    public override void GameWin(int maxHurt, int killCounts)
    {
        if (isPause) { return; }
        isPause = true;
        CancelInvoke("RunTimer");
        AudioTools.instance.GetAudioManager().StopBGM();
        AudioTools.instance.GetAudioManager().PlaySE("Victory");
        Singleton<GameManager>.Instance.StoryPause();

        Singleton<BatNet>.Instance.ArenaWiner(this.WinerBack, Singleton<PlayerData>.Instance.otherData[0].pid, "win");

    }

    public override void SetMaxHurt(int maxHurt)
    {
        this.MaxHurt = maxHurt;
    }


    private void WinerBack(ResponsePackage res)
    {
        // The win flag is whether the server named "attacker" as winner. The target rank comes
        // from the reply's attacker data, while the self rank comes from local player data.
        ArenaScoreBackData data = res.GetResData<ArenaScoreBackData>();
        GameObject go = ResourceLoader.CreateCommonObj("ArenaGameOverPanel", UIRoot);
        UIArenaGameOverPanel overPanel = go.GetComponent<UIArenaGameOverPanel>();

        int mTargetRank = data.attacker.svr_arenaRank;
        int mSelfRank = Singleton<PlayerData>.Instance.selfData.svr_arenaRank;

        overPanel.Init(data.winer == "attacker", mTargetRank,
            mSelfRank, MaxHurt, maxAtkCount, HeadIconLeft, HeadIconRight, data.defense.uid);
    }


    public override void UpdateRoleHP(int hp, int allHP, ControllerBase.EGroup group = ControllerBase.EGroup.Self)
    {
        if (group == ControllerBase.EGroup.Self)
        {
            HeadIconLeft.UpdateRoleHP(hp, allHP);

            // -1 means there is no earlier value, so the first update counts from full HP.
            if (oldHP == -1)
            {
                oldHP = allHP;
            }

            // Shows ShowHit once on entering the danger zone (150/1000 = 0.15 qualifies). Rising
            // above 20% or reaching 0 HP clears isDying.
            if (((float)hp / (float)allHP)<0.2f && hp>0)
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

            if (oldHP>hp && !isDying)
            {
                // With allHP 1000, a drop of 80 triggers ShowHit and a drop of 79 does not.
                if (oldHP - hp >= allHP * 0.08)
                {
                    ShowHit();
                }
            }

            oldHP = hp;

        }
        else
        {
            HeadIconRight.UpdateRoleHP(hp, allHP);
        }
    }

    public override void UpdateRoleMP(int mp, int allMP, ControllerBase.EGroup group = ControllerBase.EGroup.Self)
    {
        if (group == ControllerBase.EGroup.Self)
        {
            HeadIconLeft.UpdateRoleMP(mp, allMP);
        }
        else
        {
            HeadIconRight.UpdateRoleMP(mp, allMP);
        }
    }

    public void SetSkillCD(int index, ControllerBase.EGroup group = ControllerBase.EGroup.Self)
    {
        if (group == ControllerBase.EGroup.Self)
        {
            HeadIconLeft.SetSkillCD(index);
        }
        else
        {
            HeadIconRight.SetSkillCD(index);
        }
    }

    public bool GetSkillIsEnable(int index, ControllerBase.EGroup group = ControllerBase.EGroup.Self)
    {
        if (group == ControllerBase.EGroup.Self)
        {
            // Returns the head icon's GetIsCD result unchanged.
            return HeadIconLeft.GetIsCD(index);
        }
        else
        {
            return HeadIconRight.GetIsCD(index);
        }
    }


    public override void UpdateMer1HP(int hp, ControllerBase.EGroup group = ControllerBase.EGroup.Self)
    {
        if (group == ControllerBase.EGroup.Self)
        {
            HeadIconLeft.UpdateMer1HP(hp);
        }
        else
        {
            HeadIconRight.UpdateMer1HP(hp);
        }
    }
    public override void UpdateMer2HP(int hp, ControllerBase.EGroup group = ControllerBase.EGroup.Self)
    {
        if (group == ControllerBase.EGroup.Self)
        {
            HeadIconLeft.UpdateMer2HP(hp);
        }
        else
        {
            HeadIconRight.UpdateMer2HP(hp);
        }
    }

    public override void procTouchUp(GameObject n)
    {
        base.procTouchUp(n);

        if (n.name == "BossBtn")
        {
            // A negative value makes RunTimer skip the whole cooldown branch, which also stops the
            // fighting countdown.
            bossSkillTime = -10;
        }
    }
}
