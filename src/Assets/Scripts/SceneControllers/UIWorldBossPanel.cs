using UnityEngine;

/// <summary>
/// 世界BOSS界面：神兽出现倒计时，死亡后的复活冷却、花费钻石立即复活、离开战场
/// </summary>
public class UIWorldBossPanel : ButtonInterface
{
    //神兽出现倒计时
    public GameObject WaitPanel;
    public UILabel WaitTimeLabel;

    //死亡界面
    public GameObject LosePanel;
    public UILabel ReliveTimeLabel;//复活冷却
    public UILabel RelivePriceLabel;//立即复活所需钻石

    private bool isStart = false;

    void Start()
    {
        LosePanel.SetActive(false);
        WaitPanel.SetActive(true);
    }

    void Update()
    {
        if (!isStart)
        {
            int time = Singleton<PlayerData>.Instance.boss.GetBossTime();
            if (time > 0)
            {
                WaitTimeLabel.text = Singleton<TextTool>.Instance.LanguageForNGUI("距离神兽出现还剩:") + GameTimer.GetTimeToString(time);
            }
            else
            {
                isStart = true;
                WaitPanel.SetActive(false);
                //神兽出现，角色入场开始战斗
                Singleton<GameManager>.Instance.Revive();
                Singleton<GameManager>.Instance.StoryContinue();
                Invoke("TimeUp", GameConfig.WORLDBOSS_IN_TIME);
            }
        }
        else if (LosePanel.activeSelf)
        {
            ReliveTimeLabel.text = GameTimer.GetTimeToString(Singleton<PlayerData>.Instance.GetReliveTime());
            if (Singleton<PlayerData>.Instance.GetReliveTime() == 0)
            {
                Relive();
            }
        }
    }

    /// <summary>
    /// 死亡，开始复活冷却
    /// </summary>
    public void ShowLose()
    {
        Singleton<PlayerData>.Instance.ResetBossCd();
        LosePanel.SetActive(true);
        ReliveTimeLabel.text = GameTimer.GetTimeToString(Singleton<PlayerData>.Instance.GetReliveTime());
        RelivePriceLabel.text = Singleton<PlayerData>.Instance.boss.GetRelivePrice() + "";
    }

    /// <summary>
    /// 战斗时间到，结算（神兽已被击杀时已结算）
    /// </summary>
    void TimeUp()
    {
        if (Singleton<GameManager>.Instance.EnemyList[0].isDie) return;
        LosePanel.SetActive(false);
        Singleton<GameManager>.Instance.Scene.gameScenePanel.GameWin();
        Singleton<GameManager>.Instance.StoryPause();
        Singleton<GameManager>.Instance.Scene.gameScenePanel.WorldBossGameWin(Singleton<PlayerData>.Instance.boss.GetSumHurt(), Singleton<PlayerData>.Instance.boss.GetMaxHurt());
    }

    void Relive()
    {
        LosePanel.SetActive(false);
        Singleton<GameManager>.Instance.Scene.gameScenePanel.WorldBossSetReLive();
        Singleton<GameManager>.Instance.Revive();
        Singleton<GameManager>.Instance.StoryContinue();
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "ReliveBtn":
                if (Singleton<PlayerData>.Instance.UseDaimond(Singleton<PlayerData>.Instance.boss.GetRelivePrice()))
                {
                    Singleton<PlayerData>.Instance.boss.Relive();
                    Singleton<PlayerData>.Instance.Resetrelivetime();
                    Singleton<BatNet>.Instance.SavePlayerData();
                    Relive();
                }
                else
                {
                    TipTools.ShowDailog("钻石不足，无法复活，是否充值？", true, ToRechargeStorePanel, CancelRecharge, null, true);
                }
                break;
            case "LeaveBtn":
                UILoading.LoadingTo("WorldMap");
                break;
        }
    }

    void ToRechargeStorePanel()
    {
        GameObject RechargeStorePanel = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform);
        RechargeStorePanel.GetComponent<UIRechargeStorePanel>().Init(null, true);
    }

    void CancelRecharge()
    {
    }
}
