using UnityEngine;

public class RankPanelState : FSMState
{
    UIRankPanel ui;

    RankData rd;
    BossRankData brd;
    ArenaRankData ard;

    public RankPanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.RankPanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                //战力榜、伤害榜、竞技场榜依次请求
                Singleton<BatNet>.Instance.GetRank(GetRank, PlayerData.Instance.GetSelfDataBattleNum());
                state = WAITCON;
                break;
            case LOADING:
                gameObject = PrefabManager.instance.CreateObject("RankPanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UIRankPanel>();
                ui.Init(ProcBack, rd, brd, ard);
                state = RUN;
                break;
        }
    }

    void GetRank(ResponsePackage rp)
    {
        rd = rp.GetResData<RankData>();
        Singleton<BatNet>.Instance.GetBossRank(GetBossRank);
    }

    void GetBossRank(ResponsePackage rp)
    {
        brd = rp.GetResData<BossRankData>();
        Singleton<BatNet>.Instance.GetArenaRank(GetArenaRank, 1, 50);
    }

    void GetArenaRank(ResponsePackage rp)
    {
        ard = rp.GetResData<ArenaRankData>();
        state = LOADING;
    }
}
