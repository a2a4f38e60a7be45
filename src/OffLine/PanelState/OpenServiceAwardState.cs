using UnityEngine;

public class OpenServiceAwardState : FSMState
{
    UIOpenServiceAward ui;

    int rank;
    int count;

    public OpenServiceAwardState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.OpenServiceAward;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                //冲级排名
                Singleton<BatNet>.Instance.GetPlayerRank(GetPlayerRank, PlayerData.Instance.selfData.GetLv());
                state = WAITCON;
                break;
            case LOADING:
                gameObject = PrefabManager.instance.CreateObject("OpenServiceAward", world.GetUIRoot());
                ui = gameObject.GetComponent<UIOpenServiceAward>();
                ui.Init(ReProc, rank, count);
                state = RUN;
                break;
        }
    }

    void GetPlayerRank(ResponsePackage rp)
    {
        rank = rp.GetResData<OnPlayerRank>().rank;
        //累计消费活动期间的钻石消费
        PartyTime time = PlayerData.Instance.serverData.aggregateConsumption;
        if (time == null)
        {
            count = 0;
            state = LOADING;
            return;
        }
        Singleton<BatNet>.Instance.GetAllUseDiamond(GetAllUseDiamond, time.startTime, time.endingTime);
    }

    void GetAllUseDiamond(ResponsePackage rp)
    {
        count = rp.GetResData<AllUseDiamondData>().useCount;
        state = LOADING;
    }

    public void ReProc()
    {
        BatNet.Instance.SavePlayerData();
        ProcBack();
    }
}
