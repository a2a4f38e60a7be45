using UnityEngine;

public class WorldMapState : FSMState
{
    WorldMapView view;

    public WorldMapState(WorldMapFSM w, WorldMapView v)
    {
        world = w;
        stateID = FSMStateID.WorldMap;
        view = v;
        view.Show(ToTrans);
        //世界地图在Start中已刷新
        state = RUN;
    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                //从界面返回后刷新金币、钻石、红点等
                view.Refresh();
                state = RUN;
                break;
        }
    }

    void ToTrans(Transition trans)
    {
        if (GetOutputState(trans) == FSMStateID.None)
        {
            return;
        }
        world.PerformTransition(trans);
        state = INIT;
    }
}
