/*
 * Drives the character training screen. Init fills the labels, model, exercise item and power
 * tween from the player's data and the given RoleInfo. FixedUpdate then polls that RoleInfo on
 * every physics step to advance the countdown and progress bar, and restores the upgrade button
 * once training ends. Taps arrive through procTouchUp by GameObject name. The upgrade button opens
 * a UIRoleUpgrade dialog whose confirm calls Updrade, which starts the next level either at once
 * or after SetAddLv calls back. While the player guide is on, the highlight moves from the upgrade
 * button to the confirm button to the back button, and the back button ends the guide.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UIPlayerPanel : ButtonInterface
{
    public RolePropertyUI proUI;

    public UILabel NameLabel;

    public GameObject ManPlayer;
    public GameObject WomanPlayer;

    public UILabel LevelLabel;

    public UILabel times;

    public UISprite TimeFilledSprite;

    public GameObject Introduction;

    public GameObject Upgrade;

    public UISprite UpgradeBtnImage;

    public BoxCollider UpgradeBtnBoxCollider;

    public GameObject Element;

    public GameObject MaxState;

    public GameObject State;

    public UISprite OkBtn;

    public BoxCollider OkBtnBoxCollider;

    public ExercisesItem ExeItem;

    public Transform BackBtn;

    public GameObject TimeState;

    public UILabel DiamondLabel;

    public GameObject ChangeExer;

    public TweenNums PowerNum;

    public GameObject PlayerLevelPanel;
    public GameObject ManLabel;
    public GameObject WomanLabel;
    public UISprite LeftArrow;
    public UISprite RightArrow;

    /// <summary>
    /// Called by BackBtn after the guide, if any, is closed; set in Init.
    /// </summary>
    private Action backAction;

    private Action ChangeExercises;

    private bool needListener;

    private RoleInfo info;

    /// <summary>
    /// Latch that makes the completion block in FixedUpdate run once per finished training. It is
    /// cleared on every step while upgrading and set on the first step that sees the wait or
    /// complete state.
    /// </summary>
    private bool isShowTip = false;

    /// <summary>
    /// True only between OpenNoviceGuide finding the player guide pending and EndNoviceGuide; it
    /// gates the highlight moves in UpgradeBtn, Updrade and BackBtn.
    /// </summary>
    private bool isGuide = false;

    #region 初始化

    public void Init(RoleInfo inf, Action back, Action changeExercises)
    {
        // Seeds the tween's displayed number with the current battle power, so the Refresh at the
        // end of Init tweens from that value to itself. Only later Refresh calls animate a real
        // change.
        PowerNum.GetBattlePowerNum().Init(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
        OpenNoviceGuide();
        info = inf;
        // When the player level is above the current exercise's level cap, training is paused and
        // the label shows that text instead of a countdown. The same check repeats in FixedUpdate
        // and ChangeExr.
        if (Singleton<PlayerData>.Instance.selfData.GetLv() > Singleton<PlayerData>.Instance.selfData
                .GetCurrentExeciseInfo().GetLvMax())
        {
            times.SetText("暂停修炼");
        }
        else
        {
            times.text = GameTimer.GetTimeToString(info.GetRemainigTimes());
        }

        backAction = back;
        ChangeExercises = changeExercises;
        NameLabel.text = Singleton<PlayerData>.Instance.selfData.GetNickName();
        // Resets before Refresh, which passes GetCurrentPro to proUI.
        info.ResetCurrentPro();
        ManPlayer.SetActive(Singleton<PlayerData>.Instance.selfData.IsMan());
        WomanPlayer.SetActive(!Singleton<PlayerData>.Instance.selfData.IsMan());
        // The upgrade button is visible and clickable only when not upgrading, and the countdown
        // panel shows only while upgrading; AddLvBack and FixedUpdate flip the same three objects.
        UpgradeBtnImage.gameObject.SetActive(!info.IsUpgrading());
        TimeState.SetActive(info.IsUpgrading());
        UpgradeBtnBoxCollider.enabled = !info.IsUpgrading();
        ExeItem.Init(Singleton<PlayerData>.Instance.selfData.GetCurrentExeciseInfo(), null, null, null);

        List<ExerciseInfo> exeL = Singleton<PlayerData>.Instance.selfData.GetAllExrecises();
        int Num = 0;
        foreach (ExerciseInfo exe in exeL)
        {
            if (exe.IsActive())
            {
                Num++;
            }
        }

        // The exercise switch appears only once the exercise guide is no longer needed.
        ChangeExer.SetActive(!Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Exercises));
        // True when fewer than two exercises are active, so the arrows have no other exercise to
        // cycle to; it is passed as the gray flag for both arrows.
        bool showArrow = Num < 2;

        GreyUIController.GetInstance().ChangeUISpriteToGray(LeftArrow, showArrow,
            GreyUIController.AtlasName.WorldMap);
        GreyUIController.GetInstance().ChangeUISpriteToGray(RightArrow, showArrow,
            GreyUIController.AtlasName.WorldMap);
        Refresh();
    }

    #endregion

    #region 更新视图

    /// <summary>
    /// Picks the max-level or normal state at level ROLE_MAX_LV and above, then tweens the power
    /// number from what is shown now to the current battle power, for example from 1200 to 1350
    /// after a level gain.
    /// </summary>
    private void Refresh()
    {
        if (Singleton<PlayerData>.Instance.selfData.GetLv() >= GameConfig.ROLE_MAX_LV)
        {
            MaxState.SetActive(true);
            State.SetActive(false);
        }
        else
        {
            MaxState.SetActive(false);
            State.SetActive(true);
        }

        LevelLabel.text = GameDB.GetRoleTitle(info.GetLv());
        proUI.Init(info.GetCurrentPro());
        PowerNum.from = PowerNum.GetBattlePowerNum().GetCrtNum();
        PowerNum.to = Singleton<PlayerData>.Instance.GetSelfDataBattleNum();
        PowerNum.ResetToBeginning();
        PowerNum.PlayForward();
    }

    #endregion

    #region 刷新修炼时间

    /// <summary>
    /// Runs every physics step while the panel is active, and does nothing until Init has set info.
    /// </summary>
    private void FixedUpdate()
    {
        if (info != null)
        {
            if (info.IsUpgrading())
            {
                isShowTip = false;

                if (Singleton<PlayerData>.Instance.selfData.GetLv() > Singleton<PlayerData>.Instance.selfData
                        .GetCurrentExeciseInfo().GetLvMax())
                {
                    times.SetText("暂停修炼");
                }
                else
                {
                    times.text = GameTimer.GetTimeToString(info.GetRemainigTimes());
                }

                // Fills the bar by the elapsed fraction of its 235 full width. For example, 30
                // remaining of 120 needed gives (1 - 0.25) * 235 = 176.25, truncated to 176.
                TimeFilledSprite.width =
                    (int)((1 - (float)info.GetRemainigTimes() / (float)info.GetCurrentLevupNeedTime()) * 235f);
                DiamondLabel.text = info.TimeToDiamond().ToString();
            }

            // The second tap on this state returns early, so the tip, the button reset and Refresh
            // happen once until a new upgrade clears isShowTip.
            if ((info.IsWaitOpen() || info.UpgradeIsComplate()))
            {
                if (isShowTip == false)
                {
                    isShowTip = true;
                }
                else
                {
                    return;
                }

                // At max level the tip is skipped, but the button and bar are still reset.
                if (Singleton<PlayerData>.Instance.selfData.GetLv() < GameConfig.ROLE_MAX_LV)
                {
                    TipTools.ShowTip("修炼完成", 2.0f);
                }

                UpgradeBtnImage.gameObject.SetActive(true);
                TimeState.SetActive(false);
                TimeFilledSprite.width = 235;
                UpgradeBtnBoxCollider.enabled = true;
                times.text = "";

                Refresh();
            }
        }
    }

    #endregion

    /// <summary>
    /// Confirm callback handed to UIRoleUpgrade in procTouchUp. During the guide it moves the
    /// highlight on to the back button.
    /// </summary>
    public void Updrade()
    {
        Debug.Log("===================================");
        if (isGuide)
        {
            NoviceGuide.ClearHightLight();
            NoviceGuide.SetHightLight(BackBtn.transform, "退出", -1);
        }

        Upgrade.SetActive(false);

        // In the waiting state the level gain is deferred until RoleInfo calls AddLvBack. In the
        // open state it runs now, and in any other state only the dialog closes.
        if (info.IsWaitOpen())
        {
            info.SetAddLv(AddLvBack);
        }
        else if (info.IsOpen())
        {
            AddLvBack();
        }
    }

    /// <summary>
    /// Starts the next training level only while the current exercise's cap is above the player
    /// level. Otherwise it asks for a higher exercise.
    /// </summary>
    private void AddLvBack()
    {
        if (Singleton<PlayerData>.Instance.selfData.GetCurrentExeciseInfo().GetLvMax() >
            Singleton<PlayerData>.Instance.selfData.GetLv())
        {
            info.SetComplate();
            AudioTools.instance.GetAudioManager().PlaySE("Upgrade");

            // A false return leaves both the button and the countdown hidden and shows the
            // full-level tip.
            if (info.StartUpgrade(Singleton<PlayerData>.Instance.selfData.GetLv()))
            {
                Refresh();
                UpgradeBtnImage.gameObject.SetActive(false);
                TimeState.SetActive(true);
                UpgradeBtnBoxCollider.enabled = false;
            }
            else
            {
                UpgradeBtnImage.gameObject.SetActive(false);
                TimeState.SetActive(false);
                TipTools.ShowTip("已经达到满级!", 3f);
            }
        }
        else
        {
            TipTools.ShowTip("秘籍无法提升人物等级，请更换高级秘籍！", 1f);
        }
        // Runs on every branch, so the level is reported and player data saved even when no
        // upgrade started.
        AudioTools.instance.GetNativeProxy().LoginRank(Singleton<PlayerData>.Instance.selfData.GetLv().ToString());

        Singleton<BatNet>.Instance.SavePlayerData();
    }

    #region 界面按钮点击

    /// <summary>
    /// Dispatches on the tapped object's name; unknown names and ChangeExerBtn do nothing.
    /// </summary>
    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "BackBtn":
                if (isGuide == true)
                {
                    EndNoviceGuide();
                }

                if (backAction != null)
                {
                    backAction();
                }

                break;

            case "LevelShowBtn":
                PlayerLevelPanel.SetActive(true);
                PlayerLevelPanel.GetComponentInChildren<TweenScale>().ResetToBeginning();
                PlayerLevelPanel.GetComponentInChildren<TweenScale>().PlayForward();
                ManLabel.SetActive(Singleton<PlayerData>.Instance.selfData.IsMan());
                WomanLabel.SetActive(!Singleton<PlayerData>.Instance.selfData.IsMan());
                break;

            case "PlayerLevelPanel":
                PlayerLevelPanel.SetActive(false);
                break;

            case "HelpBtn":
                Introduction.SetActive(true);
                break;

            case "ElementBtn":
                Element.SetActive(true);
                break;

            case "ElementBG":
                Element.SetActive(false);
                break;

            case "IntroductionBG":
                Introduction.SetActive(false);
                break;

            case "UpgradeBG":
                Upgrade.SetActive(false);
                break;

            case "UpgradeBtn":
                if (isGuide == true)
                {
                    NoviceGuide.ClearHightLight();
                    NoviceGuide.SetHightLight(OkBtn.transform, "确定", -1);
                }

                Upgrade.SetActive(true);
                Upgrade.GetComponent<UIRoleUpgrade>().Init(Updrade, info);
                break;

            case "ChangeExerBtn":
                break;

            case "LeftArrow":

                List<ExerciseInfo> einfoL = Singleton<PlayerData>.Instance.selfData.GetAllExrecises();
                // IndexOf gives -1 when the current exercise is not in the list, making the start
                // -2, which ChangeExr wraps to the last entry.
                int nInxL = einfoL.IndexOf(info.GetExerciseInfo()) - 1;
                ChangeExr(nInxL, einfoL, -1);
                ExeItem.PlayAnim(0);
                ExeItem.PlayAnim(1);
                break;

            case "RightArrow":

                List<ExerciseInfo> einfoR = Singleton<PlayerData>.Instance.selfData.GetAllExrecises();
                int nInxR = einfoR.IndexOf(info.GetExerciseInfo()) + 1;
                ChangeExr(nInxR, einfoR, 1);
                ExeItem.PlayAnim(1);
                ExeItem.PlayAnim(0);
                break;
            case "OneKeyPracticeBtn": //一键提升
                // The price in the dialog is taken when it opens; OneKeyPractice computes
                // TimeToDiamond again on confirm, so the charge follows the time remaining at that
                // moment.
                TipTools.ShowDailog(
                    string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("是否花费{0}钻石一键升级？"),
                        info.TimeToDiamond()), true, OneKeyPractice, CaneclOneKey);
                break;
        }
    }

    #endregion

    /// <summary>
    /// Grants the level and marks one-key practice only when UseDaimond returns true; otherwise
    /// nothing changes here.
    /// </summary>
    private void OneKeyPractice()
    {
        if (Singleton<PlayerData>.Instance.UseDaimond(info.TimeToDiamond()))
        {
            info.AddLv();
            info.SetOneKeyPractice();
            TipTools.ShowTip(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("晋升为{0}！"),
                GameDB.GetRoleTitle(Singleton<PlayerData>.Instance.selfData.GetLv())), 1f);
        }
    }

    private void CaneclOneKey()
    {
    }

    /// <summary>
    /// Steps from index in direction left (+1 or -1), wrapping past either end and skipping
    /// inactive exercises. With four exercises at index 3 going right, 4 wraps to 0, and if 0 is
    /// inactive the search moves to 1.
    /// </summary>
    private void ChangeExr(int index, List<ExerciseInfo> einfo, int left)
    {
        if (index >= einfo.Count || index < 0)
        {
            if (left == 1)
            {
                ChangeExr(0, einfo, left);
            }
            else
            {
                ChangeExr(einfo.Count - 1, einfo, left);
            }
        }
        else if (einfo[index].IsActive())
        {
            info.UpdateExerciseInfo(einfo[index]);
            ExeItem.Init(einfo[index], null, null, null);
        }
        else
        {
            ChangeExr(index + left, einfo, left);
        }

        // This tail also runs after each recursive call returns, so the view is refreshed once per
        // step taken; the last pass reflects the chosen exercise.
        info.ResetCurrentPro();
        Refresh();

        if (Singleton<PlayerData>.Instance.selfData.GetLv() > Singleton<PlayerData>.Instance.selfData
                .GetCurrentExeciseInfo().GetLvMax())
        {
            times.SetText("暂停修炼");
        }
        else
        {
            times.text = GameTimer.GetTimeToString(info.GetRemainigTimes());
        }
    }

    /// <summary>
    /// Called from Init. It highlights the upgrade button only while the player guide is still
    /// pending.
    /// </summary>
    public void OpenNoviceGuide()
    {
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.PlayerGuide))
        {
            isGuide = true;
            NoviceGuide.SetHightLight(UpgradeBtnImage.transform, "点击升级，提升人物等级，每升级后，\n需要再修炼一段时间后方可再次升级", -1);
        }
    }

    /// <summary>
    /// Closes the player guide for good, so later Init calls no longer start it.
    /// </summary>
    public void EndNoviceGuide()
    {
        isGuide = false;
        NoviceGuide.ClearHightLight();
        NoviceGuide.NoviceGuideGameObject.SetActive(false);
        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.PlayerGuide);
    }
}
