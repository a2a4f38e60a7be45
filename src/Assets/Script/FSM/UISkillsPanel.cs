/*
 * Drives the skill upgrade screen. Init picks the male or female showcase and animator from the
 * player data. It then stores the per-category skill lists and the callbacks, selects category 0,
 * and refreshes the stone counter and red dots. SetSelectButton swaps the current list, and
 * ShowSkillsIcon rebuilds the item objects for it. MoveSkills is the shared sink whenever
 * skillIndex changes, whether from arrows, item taps or a horizontal swipe in Update. It updates
 * the showcase, item highlights, stone counter and description. UpgradeSkill spends skill stones
 * through PlayerData, then forces MoveSkills to redraw by resetting oldSkillIndex. Init must run
 * before Update, because Update reads currentChooseList every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI 技能栏
/// </summary>
public class UISkillsPanel : ButtonInterface
{


    /// <summary>
    /// 技能展示 男
    /// </summary>
    public SkillShowManager ManSkillShow;

    /// <summary>
    /// 技能展示  女
    /// </summary>
    public SkillShowManager GrilSkillShow;

    /// <summary>
    /// 技能展示
    /// </summary>
    SkillShowManager SkillShow;

    #region  选中后显示的组件
    /// <summary>
    /// 主动技能列表
    /// </summary>
    public GameObject Skills1;
    /// <summary>
    /// 技能具体属性描述
    /// </summary>
    public GameObject Desc1;

    /// <summary>
    /// 副本技能列表
    /// </summary>
    public GameObject Skills2;
    /// <summary>
    /// 副本技能具体属性描述
    /// </summary>
    public GameObject Desc2;
    #endregion

    ///<summary>技能item会放到的位置</summary>
    public Transform SkillsList;

    ///<summary>技能item会放到的位置</summary>
    public Transform SkillsList2;

    /// <summary>
    /// 升级按钮
    /// </summary>
    public GameObject UpSkillBtn;

    /// <summary>
    /// 返回按钮
    /// </summary>
    public Transform BackBtn;

    ///<summary>已解锁标志</summary>
    public GameObject UpSkill;

    ///<summary>解锁按钮</summary>
    public GameObject UnlockBtn;

    ///<summary>已解锁标志</summary>
    public GameObject UpSkill2;

    ///<summary>解锁按钮</summary>
    public GameObject UnlockBtn2;

    ///<summary>技能名</summary>
    public UILabel SkillNameLabel;

    ///<summary>技能石</summary>
    public UILabel MoneyLabel;

    ///<summary>技能石</summary>
    public UILabel MoneyLabel2;

    ///<summary>技能石滑动条</summary>
    public UISprite MoneySprite;

    ///<summary>技能石滑动条</summary>
    public UISprite MoneySprite2;

    /// <summary>
    /// 大类按钮
    /// </summary>
    public UISprite[] Btns;

    ///<summary>技能描述</summary>
    public UILabel SkillDescLabel;

    ///<summary>技能描述</summary>
    public UILabel SkillDescLabel2;

    /// <summary>
    /// 技能状态
    /// </summary>
    public UILabel StateLabel;

    /// <summary>
    /// 技能状态
    /// </summary>
    public UILabel NextStateLabel;

    /// <summary>
    /// 下一级箭头
    /// </summary>
    public GameObject NextArrow;

    /// <summary>
    /// 技能状态
    /// </summary>
    public UIGrid StateGrid;

    /// <summary>
    /// 解锁显示面板
    /// </summary>
    public GameObject SkillTipPanel;

    /// <summary>
    /// Init copies either this or WomanAnimator into PlayerAnimator, and MoveSkills plays states
    /// named "Skill" plus the skill ID on it.
    /// </summary>
    public Animator ManAnimator;

    public Animator WomanAnimator;

    /// <summary>
    /// 播放动画的玩家
    /// </summary>
    Animator PlayerAnimator;

    ///<summary>技能类别大图标红点提示</summary>
    public GameObject[] RedPoints;

    ///<summary>具体技能items</summary>
    GameObject[] skills;

    ///<summary>当前选择的技能</summary>
    int skillIndex = 0;

    ///<summary>之前选择的技能</summary>
    int oldSkillIndex = -1;

    /// <summary>
    /// 是否在技能升级滑动效果
    /// </summary>
    bool isUpgrade;

    ///<summary>返回按钮的回掉</summary>
    Action backAction;

    /// <summary>
    /// 打开技能石商店
    /// </summary>
    Action openStore;

    /// <summary>
    /// 打开EX兑换
    /// </summary>
    Action openExe;

    /// <summary>
    /// 所有技能信息
    /// </summary>
    List<SkillInfo>[] allSkill;

    /// <summary>
    /// 当前显示技能
    /// </summary>
    List<SkillInfo> currentChooseList;

    /// <summary>
    /// 技能分类
    /// </summary>
    int type;

    /// <summary>
    /// 是否在更换技能展示
    /// </summary>
    bool isChangeShow;

    #region 手势摄像机移动
    /// <summary>
    /// 按下的位置
    /// </summary>
    Vector3 downPoint;

    /// <summary>
    /// 手势按下
    /// </summary>
    bool isDown;

    #endregion

    #region 新手引导
    /// <summary>
    /// 是否在引导中
    /// </summary>
    bool isGuide = false;
    #endregion


    /// <summary>
    /// 打开面板
    /// </summary>
    /// <param name="inf"></param>
    /// <param name="skillStone"></param>
    /// <param name="backAction"></param>
    /// <param name="openStore"></param>
    /// <param name="openExe"></param>
    public void Init(List<SkillInfo>[] inf, int skillStone, Action backAction, Action openStore, Action openExe)
    {
        //初始话技能展示
        ManSkillShow.gameObject.SetActive(false);
        // Both showcases are hidden first so that only the one chosen below ends up active.
        GrilSkillShow.gameObject.SetActive(false);
        if (Singleton<PlayerData>.Instance.selfData.IsMan())
        {
            SkillShow = ManSkillShow;
            PlayerAnimator = ManAnimator;
        }
        else
        {
            SkillShow = GrilSkillShow;
            PlayerAnimator = WomanAnimator;
        }
        SkillShow.gameObject.SetActive(true);
        //初始化战斗力
        WorldMapView.InitBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
        // The array is indexed by category: procTouchUp maps the three category buttons to 0, 1
        // and 2, and SetRedPoints lights RedPoints[i] for each entry, so RedPoints needs at least
        // as many elements as this array.
        allSkill = inf;
        this.backAction = backAction;
        this.openStore = openStore;
        this.openExe = openExe;
        // This must precede Refresh, because SetSelectButton sets currentChooseList and builds the
        // skills array that GetCurrentSkillInfo and SetRedPoints read.
        SetSelectButton(0);
        Refresh(skillStone);
        // The guide starts last, after the upgrade button it highlights has been laid out with
        // data.
        OpenNoviceGuide();
    }

    /// <summary>
    /// 升级技能接口
    /// </summary>
    /// <param name="sk"></param>
    void UpgradeSkill(SkillInfo sk)
    {
        // The max-level check comes before any stones are spent, so a capped skill costs nothing.
        if (sk.IsMaxLv())
        {
            TipTools.ShowTip("已达到最高等级。", 2);
            return;
        }
        // UseSkillStone reports whether the cost was deducted; on false nothing changes except the
        // shortage tip.
        if (Singleton<PlayerData>.Instance.UseSkillStone(sk.GetNeedSkillStone()))
        {
            // This flag makes the MoveSkills call below skip replaying the showcase animation
            // while the upgrade refresh runs.
            isUpgrade = true;
            TipTools.ShowTip("升级成功", 2);
            sk.AddLv();
            // The cost is read after AddLv, so the counter shows the next level's price. Example:
            // 30 stones against a new cost of 50 gives "[FF0000]30[-]/50" in red and a fill of
            // 0.6.
            string color = (Singleton<PlayerData>.Instance.GetSkillStone() >= GetCurrentSkillInfo().GetNeedSkillStone()) ? "[DEDA78]" : "[FF0000]";
            MoneyLabel.text = color + Singleton<PlayerData>.Instance.GetSkillStone() + "[-]/" + GetCurrentSkillInfo().GetNeedSkillStone();
            MoneyLabel2.text = color + Singleton<PlayerData>.Instance.GetSkillStone() + "[-]/" + GetCurrentSkillInfo().GetNeedSkillStone();
            MoneySprite.fillAmount = (float)Singleton<PlayerData>.Instance.GetSkillStone() / GetCurrentSkillInfo().GetNeedSkillStone();
            MoneySprite2.fillAmount = (float)Singleton<PlayerData>.Instance.GetSkillStone() / GetCurrentSkillInfo().GetNeedSkillStone();

            //刷新技能item
            for (int i = 0; i < skills.Length; i++)
            {
                SkillsItem item = skills[i].GetComponent<SkillsItem>();
                if (item.GetInfo().GetId() == sk.GetId())
                {
                    item.Refresh();
                    //刷新属性
                    oldSkillIndex = -1;
                    MoveSkills();
                    break;
                }
            }
            isUpgrade = false;
            // The role's skill-derived properties are recomputed once the level has changed.
            Singleton<PlayerData>.Instance.UpdateRoleSkillPro();

            //更新角色自身属性
            if (sk.GetType() == 2)
            {
                MercenarInfo[] mciennars = Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar();
                for (int j = 0; j < mciennars.Length; j++)
                {
                    if (mciennars[j] != null)
                    {
                        mciennars[j].UpdateProperty();
                    }
                }
            }
            // Another skill may now be affordable or not, so the red dots, items and battle power
            // are all refreshed.
            SetRedPoints();

        }
        else
        {
            TipTools.ShowTip("技能石不足", 2);
        }
    }

    /// <summary>
    /// 设置可升级技能红色标志位
    /// </summary>
    void SetRedPoints()
    {
        // For each category, state becomes true at the first skill whose CheckNeedShowRed is true;
        // an empty category leaves its dot off.
        bool state = false;
        for (int i = 0; i < allSkill.Length; i++)
        {
            state = false;
            for (int j = 0; j < allSkill[i].Count; j++)
            {
                //如果可以升级则设置提示
                state = allSkill[i][j].CheckNeedShowRed();
                if (state) break;
            }
            RedPoints[i].SetActive(state);
        }
        // Every built item is refreshed, so this needs the skills array from ShowSkillsIcon.
        for (int i = 0; i < skills.Length; i++)
        {
            SkillsItem item = skills[i].GetComponent<SkillsItem>();
            item.Refresh();
        }
        WorldMapView.SetBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
    }

    /// <summary>
    /// 刷新面板
    /// </summary>
    /// <param name="skillStone"></param>
    public void Refresh(int skillStone)
    {
        // The counter and fill are recomputed from PlayerData's current stone count and the
        // selected skill's cost, then the red dots are updated.
        string color = (Singleton<PlayerData>.Instance.GetSkillStone() >= GetCurrentSkillInfo().GetNeedSkillStone()) ? "[DEDA78]" : "[FF0000]";
        MoneyLabel.text = color + Singleton<PlayerData>.Instance.GetSkillStone() + "[-]/" + GetCurrentSkillInfo().GetNeedSkillStone();
        MoneyLabel2.text = color + Singleton<PlayerData>.Instance.GetSkillStone() + "[-]/" + GetCurrentSkillInfo().GetNeedSkillStone();
        MoneySprite.fillAmount = (float)Singleton<PlayerData>.Instance.GetSkillStone() / GetCurrentSkillInfo().GetNeedSkillStone();
        MoneySprite2.fillAmount = (float)Singleton<PlayerData>.Instance.GetSkillStone() / GetCurrentSkillInfo().GetNeedSkillStone();
        SetRedPoints();
    }

    /// <summary>
    /// 展示技能icon
    /// </summary>
    public void ShowSkillsIcon()
    {
        //清理
        if (skills != null)
        {
            // The previous category's items are destroyed before the array is replaced.
            for (int i = 0; i < skills.Length; i++)
            {
                UnityEngine.GameObject.Destroy(skills[i].gameObject);
            }
        }
        // There is one item per skill in the current list; the list must not be empty, since
        // skills[0] is rescaled below.
        skills = new GameObject[currentChooseList.Count];
        //加载
        for (int i = 0; i < skills.Length; i++)
        {
            // Category 0 places items under SkillsList and every other category under SkillsList2.
            GameObject item = PrefabManager.instance.CreateObject("SkillItem", type == 0 ? SkillsList : SkillsList2);
            item.SetActive(true);
            // Items are spaced 210 units apart, scaled by 0.6 for category 0. Example: index 2
            // sits at x 252 in category 0 and at x 420 otherwise, always at y -55.
            item.transform.localPosition = new Vector3(210 * i * ((type == 0) ? 0.6f : 1f), -55);
            // Setting bin to this panel routes the item's clicks to procTouchUp here.
            item.GetComponent<Btn>().bin = this.gameObject;
            if (type == 0)
            {
                item.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            item.GetComponent<SkillsItem>().Init(currentChooseList[i], i);
            // The fixed name is what the "SkillItem" case in procTouchUp matches on.
            item.name = "SkillItem";
            skills[i] = item;
        }
        // The first item starts enlarged relative to the rest: 1 against 0.6 for category 0, and
        // 1.5 against 1 otherwise.
        if (type == 0)
        {
            skills[0].transform.localScale = Vector3.one;
        }
        else
        {
            skills[0].transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }

        // The selection goes back to the first skill, and the -1 forces MoveSkills to do a full
        // refresh.
        skillIndex = 0;
        oldSkillIndex = -1;
        MoveSkills();
    }

    /// <summary>
    /// 获取当前选择的技能
    /// </summary>
    /// <returns></returns>
    SkillInfo GetCurrentSkillInfo()
    {
        SkillInfo inf = currentChooseList[skillIndex];
        return inf;
    }


    private void Update()
    {
        // While the unlock tip or the skill-change panel is open, swipes are ignored and any
        // pending press is dropped.
        if (SkillTipPanel.activeSelf || isChangeShow)
        {
            isDown = false;
            return;
        }
        // When the state machine is not in the skills-panel state, the red dots and stone counter
        // are refreshed every frame instead of reading gestures.
        if (FSM.GetCrtID != FSMStateID.SkillsPanel)
        {
            //更新可升级技能
            SetRedPoints();
            //防止从商店获取技能石后依然没有刷新界面，在更新中添加此刷新按钮
            string color = (Singleton<PlayerData>.Instance.GetSkillStone() >= GetCurrentSkillInfo().GetNeedSkillStone()) ? "[DEDA78]" : "[FF0000]";
            MoneyLabel.text = color + Singleton<PlayerData>.Instance.GetSkillStone() + "[-]/" + GetCurrentSkillInfo().GetNeedSkillStone();
            MoneyLabel2.text = color + Singleton<PlayerData>.Instance.GetSkillStone() + "[-]/" + GetCurrentSkillInfo().GetNeedSkillStone();
            MoneySprite.fillAmount = (float)Singleton<PlayerData>.Instance.GetSkillStone() / GetCurrentSkillInfo().GetNeedSkillStone();
            MoneySprite2.fillAmount = (float)Singleton<PlayerData>.Instance.GetSkillStone() / GetCurrentSkillInfo().GetNeedSkillStone();
            isDown = false;
        }
        else
        {
            // The press position is recorded only on the frame the left button goes down.
            if (Input.GetMouseButtonDown(0))
            {
                isDown = true;
                downPoint = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0) && isDown)
            {
                isDown = false;
                // Only horizontal travel counts, and only when it exceeds 200 pixels. Example: a
                // press at x 100 released at x 350 moves +250, which selects the previous skill;
                // negative travel selects the next one.
                if (Mathf.Abs((Input.mousePosition - downPoint).x) > 200f)
                {
                    if ((Input.mousePosition - downPoint).x > 0)
                    {
                        // 往前
                        skillIndex--;
                        if (skillIndex < 0)
                        {
                            skillIndex = 0;
                        }
                        // Passing true makes MoveSkills redraw even when clamping left the index
                        // unchanged, so swiping at either end never opens the unlock tip.
                        MoveSkills(true);

                    }
                    else
                    {
                        // 往后
                        skillIndex++;
                        if (skillIndex >= currentChooseList.Count)
                        {
                            skillIndex = currentChooseList.Count - 1;
                        }
                        MoveSkills(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 按钮点击
    /// </summary>
    /// <param name="n"></param>
    public override void procTouchUp(GameObject n)
    {
        // The click is dispatched on the clicked object's name, so renaming scene objects or
        // prefabs breaks these cases.
        switch (n.name)
        {
            case "ChangeSkillBtn":
                //显示技能选择界面
                isChangeShow = true;
                // isChangeShow blocks swipes in Update until ChangeSkillBackAction clears it.
                PrefabManager.instance.CreateObject("ArenaSkillPanel", transform).GetComponent<UIArenaSkillPanel>().Init
                    (Singleton<PlayerData>.Instance.GetBattleUsedSkillList(), ChangeSkillBackAction);
                break;
            //大类跳转
            case "ActiveSkillsBtn":
                SetSelectButton(0);
                break;

            case "PassiveSkillsBtn":
                SetSelectButton(1);
                break;

            case "MercenarySkillsBtn":
                SetSelectButton(2);
                break;

            //升级按钮
            case "UpSkillBtn":
                Debug.Log("升级技能");
                UpgradeSkill(GetCurrentSkillInfo());
                // During the guide, the highlight moves from the upgrade button to the back button
                // after the first upgrade.
                if (isGuide)
                {
                    NoviceGuide.ClearHightLight();
                    NoviceGuide.SetHightLight(BackBtn, "退出", -1, true);
                }
                break;

            //返回按钮
            case "BackBtn":
                if (isGuide)
                {
                    EndNoviceGuide();
                }
                Debug.Log("back....");
                // Skill properties are recomputed before control is handed back through
                // backAction.
                Singleton<PlayerData>.Instance.UpdateRoleSkillPro();
                backAction.Invoke();
                break;

            //left arrow
            case "LeftArrow":
                // The arrows do nothing while the unlock tip is showing.
                if (SkillTipPanel.activeSelf)
                {
                    break;
                }
                skillIndex--;
                if (skillIndex < 0)
                {
                    skillIndex = 0;
                }
                MoveSkills(true);
                break;

            //right arrow
            case "RightArrow":
                if (SkillTipPanel.activeSelf)
                {
                    break;
                }
                skillIndex++;
                if (skillIndex >= currentChooseList.Count)
                {
                    skillIndex = currentChooseList.Count - 1;
                }
                MoveSkills(true);
                break;

            //选择技能
            case "SkillItem":
                if (SkillTipPanel.activeSelf)
                {
                    break;
                }
                // Tapping the already-selected item reaches MoveSkills with an unchanged index,
                // which opens the unlock tip for an inactive skill.
                skillIndex = n.GetComponent<SkillsItem>().GetIndex();
                MoveSkills();
                break;

            //补充技能石
            case "AddSkillStoneBtn":
                if (openStore != null)
                {
                    openStore();
                }
                break;

            //解锁技能
            case "UnlockBtn":
                SkillTipPanel.SetActive(true);
                SkillTipPanel.GetComponent<SkillTipPanel>().Init(GetCurrentSkillInfo());
                break;

            case "ExeUpgradeBtn":
                if (openExe != null)
                {
                    // The tip is hidden before the exchange screen opens, and only if a callback
                    // was supplied.
                    SkillTipPanel.SetActive(false);
                    openExe();
                }
                break;
        }

    }


    /// <summary>
    /// 技能选择回调
    /// </summary>
    /// <param name="list"></param>
    void ChangeSkillBackAction(List<int> list)
    {
        // Clearing the flag re-enables swipe handling in Update.
        isChangeShow = false;
        // The IDs are joined with no separator for the log only. Example: [3, 12] logs "312".
        string ss = "";
        for (int i = 0; i < list.Count; i++)
        {
            ss += list[i].ToString();
        }
        Singleton<PlayerData>.Instance.SetBattleUsedSkillList(list);
        UnityEngine.Debug.Log("挑战关卡使用SkillID：" + ss);
    }

    /// <summary>
    /// 设置选中
    /// </summary>
    /// <param name="type"></param>
    public void SetSelectButton(int type)
    {
        // type also chooses the item parent and scale in ShowSkillsIcon and gates the showcase in
        // MoveSkills.
        this.type = type;
        currentChooseList = allSkill[type];
        // Category 0 uses the Skills1/Desc1 layout, and every other category uses Skills2/Desc2.
        Skills1.SetActive(type == 0);
        Skills2.SetActive(type != 0);
        Desc1.SetActive(type == 0);
        Desc2.SetActive(type != 0);
        for (int i = 0; i < Btns.Length; i++)
        {
            Btns[i].spriteName = "noimage";
        }
        Btns[type].spriteName = "skillsBtn";
        // The item row is rebuilt for the new list, which also resets the selection to the first
        // skill.
        ShowSkillsIcon();
    }


    /// <summary>
    /// 滑动技能icon同时更新状态
    /// </summary>
    /// <param name="isDrag"></param>
    void MoveSkills(bool isDrag = false)
    {
        // A repeated non-drag selection only opens the unlock tip when the skill is inactive;
        // nothing else is redrawn.
        if (oldSkillIndex == skillIndex && !isDrag)
        {

            if (!GetCurrentSkillInfo().IsActive())
            {
                SkillTipPanel.SetActive(true);
                SkillTipPanel.GetComponent<SkillTipPanel>().Init(GetCurrentSkillInfo());
            }
            return;
        }
        // The index is recorded before the redraw so that the next identical non-drag call takes
        // the branch above.
        oldSkillIndex = skillIndex;
        // 更新技能展示
        //show skill
        if (type == 0)
        {
            //只在主动技能展示,且不在升级中
            if (!isUpgrade)
            {

                // The showcase plays only for category 0 and not during an upgrade; the female
                // branch subtracts 9 from the ID for both the showcase and the animator state, so
                // the two stay matched.
                if (Singleton<PlayerData>.Instance.selfData.IsMan())
                {
                    SkillShow.ShowSkill(GetCurrentSkillInfo().GetActiveSkillID());
                    PlayerAnimator.Play("Skill" + GetCurrentSkillInfo().GetActiveSkillID());
                }
                else
                {
                    SkillShow.ShowSkill(GetCurrentSkillInfo().GetActiveSkillID() - 9);
                    PlayerAnimator.Play("Skill" + (GetCurrentSkillInfo().GetActiveSkillID() - 9));
                }
            }
        }

        // 更新技能面板
        for (int i = 0; i < currentChooseList.Count; i++)
        {
            // Each item is told whether it is the selected one, along with the selected index.
            skills[i].GetComponent<SkillsItem>().OnMove(i == skillIndex, skillIndex);
        }

        // 更新设置
        Debug.Log("skillinfo.lev = " + GetCurrentSkillInfo().GetLv(false));
        SkillNameLabel.text = skills[skillIndex].GetComponent<SkillsItem>().NameLabel.text;
        string color = (Singleton<PlayerData>.Instance.GetSkillStone() >= GetCurrentSkillInfo().GetNeedSkillStone()) ? "[DEDA78]" : "[FF0000]";
        MoneyLabel.text = color + Singleton<PlayerData>.Instance.GetSkillStone() + "[-]/" + GetCurrentSkillInfo().GetNeedSkillStone();
        MoneyLabel2.text = color + Singleton<PlayerData>.Instance.GetSkillStone() + "[-]/" + GetCurrentSkillInfo().GetNeedSkillStone();
        MoneySprite.fillAmount = (float)Singleton<PlayerData>.Instance.GetSkillStone() / GetCurrentSkillInfo().GetNeedSkillStone();
        MoneySprite2.fillAmount = (float)Singleton<PlayerData>.Instance.GetSkillStone() / GetCurrentSkillInfo().GetNeedSkillStone();

        // The skill's own type picks the widget set: 0 uses the first description block with
        // stats, and anything else uses the second block.
        if (GetCurrentSkillInfo().GetType() == 0)
        {
            UnlockBtn.SetActive(!GetCurrentSkillInfo().IsActive());
            UpSkill.SetActive(GetCurrentSkillInfo().IsActive());
            SkillDescLabel.text = GetCurrentSkillInfo().GetFormatDes();
            //显示技能数据
            string str = "攻击：{0}%\n耗蓝：{1}";
            string str1 = "耗蓝：{1}";
            str = Singleton<TextTool>.Instance.LanguageForNGUI(str);
            str1 = Singleton<TextTool>.Instance.LanguageForNGUI(str1);
            string active_Atk = "";
            string active_Mp = "";
            string n_Str = "";
            if (GetCurrentSkillInfo().GetActiveSkillAtk() != 0)
            {
                str1 = str;
                // Attack is stored as a fraction and printed as a whole percent. Example: 1.25
                // becomes "125".
                active_Atk = (GetCurrentSkillInfo().GetActiveSkillAtk() * 100).ToString("f0");
            }
            active_Mp = GetCurrentSkillInfo().GetActiveSkillMp().ToString();
            if (GetCurrentSkillInfo().GetActiveSkillAtk() != 0)
            {
                // The next-level text stacks the attack line over the mana line. Example: next
                // attack 1.3 and mana 20 give "130%\n20".
                n_Str = n_Str + (GetCurrentSkillInfo().GetNextActiveSkillAtk() * 100).ToString("f0") + "%\n";
            }
            n_Str = n_Str + GetCurrentSkillInfo().GetNextActiveSkillMp() + "";

            StateLabel.SetText(str1, active_Atk, active_Mp);
            NextStateLabel.text = n_Str;
            // At max level the next-level label and arrow are hidden, and the grid is re-laid out
            // after the visibility change.
            bool isMax = GetCurrentSkillInfo().IsMaxLv();

            NextStateLabel.gameObject.SetActive(!isMax);
            NextArrow.SetActive(!isMax);
            StateGrid.Reposition();
        }
        else
        {
            UnlockBtn2.SetActive(!GetCurrentSkillInfo().IsActive());
            UpSkill2.SetActive(GetCurrentSkillInfo().IsActive());
            SkillDescLabel2.text = GetCurrentSkillInfo().GetFormatDes();
        }
    }

    #region 新手引导
    public void OpenNoviceGuide()
    {
        // The guide runs only when PlayerData reports that the skills guide is needed; isGuide
        // then drives the later guide steps in procTouchUp.
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Skills))
        {
            isGuide = true;
            NoviceGuide.SetHightLight(UpSkillBtn.transform, "点击升级，消耗技能石，\n提升技能等级", -1, true);
        }
    }
    /// <summary>
    /// Ending the guide clears the highlight, hides the guide object and marks the skills guide
    /// closed in PlayerData.
    /// </summary>
    public void EndNoviceGuide()
    {
        isGuide = false;
        NoviceGuide.ClearHightLight();
        NoviceGuide.NoviceGuideGameObject.SetActive(false);
        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.Skills);
    }
    #endregion
}
