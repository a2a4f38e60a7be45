using System.Collections.Generic;
using UnityEngine;

public class SignRewardPanelState : FSMState
{
    UISignRewardPanel ui;

    public SignRewardPanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.SignRewardPanel;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                //本月的签到奖励第一次打开时从服务器获取(signConfig)
                if (PlayerData.Instance.GetSignInfo().GetRewardList() == null)
                {
                    BatNet.Instance.SignConfig(GetSignConfig);
                    state = WAITCON;
                    break;
                }
                state = LOADING;
                break;
            case LOADING:
                gameObject = PrefabManager.instance.CreateObject("SignRewardPanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UISignRewardPanel>();
                ui.Init(ReProc);
                state = RUN;
                break;
        }
    }

    void GetSignConfig(ResponsePackage rp)
    {
        List<ItemInfo> list = new List<ItemInfo>();
        foreach (SignConfigData d in rp.GetResData<List<SignConfigData>>())
        {
            list.Add(new ItemInfo(d.Prop, d.Number, true, true));
        }
        PlayerData.Instance.GetSignInfo().SetRewardList(list);
        state = LOADING;
    }

    public void ReProc()
    {
        BatNet.Instance.SavePlayerData();
        ProcBack();
    }
}
