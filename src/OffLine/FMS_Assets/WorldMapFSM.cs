using UnityEngine;

public class WorldMapFSM : FSM
{
    public WorldMapView worldMapView;
    public Transform UIRoot;

    //界面都创建在UIRoot下
    public Transform GetUIRoot()
    {
        return UIRoot;
    }

    protected override void Initialize()
    {
        WorldMapState worldMap = new WorldMapState(this, worldMapView);
        AddFSMState(worldMap);

        ExercisesState exercises = new ExercisesState(this);
        PlayerPanelState player = new PlayerPanelState(this);
        SkillsPanelState skills = new SkillsPanelState(this);
        player.AddTransition(Transition.ToExercises, FSMStateID.Exercises);
        skills.AddTransition(Transition.ToExercises, FSMStateID.Exercises);

        AddPanelState(worldMap, Transition.ToExercises, exercises);
        AddPanelState(worldMap, Transition.ToLuckDraw, new LuckDrawState(this));
        AddPanelState(worldMap, Transition.ToSkillsPanel, skills);
        AddPanelState(worldMap, Transition.ToEquipPanel, new EquipPanelState(this));
        AddPanelState(worldMap, Transition.ToPlayerPanel, player);
        AddPanelState(worldMap, Transition.ToMercenaryPanel, new MercenaryPanelState(this));
        AddPanelState(worldMap, Transition.ToForgePanel, new ForgeState(this));
        AddPanelState(worldMap, Transition.ToGameAchievement, new GameAchievementState(this));
        AddPanelState(worldMap, Transition.ToTaskPanel, new TaskPanelState(this));
        AddPanelState(worldMap, Transition.ToEnergyPanel, new EnergyPanelState(this));
        AddPanelState(worldMap, Transition.ToShopPanel, new ShopPanelState(this));
        AddPanelState(worldMap, Transition.ToSettingPanel, new SettingPanelState(this));
        AddPanelState(worldMap, Transition.ToEmailPanel, new EmailPanelState(this));
        AddPanelState(worldMap, Transition.ToPechargeStorePanel, new PechargeStorePanelState(this));
        AddPanelState(worldMap, Transition.ToFightingSpirit, new FightingSpiritState(this));
        AddPanelState(worldMap, Transition.ToInternalForce, new InternalForceState(this));
        AddPanelState(worldMap, Transition.ToBattlePanel, new BattlePanelState(this));
        AddPanelState(worldMap, Transition.ToInstanceZones, new InstanceZonesState(this));
        AddPanelState(worldMap, Transition.ToArenaPanel, new ArenaPanelState(this));
        AddPanelState(worldMap, Transition.ToSignRewardPanel, new SignRewardPanelState(this));
        AddPanelState(worldMap, Transition.ToMercenaryShop, new MercenaryShopState(this));
        AddPanelState(worldMap, Transition.ToOpenServiceAward, new OpenServiceAwardState(this));
        AddPanelState(worldMap, Transition.ToRankPanel, new RankPanelState(this));
        AddPanelState(worldMap, Transition.ToFruitLuckDraw, new FruitLuckDrawState(this));
    }

    //世界地图经trans进入界面，界面返回世界地图
    void AddPanelState(FSMState worldMap, Transition trans, FSMState panel)
    {
        worldMap.AddTransition(trans, panel.ID);
        panel.AddTransition(Transition.ToWorldMap, FSMStateID.WorldMap);
        AddFSMState(panel);
    }

    protected override void FSMUpdate()
    {
        CurrentState.RunState();
    }
}
