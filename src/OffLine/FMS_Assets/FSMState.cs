/*
 * Base for one screen in the world-map state machine. It owns a table from Transition to target
 * state id, and its RunState is a step machine driven by the int state field. Subclasses create
 * their panel in RunState, keep it in gameObject, and give ProcBack to the panel as its close
 * callback. ProcBack returns the map to the world map, destroys the panel and resets the step to
 * INIT, so the next visit builds the panel again. ArenaPanelState spends one call moving from INIT
 * to LOADING and creates its panel on the call after that.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class FSMState
{
    //扩展了基本框架，此对象指向了之前建立的FSMID对象
    protected FSMStateID stateID;
    //以一个整型来标识当前状态，减少Switch的嵌套
    protected int state;

    protected WorldMapFSM world;
    //用于标识当前状态
    protected const int INIT = 0;
    protected const int RUN = 1;
    protected const int LOADING = 2;
    protected const int WAITCON = 9;
    protected GameObject gameObject;

    //任何状态中都必须实现这个方法
    public abstract void RunState();

    public FSMStateID ID { get { return stateID; } }

    //从地图返回到主界面
    public void ProcBack()
    {
        world.PerformTransition(Transition.ToWorldMap);
        GameObject.Destroy(gameObject);
        state = INIT;
    }

    //保存所有可能的转换条件，若前条件成立则转换到对应的状态
    protected Dictionary<Transition, FSMStateID> map = new Dictionary<Transition, FSMStateID>();

    //用于向链表中，插入新转换条件
    public void AddTransition(Transition transition, FSMStateID id)
    {
        if (transition == Transition.None || id == FSMStateID.None)
        {
            Debug.LogWarning("FSMState : Null transition not allowed");
            return;
        }

        // Each transition has one target; adding an existing transition again keeps the old target
        // and only logs a warning.
        if (map.ContainsKey(transition))
        {
            Debug.LogWarning("FSMState ERROR: transition is already inside the map");
            return;
        }

        map.Add(transition, id);
    }

    public void DeleteTransition(Transition trans)
    {
        if (trans == Transition.None)
        {
            Debug.LogError("FSMState ERROR: NullTransition is not allowed");
            return;
        }

        if (map.ContainsKey(trans))
        {
            map.Remove(trans);
            return;
        }

        Debug.LogError("FSMState ERROR: Transition passed was not on this State’s List");
    }

    public FSMStateID GetOutputState(Transition trans)
    {
        if (trans == Transition.None)
        {
            Debug.LogError("FSMState ERROR: NullTransition is not allowed");
            return FSMStateID.None;
        }

        // Check if the currentState has the transition passed as argument
        if (map.ContainsKey(trans))
        {
            return map[trans];
        }

        // An unknown transition gives None, and PerformTransition treats None as staying put.
        return FSMStateID.None;
    }
}

public class ArenaPanelState : FSMState
{
    UIArenaPanel ui;

    ArenaRankData ard;

    public ArenaPanelState(WorldMapFSM w)
    {
        world = w;
        stateID = FSMStateID.ArenaPanel;

    }

    public override void RunState()
    {
        switch (state)
        {
            case INIT:
                state = LOADING;
                break;
            case LOADING:
                gameObject = PrefabManager.instance.CreateObject("ArenaPanel", world.GetUIRoot());
                ui = gameObject.GetComponent<UIArenaPanel>();
                ui.Init(ProcBack);
                state = RUN;
                break;
        }
    }
}
