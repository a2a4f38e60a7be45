/*
 * Runs the tutorial steps on top of the regular game scene panel. Start hides the fighting-spirit
 * button and its animation, and picks the player portrait sprite by selfData.IsMan(). Each Show
 * method highlights one Spine button through NoviceGuide, and the matching Hide method clears that
 * highlight. A touch goes to the base panel's handler first. The matching Hide call then runs, and
 * for every button except ForceBtn, Tutorial.ShowNextTutorialTips moves the lesson on. Two flags
 * stop the fighting-spirit and force-icon steps from advancing the tips more than once.
 */
using Spine;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIGameSceneTutorial : UIGameScenePanel
{

    public TutorialManager Tutorial;

    //tips
    public GameObject Tips;

    public UILabel TipsLabel;

    //聚光灯动画
    public WorldMapSpineBtn FightingSpiritSpine;
    public WorldMapSpineBtn ForceSpine;
    public WorldMapSpineBtn BossSpine;
    public WorldMapSpineBtn ForceQTE;

    /// <summary>
    /// One-shot guard: only the first FightingSpiritBtn touch hides its highlight and advances the
    /// tips.
    /// </summary>
    private bool fightOpen = false;

    /// <summary>
    /// Same one-shot guard for the ForceIcon step.
    /// </summary>
    private bool ForceHide = false;

    protected override void Start()
    {
        base.Start();

        FightingSpiritBtn.SetActive(false);
        FightingSpriteAnim.SetActive(false);
        SetForceBar(1, 1f, 0.5f);

        if (Singleton<PlayerData>.Instance.selfData.IsMan()) //	男玩家
        {
            PlayerIcon.spriteName = "PlayerIcon1061";
        }
        else //	女玩家
        {
            PlayerIcon.spriteName = "PlayerIcon1139";
        }
    }

    public override void procTouchUp(GameObject n)
    {
        // A ForceIcon touch counts only once the icon has reached the bar's midpoint. Earlier
        // touches are dropped before even the base handler sees them.
        if (n.name == "ForceIcon")
        {
            if (!isForceQTEAtCenter())
            {
                return;
            }
        }
        base.procTouchUp(n);
        switch (n.name)
        {
            case "FightingSpiritBtn":
                if (!fightOpen)
                {
                    HideFightTutorial();
                    Tutorial.ShowNextTutorialTips();
                    fightOpen = true;
                }
                break;

            case "ForceBtn":
                // ForceBtn only clears its highlight and does not call ShowNextTutorialTips.
                HideForceTutorial();
                break;

            case "BossBtn":
                HideBossTutorial();
                Tutorial.ShowNextTutorialTips();
                break;

            case "ForceIcon":
                if (!ForceHide)
                {
                    HideForceQTETutorial();
                    Tutorial.ShowNextTutorialTips();
                    ForceHide = true;
                }
                break;
        }
    }

    /// <summary>
    /// This both checks and acts: when it returns true it also sets forceBarSpeed to 0, which
    /// freezes the icon. Example: with forceIconMaxX 300, the icon counts as centered from x 150
    /// on.
    /// </summary>
    public bool isForceQTEAtCenter()
    {
        if (ForceIcon.localPosition.x >= forceIconMaxX/2)
        {
            forceBarSpeed = 0; return true;
        }
        return false;
    }

    public void ShowFightTutorial()
    {
        //spine
        FightingSpriteAnim.SetActive(true);
        NoviceGuide.SetHightLight(FightingSpiritSpine.transform);
        FightingSpiritSpine.Init(10000);
    }

    public void HideFightTutorial()
    {
        NoviceGuide.ClearHightLight();
        FightingSpiritSpine.Reset();
    }

    public void ShowForceTutorial()
    {
        NoviceGuide.SetHightLight(ForceSpine.transform);
        ForceSpine.Init(10000);
    }

    public void HideForceTutorial()
    {
        NoviceGuide.ClearHightLight();
        ForceSpine.Reset();
    }

    public void ShowForceQTETutorial()
    {
        NoviceGuide.SetHightLight(ForceQTE.transform);
        ForceQTE.Init(10000);
    }

    public void HideForceQTETutorial()
    {
        NoviceGuide.ClearHightLight();
        ForceQTE.Reset();
    }

    public void ShowBossTutorial()
    {
        // The boss button, its animation and the Spine object are switched on before the
        // highlight, which targets BossSpine's transform.
        BossBtn.SetActive(true);
        BossBtnAnim.SetActive(true);
        BossSpine.gameObject.SetActive(true);

        NoviceGuide.SetHightLight(BossSpine.transform);
        BossSpine.Init(10000);
    }

    public void HideBossTutorial()
    {
        NoviceGuide.ClearHightLight();
        BossSpine.Reset();
    }
}
