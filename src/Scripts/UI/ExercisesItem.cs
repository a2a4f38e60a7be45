/*
 * Shows one exercise card and drives its practice flow. Init(ExerciseInfo) stores the exercise and
 * its optional callbacks, then Refresh redraws the card from it. procTouchUp sends each button
 * press to one of three paths: a diamond one-key upgrade, the chip source panel, or starting
 * practice. Starting practice first asks to stop any other exercise that is being practiced.
 * FixedUpdate polls the running upgrade and finishes it when it completes. Every path reads
 * exeInfo, so Init(ExerciseInfo) must run before Refresh or any click; the config-only Init leaves
 * exeInfo null, and FixedUpdate then does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExercisesItem : ButtonInterface
{

  //秘籍背景
  public UISprite Icon;

  //秘籍图标
  public UISprite Img;

  //秘籍名字
  public UISprite Name;

  public UILabel NameLabel;

  //红点图标
  public GameObject RedPoint;

  //绿点图标
  public GameObject GreenPoint;

  //升级时显示剩余时间
  public UILabel TimeLabel;

  //修炼剩余时间
  public UILabel PracticeBtnTimeLabel;

  //碎片计数
  public UILabel NumLabel;


  public UILabel LevelLabel;


  //没有碎片状态的秘籍显示
  public GameObject NotHasState;

  //有秘籍状态时显示信息
  public GameObject HasState;

  /// <summary>
  /// 升级状态
  /// </summary>
  public GameObject State;

  /// <summary>
  /// 达到当前阶段最大等级
  /// </summary>
  public GameObject MaxState;


  /// <summary>
  /// 修炼按钮
  /// </summary>
  public GameObject PracticeBtn;

  /// <summary>
  /// 秘籍翻页效果
  /// </summary>
  public SkeletonAnimation IconAnimation;

  /// <summary>
  /// 秘籍升级钻石一并升级
  /// </summary>
  public UILabel DiamondLabel;

  /// <summary>
  /// 是否是主角页面
  /// </summary>
  public bool IsPlayerPanel = false;

  /// <summary>
  /// Invoked after a successful diamond upgrade, before the level-up tip and the redraw.
  /// </summary>
  public Action OneKeyBack;

  public GameObject Suolian;

  /// <summary>
  /// 当前秘籍信息
  /// </summary>
  private ExerciseInfo exeInfo;


  /// <summary>
  /// Set through SetBackAction and run by ItemClick each time the practice button is pressed,
  /// before the upgrade logic.
  /// </summary>
  private Action backAction;

  /// <summary>
  /// Last value given to PlayAnim; the next call compares against it to pick the page-turn
  /// direction.
  /// </summary>
  private float oldValue = 0;

  /// <summary>
  /// Passed to Init; called after a one-key upgrade and after another exercise is stopped, so the
  /// owner can redraw its other cards.
  /// </summary>
  private Action refreshExer;

  /// <summary>
  /// When null, CheckSkillOpen opens its own GetSkillPanel instead of delegating.
  /// </summary>
  private Action<SkillInfo> showGetSkill;

  private Action completeBack;

  //显示界面处理函数
  public override void procTouchUp(GameObject n)
  {
    // The touched child object's name selects the action.
    switch (n.name)
    {
      case "OneKeyPracticeBtn":
        Debug.Log("花费钻石一键升级");
        // The cost is read from TimeToDiamond at click time, so it reflects the remaining upgrade
        // time at that moment.
        TipTools.ShowDailog(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("一键升级秘籍  需要耗费 {0} 钻石"), exeInfo.TimeToDiamond()), true, OneKeyPracticeOK, OneKeyPracticeNO);
        break;

      //点击碎片出处按钮，展开碎片途径
      case "AddBtn":
        Debug.Log("碎片出处");
        PrefabManager.instance.CreateObject("ClipPathway", transform.parent.parent).GetComponent<ClipPathway>().Init(exeInfo, Refresh);
        break;

      //点击消耗修炼时间，开始修炼
      case "PracticeBtn":
        ItemClick();

        // A non-null result means an exercise is already practicing, so a switch prompt is shown;
        // confirming runs StopUpgrade, which then starts this exercise.
        ExerciseInfo reInfo = Singleton<PlayerData>.Instance.GetUpgradeExciseInfo();
        if (reInfo == null)
        {
          StartUpgrade();
        }
        else if (reInfo != null)
        {
          TipTools.ShowDailog("同一时间，只能修炼一种秘籍，\n是否更换修炼秘籍？", true, StopUpgrade, CancelUpgrade);
        }
        break;
    }
  }

  //一键升级回调函数
  private void OneKeyPracticeOK()
  {
    // UseDaimond returns false when the spend fails, which leads to the recharge prompt instead.
    if (Singleton<PlayerData>.Instance.UseDaimond(exeInfo.TimeToDiamond()))
    {
      TimeLabel.text = "";
      // The level is raised before CheckSkillOpen, so the unlock check compares against the new
      // level.
      exeInfo.AddLv();
      exeInfo.SetComplate();
      CheckSkillOpen();
      if (OneKeyBack != null)
      {
        OneKeyBack();
      }
      TipTools.ShowTip(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("恭喜！{0}升级到{1}级"), exeInfo.GetName(), exeInfo.GetLv(false)));
      if (refreshExer != null)
      {
        refreshExer();
      }
      Refresh();
    }
    else
    {
      TipTools.ShowDailog("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy);
    }
  }

  private void SureBuyDaimond()
  {
    GameObject obj = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform.parent);
    obj.GetComponent<UIRechargeStorePanel>().Init(null, true);
  }

  private void CancelBuy()
  {

  }

  //一键升级取消
  private void OneKeyPracticeNO()
  {

  }

  /// <summary>
  /// 停止当前修炼的秘籍
  /// </summary>
  private void StopUpgrade()
  {
    // Stops the running exercise, calls refreshExer only if something was actually stopped, and
    // then starts this one.
    ExerciseInfo reiInfo = Singleton<PlayerData>.Instance.GetUpgradeExciseInfo();
    if (reiInfo != null)
    {
      reiInfo.SetStop();
    }
    if (reiInfo != null && refreshExer != null)
    {
      refreshExer();
    }
    StartUpgrade();
  }

  private void StartUpgrade()
  {
    // The player's level is passed in; a false result is explained by two tips: top quality (4 or
    // more) at max level, or only the cap of the current quality.
    if (exeInfo.StartUpgrade(Singleton<PlayerData>.Instance.selfData.GetLv()))
    {
      Refresh();
    }
    else if (exeInfo.IsMaxLv() && exeInfo.GetQuality() >= 4)
    {
      TipTools.ShowTip("已经达到最高级别");
    }
    else
    {
      TipTools.ShowTip("已经达到当前品质最高级别，进阶后再修炼");
    }
  }

  private void CancelUpgrade()
  {

  }

  /// <summary>
  /// Skipped on the player panel. While upgrading, each step refreshes the countdown and the
  /// diamond price. On completion it runs completeBack, checks skill unlocks, marks the upgrade
  /// complete, shows the tip and redraws.
  /// </summary>
  private void FixedUpdate()
  {
    if (IsPlayerPanel)
    {
      return;
    }

    if (exeInfo != null)
    {

      if (exeInfo.IsActive())
      {
        if (exeInfo.IsUpgrading())
        {
          TimeLabel.text = GameTimer.GetTimeToString(exeInfo.GetRemainigTimes());
          if (DiamondLabel != null)
          {
            DiamondLabel.text = exeInfo.TimeToDiamond() + "";
          }
        }

        if (exeInfo.UpgradeIsComplate())
        {
          if (completeBack != null) completeBack();
          CheckSkillOpen();
          exeInfo.SetComplate();
          TimeLabel.text = "";
          TipTools.ShowTip(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("恭喜！{0}升级到{1}级"), exeInfo.GetName(), exeInfo.GetLv(false)));
          Refresh();
        }
      }
    }
  }

  /// <summary>
  /// Lets outside code finish an upgrade: it checks skill unlocks, clears the timer and redraws,
  /// with no tip and no SetComplate call.
  /// </summary>
  public void SetComplete()
  {
    CheckSkillOpen();
    TimeLabel.text = "";
    Refresh();
  }

  /// <summary>
  /// 检测是否解锁秘籍技能
  /// </summary>
  private void CheckSkillOpen()
  {
    List<SkillInfo> skillList = exeInfo.GetSkills();
    foreach (SkillInfo skill in skillList)
    {
      // A skill is announced only when its unlock level equals the current level exactly. One
      // panel is shown for each matching skill.
      if (skill.UnlockLv() == exeInfo.GetLv(false))
      {
        if (showGetSkill == null)
        {
          PrefabManager.instance.CreateObject("GetSkillPanel", transform.parent.parent).GetComponent<GetSkillPanel>().Init(skill);
        }
        else
        {
          showGetSkill(skill);
        }
      }
    }
  }

  public ExerciseInfo GetExerciseInfo()
  {
    return exeInfo;
  }

  public void PlayAnim(float value)
  {
    // A drop from the last value plays juanzhou1; a rise or an equal value plays juanzhou2.
    // oldValue starts at 0, so a first positive value plays juanzhou2.
    if (oldValue > value)
    {
      IconAnimation.state.ClearTracks();
      IconAnimation.state.AddAnimation(0, "juanzhou1", false, 0);
    }
    else
    {
      IconAnimation.state.ClearTracks();
      IconAnimation.state.AddAnimation(0, "juanzhou2", false, 0);
    }
    oldValue = value;
  }

  //刷新当前秘籍状态
  public void Refresh()
  {
    // An exercise that is not active shows the locked view, with the chain overlay if one is
    // assigned.
    NotHasState.SetActive(!exeInfo.IsActive());

    if (Suolian != null)
    {
      Suolian.SetActive(!exeInfo.IsActive());
    }

    if (NotHasState.activeSelf)
    {
      //碎片计数
      string color = Singleton<PlayerData>.Instance.GetBag().GetExerciseChipCount(exeInfo.GetCompoundChipId()) >= exeInfo.GetNeedChipCount() ? "[DEDA78]" : "[FF0000]";
      NumLabel.text = color + Singleton<PlayerData>.Instance.GetBag().GetExerciseChipCount(exeInfo.GetCompoundChipId()) + "[-]/" + exeInfo.GetNeedChipCount();

    }

    //显示修炼状态
    HasState.SetActive(exeInfo.IsActive());


    //修炼按钮里面的倒计时
    if (PracticeBtnTimeLabel != null)
    {
      // TimeLabel is also filled here with the localized cost prefix and the remaining time.
      PracticeBtnTimeLabel.text = PracticeBtnTimeLabel.text = (TimeLabel.text = Singleton<TextTool>.Instance.LanguageForNGUI("耗时") + ":" + GameTimer.GetTimeToString(exeInfo.GetRemainigTimes()));


    }

    //隐藏按钮
    PracticeBtn.SetActive(false);

    LevelLabel.text = "LV" + exeInfo.GetLv(false);
    if (exeInfo.IsActive())
    {
      //如果等级达到上限
      if (exeInfo.GetLv(false) >= GameConfig.EXE_MAX_LV)
      {
        LevelLabel.text = "MAX";
        PracticeBtn.SetActive(false);
        State.SetActive(false);
      }
      else if (exeInfo.IsUpgrading())
      {                //修炼时间不为0
        TimeLabel.gameObject.SetActive(true);
        MaxState.SetActive(false);
        State.SetActive(true);
      }
      else
      {
        MaxState.SetActive(false);
        State.SetActive(false);

        //显示修炼按钮
        PracticeBtn.SetActive(true);
      }
    }
    else
    {
      HasState.SetActive(false);
    }

    //刷新主角页面
    WorldMapView.SetBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
  }

  /// <summary>
  /// Binds the exercise and its callbacks, sets the advance red dot from AllowAdvanced, and ends
  /// with Refresh.
  /// </summary>
  public void Init(ExerciseInfo ei, Action refexr = null, Action<SkillInfo> showGetSkill = null, Action completeBack = null)
  {
    GreenPoint.SetActive(false);

    //是否有进阶红点
    RedPoint.SetActive(ei.AllowAdvanced());

    refreshExer = refexr;
    this.showGetSkill = showGetSkill;
    this.completeBack = completeBack;

    exeInfo = ei;

    Icon.spriteName = "SkillBtn" + exeInfo.GetQuality();

    int replaceValue = 0;
    if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId() == GameConfig.WOMAN_PLAYER)
    {
      replaceValue = 14;
    }

    // For the role matching WOMAN_PLAYER the sprite index is shifted by 14, so id 20 uses
    // "ExerciseIcon6".
    Img.spriteName = "ExerciseIcon" + (ei.GetId() - replaceValue);

    // The text label is used if present; otherwise the name is drawn as a sprite.
    if (NameLabel != null)
    {
      NameLabel.SetText(exeInfo.GetName());
    }
    else
    {
      Name.spriteName = "ExerciseName" + (ei.GetId() - replaceValue);
      Name.MakePixelPerfect();
    }

    Refresh();
  }

  /// <summary>
  /// Display-only setup from config: it sets the icon and name but not exeInfo and does not call
  /// Refresh, so the card stays static.
  /// </summary>
  public void Init(ExercisesConfig ec)
  {
    Icon.spriteName = "SkillBtn" + ec.Quality;

    int replaceValue = 0;
    if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId() == GameConfig.WOMAN_PLAYER)
    {
      replaceValue = 14;
    }

    Img.spriteName = "ExerciseIcon" + (ec._id - replaceValue);
    if (NameLabel != null)
    {
      NameLabel.SetText(Singleton<TextTool>.Instance.LanguageForNGUI(ec.Name));
    }
    else
    {
      Name.spriteName = "ExerciseName" + (ec._id - replaceValue);
      Name.MakePixelPerfect();
    }
  }

  public void SetBackAction(Action backAction)
  {
    this.backAction = backAction;
  }

  private void ItemClick()
  {
    if (backAction != null)
    {
      backAction();
    }
  }

}
