using UnityEngine;
using System;

/// <summary>
/// 斗魂界面：消耗斗魂值提升斗魂等级，分配属性点
/// </summary>
public class UIFightingSpirit : ButtonInterface
{
    public UILabel LevelLabel;//斗魂等级
    public UILabel PointLabel;//剩余属性点
    public UILabel SourceLabel;//斗魂值 拥有/需要
    public UISprite LvSprite;//升级进度
    public UILabel KeepTimeLabel;//斗魂持续时间
    public FightingSpiritItem[] Items;//8个属性的等级
    public RolePropertyUI proUI;//斗魂属性
    public Transform UpgradeBtn;
    public Transform BackBtn;

    private Action backAction;
    private FightInfo info;
    private bool isGuide = false;

    public void Init(Action back, FightInfo inf)
    {
        WorldMapView.InitBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
        backAction = back;
        info = inf;
        Refresh();
        OpenNoviceGuide();
    }

    private void Refresh()
    {
        info.UpdateProperty();
        LevelLabel.text = info.GetLv(false) + "";
        PointLabel.text = info.GetRemaingPoint() + "";
        string color = Singleton<PlayerData>.Instance.GetFightSource() >= info.GetLevupNeddSource() ? "[DEDA78]" : "[FF0000]";
        SourceLabel.text = color + Singleton<PlayerData>.Instance.GetFightSource() + "[-]/" + info.GetLevupNeddSource();
        LvSprite.fillAmount = info.GetTempLv() / 4f;
        KeepTimeLabel.text = info.GetTestKeeptime().ToString("f0");
        int[] pros = info.GetPros();
        for (int i = 0; i < Items.Length; i++)
        {
            Items[i].SetLevel(pros[i]);
        }
        proUI.Init(info.GetProperty());
        WorldMapView.SetBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "BackBtn":
                if (isGuide)
                {
                    EndNoviceGuide();
                }
                if (backAction != null)
                {
                    backAction();
                }
                break;
            case "UpgradeBtn":
                if (isGuide)
                {
                    NoviceGuide.ClearHightLight();
                    NoviceGuide.SetHightLight(BackBtn, "退出", -1, true);
                }
                if (info.GetLv(false) >= GameConfig.FIGHT_MAX_LV)
                {
                    TipTools.ShowTip("已达到最高等级。", 2f);
                }
                else if (info.AddSourceLv())
                {
                    AudioTools.instance.GetAudioManager().PlaySE("Upgrade", 0f);
                    Refresh();
                }
                else
                {
                    TipTools.ShowTip("斗魂值不足", 2f);
                }
                break;
            case "AddBtn1":
            case "AddBtn2":
            case "AddBtn3":
            case "AddBtn4":
            case "AddBtn5":
            case "AddBtn6":
            case "AddBtn7":
            case "AddBtn8":
                int index = int.Parse(n.name.Substring(6)) - 1;
                if (info.GetPros()[index] >= GameConfig.FIGHT_POINT_MAX_LV)
                {
                    TipTools.ShowTip("已达到上限", 2f);
                }
                else if (info.SetPros(index))
                {
                    Refresh();
                }
                else
                {
                    TipTools.ShowTip("属性点不足", 2f);
                }
                break;
            case "ResetBtn":
                info.Reset();
                Refresh();
                break;
        }
    }

    public void OpenNoviceGuide()
    {
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.FightingSpirit))
        {
            isGuide = true;
            NoviceGuide.SetHightLight(UpgradeBtn, "点击升级，消耗斗魂值提升斗魂等级，\n每升一级获得一个属性点", -1, true);
        }
    }

    public void EndNoviceGuide()
    {
        isGuide = false;
        NoviceGuide.ClearHightLight();
        NoviceGuide.NoviceGuideGameObject.SetActive(false);
        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.FightingSpirit);
    }
}
