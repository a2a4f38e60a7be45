/*
 * Runs one side-scrolling battle level. Awake loads the level config, map prefab, player and skill
 * buttons, and creates every monster and attack effect the level may need as inactive pooled
 * objects; Start adds the mercenaries and launches the first wave. Later waves come from
 * BattleList in order: Update starts the next one only when no enemies remain and the player has
 * walked one more camera-width to the right, and until then it widens the camera limit and shows
 * the go prompt. Spawning and effects reuse the first free object in the matching MonsterDict or
 * ATKEffectDict list rather than instantiating during play. Win and Lose share a slow-motion zoom
 * before the result dialog and pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using BehaviorDesigner.Runtime;
using DG.Tweening;

public class SceneManager : MonoBehaviour
{
    public SpawnPool Pool;

    public SpriteRenderer Mask;

    public LevelConfig LvlConfig;

    public UIGameScenePanel gameScenePanel;

    public Transform TouchControls;

    public GameObject EffectFengYin;

    public SkillBtn BtnSkill1;
    public SkillBtn BtnSkill2;
    public SkillBtn BtnSkill3;
    public SkillBtn BtnSkill4;

    /// <summary>
    /// Wave configs of the current level, in the order the map-monster config dictionary yields
    /// them; BattleIndex counts how many of them have been started.
    /// </summary>
    protected IList BattleList;
    /// <summary>
    /// Maps a monster portrait name to its pre-instantiated GameObjects; SpawnMonster draws from
    /// these lists and logs a warning when a list has no free entry.
    /// </summary>
    protected IDictionary MonsterDict;

    private int KillCount = 0;
    protected int MaxHurt = 0;

    /// <summary>
    /// Maps an effect name (a portrait or player prefix, an underscore, then an attack state) to
    /// pooled inactive instances; GenerateAtkEffect fills it and ShowAtkEffect and ShowRandomSkill
    /// take the first inactive entry.
    /// </summary>
    private IDictionary ATKEffectDict = new Dictionary<string, IList>();

    protected CameraFollow cameraFollow;
    /// <summary>
    /// Width between the camera's initial horizontal limits, measured once in Start; each wave
    /// trigger lies one such width further right than the previous one.
    /// </summary>
    protected float cameraRange;
    protected int BattleIndex = 0;

    /// <summary>
    /// True while a wave coroutine runs; UpdateBattle does nothing meanwhile, and the coroutine
    /// stops at its next spawn if this is cleared.
    /// </summary>
    protected bool isGenerating = false;

    public bool isDarkKing = false;

    #region Unity 函数
    /// <summary>
    /// GameManager is initialised first, and LvlConfig must be assigned before InitMonsterSpawner,
    /// which filters waves by the field rather than by its argument.
    /// </summary>
    public virtual void Awake()
    {
        Singleton<GameManager>.Instance.Init(this, GameManager.EGameType.Normal);
        LvlConfig = GameDB.GetLevelConfig(Singleton<GameManager>.Instance.LvlID);
        InitMap(LvlConfig);
        GenerateRole();
        InitSkillBtn();
        InitMonsterSpawner(LvlConfig);
    }

    public virtual void Start()
    {
        GenerateMer();
        // The first wave starts here without the player-position check that UpdateBattle applies
        // to later waves.
        if (BattleList.Count > 0)
        {
            StartCoroutine(GenerateMonster(BattleList[0] as BattleMonsterConfig));
            BattleIndex++;
        }
        cameraFollow = Camera.main.GetComponent<CameraFollow>();

        // Read before UpdateBattle or SpawnMonster move maxXAndY, so this stays the original view
        // width and the wave spacing does not drift.
        cameraRange = cameraFollow.maxXAndY.x - cameraFollow.minXAndY.x;
        cameraFollow.SetCheckMargin(true);

        AudioTools.instance.GetAudioManager().PlayBGM("SceneBG", true);
    }
#endregion

#region 加载
    //地图加载
    protected void InitMap(LevelConfig levelcfg)
    {
        // A null config leaves the map bounds unchanged and loads no map; a missing prefab only
        // skips the map instance.
        if (levelcfg != null)
        {
            Singleton<GameManager>.Instance.MapTop = levelcfg.BoundTop;
            Singleton<GameManager>.Instance.MapBottom = levelcfg.BoundBottom;

            GameObject map = LoadResource.GetResource<GameObject>("Prefab/BattleSecne/" + levelcfg.SceneName);
            if (map != null)
            {
                GameObject mapInstance = GameObject.Instantiate(map);
                mapInstance.transform.SetParent(this.transform);
            }
        }
    }

    //技能按钮
    protected virtual void InitSkillBtn()
    {
        // Entry n of the battle skill list goes to button n; an ID of 0 leaves that button in its
        // current state, and a fifth entry ends the loop, so at most four buttons are set.
        int count = 1;
        foreach (int skillID in Singleton<PlayerData>.Instance.selfData.BattleUsedSkillList)
        {
            if (count == 1)
            {
                if (skillID != 0)
                {
                    BtnSkill1.Init(skillID);
                    BtnSkill1.gameObject.SetActive(true);
                }
            }
            else if (count == 2)
            {
                if (skillID != 0)
                {
                    BtnSkill2.Init(skillID);
                    BtnSkill2.gameObject.SetActive(true);
                }
            }
            else if (count == 3)
            {
                if (skillID != 0)
                {
                    BtnSkill3.Init(skillID);
                    BtnSkill3.gameObject.SetActive(true);
                }
            }
            else if (count == 4)
            {
                if (skillID != 0)
                {
                    BtnSkill4.Init(skillID);
                    BtnSkill4.gameObject.SetActive(true);
                }
            }
            else
            {
                return;
            }
            count++;
        }
    }

    public void DoSkill(int idx)
    {
        // Indices outside 1 to 4 do nothing.
        if(idx == 1)
        {
            BtnSkill1.DoSkill();
        }
        else if (idx == 2)
        {
            BtnSkill2.DoSkill();
        }
        else if (idx == 3)
        {
            BtnSkill3.DoSkill();
        }
        else if(idx == 4)
        {
            BtnSkill4.DoSkill();
        }
    }

    public bool isSkillEnable(int idx)
    {
        SkillBtn skillbtn;
        // Indices 1 to 3 pick that button and any other value, such as 0 or 5, falls through to
        // button 4.
        if (idx == 1)
        {
            skillbtn = BtnSkill1;
        }
        else if (idx == 2)
        {
            skillbtn = BtnSkill2;
        }
        else if (idx == 3)
        {
            skillbtn = BtnSkill3;
        }
        else
        {
            skillbtn = BtnSkill4;
        }

        // A skill counts as usable only when its button is shown and its touch button reports
        // activated.
        if(skillbtn.gameObject.activeSelf && skillbtn.TouchButton.activated)
        {
            return true;
        }

        return false;
    }

    public void ReStartSkillCD()
    {
        BtnSkill1.ReStartCD();
        BtnSkill2.ReStartCD();
        BtnSkill3.ReStartCD();
        BtnSkill4.ReStartCD();
    }

    public void SetCurrMP(int mp)
    {
        BtnSkill1.SetCurrentMana(mp);
        BtnSkill2.SetCurrentMana(mp);
        BtnSkill3.SetCurrentMana(mp);
        BtnSkill4.SetCurrentMana(mp);
    }

    public void CleanSkillCD()
    {
        BtnSkill1.CleanCD();
        BtnSkill2.CleanCD();
        BtnSkill3.CleanCD();
        BtnSkill4.CleanCD();
    }
    #endregion

    #region 战斗
    void Update()
    {
        UpdateBattle();
    }

    void FixedUpdate()
    {
        UpdateBattleBar();
    }

    void UpdateBattle()
    {
        if (isGenerating)
        {
            return;
        }

        // Worked example: with minXAndY.x at 0, cameraRange 12 and one wave started (BattleIndex
        // 1), clearing the enemies moves the camera's right limit to x 24 and shows the go prompt;
        // when the player reaches x 24 wave two starts and the next threshold becomes 36.
        if (Singleton<GameManager>.Instance.PlayerCtrl != null && cameraFollow != null)
        {
            if (Singleton<GameManager>.Instance.EnemyList.Count == 0)
            {
                // Once every wave has been started, clearing the enemies triggers nothing further
                // here.
                if (BattleIndex >= BattleList.Count)
                {
                    return;
                }
                else if (Singleton<GameManager>.Instance.PlayerCtrl.GetPosition().x >= cameraFollow.minXAndY.x + cameraRange * (BattleIndex + 1))
                {
                    BattleMonsterConfig monsterID = BattleList[BattleIndex] as BattleMonsterConfig;
                    // Advanced before the coroutine starts, so GenerateMonster's boss check
                    // already sees the new index.
                    BattleIndex++;
                    StartCoroutine(GenerateMonster(monsterID));
                    gameScenePanel.ShowGoGoGO(false);
                    gameScenePanel.ShowEnemyWaring(true, true);
                }
                else
                {
                    cameraFollow.maxXAndY = cameraFollow.minXAndY + new Vector2(cameraRange * (BattleIndex + 1), 0);
                    gameScenePanel.ShowGoGoGO(true);
                }
            }
        }
    }
#endregion

#region 生成角色
    //初始化怪物池
    public void InitMonsterSpawner(LevelConfig config)
    {
        // Pools are sized to the largest count of each portrait in any single wave of this level,
        // not the total. Example: portrait P appearing 3 times in wave one and 5 times in wave two
        // gets 5 instances, reused as earlier ones are freed.
        BattleList = new List<BattleMonsterConfig>();
        MonsterDict = new Dictionary<string, IList>();

        // Portrait name to the highest per-wave count seen so far; a first sighting adds the
        // entry, later ones only raise it.
        IDictionary dic = new Dictionary<string, int>();

        Dictionary<int, ConfigBase> mapConfigs = GameDB.GetBattleMapMonsterConfigs();
        foreach (BattleMonsterConfig monsterConfig in mapConfigs.Values)
        {
            if (monsterConfig.LevelID == LvlConfig._id)
            {
                BattleList.Add(monsterConfig);
                var counts = monsterConfig.GetEnemyCountDict();
                foreach (string portrait in counts.Keys)
                {
                    //统计同种怪物谁生成最多
                    if (dic.Contains(portrait))
                    {
                        if ((int)dic[portrait] < (int)counts[portrait])
                        {
                            dic[portrait] = counts[portrait];
                        }
                    }
                    else
                    {
                        dic.Add(portrait, counts[portrait]);
                    }
                }
            }
        }
        //生成 怪物
        foreach (string key in dic.Keys)
        {
            IList go = new List<GameObject>();

            for (int i = 0; i < (int)dic[key]; i++)
            {
                go.Add(GenerateMonster(key));
            }

            MonsterDict.Add(key, go);

            // Enemy attack effects are pooled with the same per-portrait count.
            GenerateEnemyAtkEffect(key, (int)dic[key]);
        }
    }

    /// <summary>
    /// EnemyIDValue and EnemyNumbValue are parallel lists read with 1-based indices: entry i names
    /// a monster config and how many of it to spawn. The coroutine body runs up to its first yield
    /// inside StartCoroutine, so the first monster appears in the same frame the wave starts.
    /// </summary>
    private IEnumerator GenerateMonster(BattleMonsterConfig bmc)
    {
        isGenerating = true;

        for (int i = 1; i <= bmc.EnemyIDValue.ListCount(); i++)
        {
            MonsterConfig monsterConfg = GameDB.GetMonsterConfig((int)bmc.EnemyIDValue.GetValue(i));
            bool isBoss = false;
            for (int j = 0; j < bmc.EnemyNumbValue.GetValue(i); j++)
            {
                // Clearing isGenerating from outside cancels the rest of the wave at the next
                // spawn.
                if(isGenerating == false)
                {
                    yield break;
                }
                // Boss only when BattleIndex has reached the number of waves and this is the last
                // monster entry of the wave; every copy of that entry from then on is flagged, the
                // force bar is set and the boss music starts.
                if(BattleIndex == BattleList.Count && i == bmc.EnemyIDValue.ListCount())
                {
                    isBoss = true;
                    gameScenePanel.SetForceBar(monsterConfg.ForceLv, monsterConfg.SLength, monsterConfg.PLength);
                    AudioTools.instance.GetAudioManager().PlayBGM("ShowBoss", true);
                }
                SpawnMonster(monsterConfg, bmc.EnemyLvl, isBoss);
                // Spawns 0, 5, 10 and so on are followed by a 5 second pause and the others by 0.1
                // seconds. Example with 7 copies: spawn, wait 5 s, spawns 1 to 4 at 0.1 s steps,
                // spawn 5, wait 5 s, spawn 6.
                if (j % 5 == 0)
                {
                    yield return new WaitForSeconds(5f);
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
        isGenerating = false;
    }

    protected void GenerateRole()
    {
        string prefab = "";
        // The role ID picks the girl or man prefab; the same prefix is used for the player's
        // effect names.
        if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId() == (int)GameConfig.WOMAN_PLAYER)
        {
            prefab = "PlayerGirl"; 
        }
        else
        {
            prefab = "PlayerMan"; 
        }
        GameObject Role = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/" + prefab);
        Role = GameObject.Instantiate(Role);
        Role.transform.parent = this.gameObject.transform;
        Role.transform.position = new Vector3(-3, -2, 0);
        ControllerPlayer roleCtrler = Role.GetComponent<ControllerPlayer>();

        if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.Tutorial)
        {
            // Tutorial games drive the player from TutorialData instead of the saved player data.
            roleCtrler.Init(Singleton<PlayerData>.Instance.TutorialData, ControllerBase.EGroup.Self);
        }
        else
        {
            roleCtrler.Init(Singleton<PlayerData>.Instance.selfData, ControllerBase.EGroup.Self);
        }
        // Registered before the effects are pooled; UpdateBattle and UpdateBattleBar read the
        // position through this reference.
        Singleton<GameManager>.Instance.PlayerCtrl = roleCtrler;

        GeneratePlayerAtkEffect(roleCtrler);
    }

    //生成雇佣兵
    protected virtual void GenerateMer()
    {
        MercenarInfo[] mercenarInfos = null;
        // PK games take the arena mercenary lineup; all other modes use the current lineup.
        if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.PK)
        {
            mercenarInfos = Singleton<PlayerData>.Instance.selfData.GetArenaCurrentMercenar();
        }
        else
        {
            mercenarInfos = Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar();
        }

        int count = 1;
        foreach (MercenarInfo info in mercenarInfos)
        {
            // Null slots are skipped entirely, including effect pooling, and do not advance count.
            if (info == null) continue;

            // A boss-type mercenary is created hidden, stored as MerBossCtrl and does not use one
            // of the two field slots.
            if (info.GetMercanarType() == MercenarType.BOSS)
            {//头目
                GameObject go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/" + info.GetPortrait());
                go = GameObject.Instantiate(go);
                go.transform.parent = this.gameObject.transform;
                ControllerEnemy ctrl = go.GetComponent<ControllerEnemy>();
                ctrl.Init(info, ControllerBase.EGroup.Self, ControllerEnemy.EMerType.Boss);
                go.SetActive(false);

                Singleton<GameManager>.Instance.MerBossCtrl = ctrl;
            }
            else if (count <= 2)
            {
                GameObject go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/" + info.GetPortrait());
                go = GameObject.Instantiate(go);
                // The behaviour tree is attached before Init and before the object is placed under
                // this scene.
                SetGameAI(go, info);
                go.transform.parent = this.gameObject.transform;
                ControllerEnemy ctrl = go.GetComponent<ControllerEnemy>();
                // The first field mercenary stands at (-7, 0) as Mer1 and the second at (-7, -4)
                // as Mer2; further non-boss mercenaries are not instantiated.
                if (count == 1)
                {
                    go.transform.position = new Vector3(-7, 0, 0);

                    ctrl.Init(info, ControllerBase.EGroup.Self, ControllerEnemy.EMerType.Mer1);
                }
                else
                {
                    go.transform.position = new Vector3(-7, -4, 0);
                    ctrl.Init(info, ControllerBase.EGroup.Self, ControllerEnemy.EMerType.Mer2);
                }
                ctrl.SetLookAt(true);
                Singleton<GameManager>.Instance.MerList.Add(ctrl);
                count++;
            }

            // Effects are pooled for every non-null mercenary, including ones that were not
            // spawned.
            GenerateMerAtkEffect(info.GetPortrait());
        }
    }

    public void SpawnMonster(MonsterConfig config, int lvl, bool isBoss)
    {
        // Takes the first pooled instance of this portrait that is inactive or marked
        // isRecoveryed, reinitialises it as an enemy and places it just off screen.
        if (MonsterDict.Contains(config.Portrait))
        {
            IList monsterList = (IList)MonsterDict[config.Portrait];
            //遍历怪物列表中可用的怪
            foreach (GameObject go in monsterList)
            {
                ControllerEnemy ctrl = go.GetComponent<ControllerEnemy>();
                if (!go.activeSelf || ctrl.isRecoveryed == true)
                {
                    go.SetActive(true);

                    ctrl.Init(config._id, lvl, ControllerBase.EGroup.Enemy);

                    // World x of the left and right edges of the current view.
                    float minVX = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0)).x;
                    float maxVX = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0)).x;

                    var list = new List<int> { -1, 1 };

                    // Side is chosen at random. Example: with the view spanning x 0 to 12, a left
                    // spawn lands between -7 and -3 and a right spawn between 15 and 19, with y
                    // anywhere inside the map bounds.
                    if (Utils.RandomNumb(list) < 0)
                    {
                        go.transform.position = new Vector3(Random.Range(minVX - 7, minVX - 3), Random.Range(Singleton<GameManager>.Instance.MapBottom, Singleton<GameManager>.Instance.MapTop), 0);
                    }
                    else
                    {
                        go.transform.position = new Vector3(Random.Range(maxVX + 3, maxVX + 7), Random.Range(Singleton<GameManager>.Instance.MapBottom, Singleton<GameManager>.Instance.MapTop), 0);
                    }

                    // This portrait ignores the random placement: it stands 6 units right of the
                    // view at y -3.9, the camera's right limit grows by 7 and isDarkKing is set.
                    if(config.Portrait == "210Dark king")
                    {
                        go.transform.position = new Vector3(maxVX + 6, -3.9f, 0f);
                        cameraFollow.maxXAndY += new Vector2(7, 0);

                        isDarkKing = true;
                    }

                    if (isBoss)
                    {
                        ctrl.SetBoss();
                    }
                    // Adding to EnemyList is what UpdateBattle waits on to become empty before the
                    // next wave.
                    Singleton<GameManager>.Instance.EnemyList.Add(go.GetComponent<ControllerBase>());
                    return;
                }
            }

            // Every instance of this portrait is in use, so nothing spawns.
            Debug.LogWarning("The monster spawner is overflow,name is " + config.Portrait);
        }
        else
        {
            Debug.LogWarning("The monster spawner is no " + config.Portrait);
        }
    }

    public GameObject GenerateMonster(string name)
    {
        // Pool entries start inactive under this scene object; SpawnMonster activates them.
        GameObject go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/" + name);
        go = GameObject.Instantiate(go);
        go.transform.parent = this.gameObject.transform;
        go.SetActive(false);
        return go;
    }

    protected void GenerateEnemyAtkEffect(string name, int count)
    {
        // These two portraits get two basic-attack effects per monster instance; for example 3
        // instances pool 6.
        if (name == "8Tiger army" || name == "22Elf arrow")
        {
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.ATK1, count * 2);
        }
        else
        {
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.ATK1, count);
        }

        // This portrait gets three Skill1 effects per instance; all other skill effects are one
        // per instance.
        if (name == "205Zombie king")
        {
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill1, count * 3);
        }
        else
        {
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill1, count);
        }
        GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill2, count);
        GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill3, count);
    }

    protected virtual void GeneratePlayerAtkEffect(ControllerPlayer player)
    {
        // The girl gets a fixed basic-attack set, and the man gets ATK1 to ATK5, one each.
        if (player is ControllerGirl)
        {
            GenerateAtkEffect("PlayerGirl_AtkSmall", 4);
            GenerateAtkEffect("PlayerGirl_Attack", 1);
            GenerateAtkEffect("PlayerGirl_Tornado", 2);

            // Only skills in the four battle slots are pooled; Skill3 for the girl and Skill9 for
            // the man also pool their extra sub-effects.
            for (int i = 0; i < 4; i++)
            {
                SkillInfo skillinfo = player.GetRoleData().GetBattleSkillByIdx(i);
                if (skillinfo != null)
                {
                    string name = "PlayerGirl_" + skillinfo.GetRoleAskillConfig().SkillNumb;
                    GenerateAtkEffect(name, 1);
                    if (name == "PlayerGirl_Skill3")
                    {
                        GenerateAtkEffect("PlayerGirl_Blizzard", 10);
                    }
                    else if(name == "PlayerGirl_Skill7")
                    {
                        GenerateAtkEffect("PlayerGirl_TornadoBig", 1);
                    }

                }
            }
            // Skill10 is pooled whatever skills are equipped.
            GenerateAtkEffect("PlayerGirl_" + ActiveSkillConfig.Skill10, 1);
        }
        else
        {
            GenerateAtkEffect("PlayerMan_" + ActiveSkillConfig.ATK1, 1);
            GenerateAtkEffect("PlayerMan_" + ActiveSkillConfig.ATK2, 1);
            GenerateAtkEffect("PlayerMan_" + ActiveSkillConfig.ATK3, 1);
            GenerateAtkEffect("PlayerMan_" + ActiveSkillConfig.ATK4, 1);
            GenerateAtkEffect("PlayerMan_" + ActiveSkillConfig.ATK5, 1);

            for (int i = 0; i < 4; i++)
            {
                SkillInfo skillinfo = player.GetRoleData().GetBattleSkillByIdx(i);
                if (skillinfo != null)
                {
                    string name = "PlayerMan_" + skillinfo.GetRoleAskillConfig().SkillNumb;
                    GenerateAtkEffect(name, 1);
                    if (name == "PlayerMan_Skill9")
                    {
                        GenerateAtkEffect("PlayerMan_Skill9_2", 8);
                    }
                }
            }
            GenerateAtkEffect("PlayerMan_" + ActiveSkillConfig.Skill10, 1);
        }
    }

    protected virtual void GeneratePlayerAtkEffect(string name)
    {
        // Pools every skill of the named player prefab regardless of which are equipped; unknown
        // names pool nothing.
        if(name == "PlayerGirl")
        {
            GenerateAtkEffect("PlayerGirl_AtkSmall", 4);
            GenerateAtkEffect("PlayerGirl_Attack", 1);
            GenerateAtkEffect("PlayerGirl_Tornado", 2);
            GenerateAtkEffect("PlayerGirl_TornadoBig", 1);
            GenerateAtkEffect("PlayerGirl_Blizzard", 10);

            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill1, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill2, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill3, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill4, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill5, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill6, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill7, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill8, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill9, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill10, 1);
        }
        else if(name == "PlayerMan")
        {
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.ATK1, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.ATK2, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.ATK3, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.ATK4, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.ATK5, 1);

            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill1, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill2, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill3, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill4, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill5, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill6, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill7, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill8, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill9, 1);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill9 + "_2", 8);
            GenerateAtkEffect(name + "_" + ActiveSkillConfig.Skill10, 1);
        }
    }

    protected void GenerateMerAtkEffect(string name)
    {
        // Each of the four blocks adds one instance when the prefab exists, appending to an
        // existing list or creating a new one, which matches GenerateAtkEffect(name, 1). Two
        // mercenaries sharing a portrait therefore pool two of each effect.
        string atkname = name + "_" + ActiveSkillConfig.ATK1;
        GameObject go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Effect/" + atkname);
        if (go != null)
        {
            if (ATKEffectDict.Contains(atkname))
            {
                GameObject effect = GameObject.Instantiate(go);
                effect.transform.parent = this.gameObject.transform;
                effect.SetActive(false);
                IList list = (IList)ATKEffectDict[atkname];
                list.Add(effect);
            }
            else
            {
                GenerateAtkEffect(atkname, 1);
            }
        }

        string skill1name = name + "_" + ActiveSkillConfig.Skill1;
        go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Effect/" + skill1name);
        if (go != null)
        {
            if (ATKEffectDict.Contains(skill1name))
            {
                GameObject effect = GameObject.Instantiate(go);
                effect.transform.parent = this.gameObject.transform;
                effect.SetActive(false);
                IList list = (IList)ATKEffectDict[skill1name];
                list.Add(effect);
            }
            else
            {
                GenerateAtkEffect(skill1name, 1);
            }
        }

        string skill2name = name + "_" + ActiveSkillConfig.Skill2;
        go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Effect/" + skill2name);
        if (go != null)
        {
            if (ATKEffectDict.Contains(skill2name))
            {
                GameObject effect = GameObject.Instantiate(go);
                effect.transform.parent = this.gameObject.transform;
                effect.SetActive(false);
                IList list = (IList)ATKEffectDict[skill2name];
                list.Add(effect);
            }
            else
            {
                GenerateAtkEffect(skill2name, 1);
            }
        }

        string skill3name = name + "_" + ActiveSkillConfig.Skill3;
        go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Effect/" + skill3name);
        if (go != null)
        {
            if (ATKEffectDict.Contains(skill3name))
            {
                GameObject effect = GameObject.Instantiate(go);
                effect.transform.parent = this.gameObject.transform;
                effect.SetActive(false);
                IList list = (IList)ATKEffectDict[skill3name];
                list.Add(effect);
            }
            else
            {
                GenerateAtkEffect(skill3name, 1);
            }
        }
    }

    public void GenerateAtkEffect(string name, int count)
    {
        // Missing prefabs are skipped silently, so effect names without an asset simply never
        // show.
        GameObject go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Effect/" + name);
        if (go == null)
        {
            return;
        }

        // Repeated calls with the same name append count more instances; a new name with count 0
        // registers an empty list.
        if (ATKEffectDict.Contains(name))
        {
            IList list = (IList)ATKEffectDict[name];
            for (int i = 0; i < count; i++)
            {
                GameObject effect = GameObject.Instantiate(go);
                effect.transform.parent = this.gameObject.transform;
                effect.SetActive(false);
                list.Add(effect);
            }
        }
        else
        {
            IList list = new List<GameObject>();
            for (int i = 0; i < count; i++)
            {
                GameObject effect = GameObject.Instantiate(go);
                effect.transform.parent = this.gameObject.transform;
                effect.SetActive(false);
                list.Add(effect);
            }
            ATKEffectDict.Add(name, list);
        }
    }
    #endregion

    #region (技能)攻击
    public void ShowAtkEffect(ControllerBase ctrl,string skillName = null,float yOffset = 0.0f)
    {
        // Without an explicit name the effect key is the attacker's portrait plus its current
        // attack state.
        if (skillName == null)
        {
            skillName = ctrl.AttrInfo.GetPortrait() + "_" + ctrl.CurrAtkState;
        }
        if (ATKEffectDict.Contains(skillName))
        {          
            IList list = (IList)ATKEffectDict[skillName];
            foreach (GameObject go in list)
            {
                // Uses the first inactive instance placed at the attacker's position, raised by
                // yOffset; if every instance is active the effect is not shown.
                if (!go.activeSelf)
                {
                    go.transform.position = ctrl.transform.position + new Vector3(0, yOffset, 0);
                    go.SetActive(true);
                    EffectController effect = go.GetComponent<EffectController>();
                    // An instance without EffectController is still activated and the search moves
                    // on, so only an instance with one ends the call.
                    if (effect != null)
                    {
                        if (skillName == "PlayerMan_Skill6")
                        {
                            effect.Init(ctrl, ctrl.CurrAtkState, 0.55f, 0.65f, 100);
                        }
                        else if (skillName == "PlayerMan_Skill1" || skillName == "PlayerMan_Skill2" || skillName == "PlayerMan_Skill5" || skillName == "PlayerMan_Skill7"
                          || skillName == "PlayerGirl_Skill1" || skillName == "PlayerGirl_Skill5")
                        {
                            effect.Init(ctrl, ctrl.CurrAtkState, true);
                        }
                        else
                        {
                            effect.Init(ctrl, ctrl.CurrAtkState, false);
                        }
                        return;
                    }
                }
            }
        }
    }

    public void ShowRandomSkill(ControllerBase ctrl,string skillName,Vector2 pos = new Vector2(),string state = null)
    {
        if (ATKEffectDict.Contains(skillName))
        {
            IList list = (IList)ATKEffectDict[skillName];
            foreach (GameObject go in list)
            {
                if (!go.activeSelf)
                {
                    EffectController effect = go.GetComponent<EffectController>();
                    if (effect != null)
                    {
                        // Depth from the camera to this scene, used so the viewport edges are
                        // measured in the scene's plane.
                        float dist = (transform.position - Camera.main.transform.position).z;
                        float minVX = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, dist)).x;
                        float maxVX = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, dist)).x;
                        // A zero position means random placement inside the view, kept 1 unit from
                        // each side and 0.5 from the map's top and bottom bounds.
                        if (pos == Vector2.zero)
                        {
                            go.transform.position = new Vector3(Random.Range(minVX + 1.0f, maxVX - 1.0f), Random.Range(Singleton<GameManager>.Instance.MapBottom + 0.5f, Singleton<GameManager>.Instance.MapTop - 0.5f), 0);
                        }
                        else
                        {
                            go.transform.position = new Vector3(pos.x, pos.y,0.0f);
                        }
                        go.SetActive(true);
                        // An explicit state overrides the caster's current attack state in the
                        // effect's Init.
                        if (state == null)
                        {
                            effect.Init(ctrl, ctrl.CurrAtkState, false);
                        }
                        else
                        {
                            effect.Init(ctrl, state, false);
                        }
                        return;
                    }
                }
            }
        }
    }

    public void ShowHurt2(Vector2 pos, bool fromLeft)
    {
        // A position of exactly (100, 100) makes the call do nothing.
        if (pos == new Vector2(100, 100))
        {
            return;
        }

        // Taken from the pool of the scene registered in GameManager, then jittered up to 0.5
        // units in x and y with a random spin about the y axis.
        Transform instance = Singleton<GameManager>.Instance.Scene.Pool.Spawn("hurt");
        instance.transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
        instance.position = new Vector3(Random.Range(pos.x - 0.5f, pos.x + 0.5f), Random.Range(pos.y - 0.5f, pos.y + 0.5f), 0);
        AnimBase anim = instance.GetComponent<AnimBase>();
        anim.Play();
    }

    public void ShowFengYin(float time)
    {
      EffectFengYin.SetActive(true);
      // Invoke runs on scaled time, so the hide is delayed further while Time.timeScale is below
      // 1.
      Invoke("HideFengYin",time);
    }

    void HideFengYin()
    {
        EffectFengYin.SetActive(false);
    }
    #endregion

    #region 大招功能
    public void SpawnEnemy(string ai)
    {

    }
    #endregion

#region 释放
    public void Despawn(Transform instance)
    {
        Pool.Despawn(instance);
    }
#endregion

    IEnumerator Test()
    {
        yield return new WaitForSeconds(1.0f);

        while (true)
        {
            Singleton<GameManager>.Instance.DoAtkAll();

            yield return new WaitForSeconds(1.0f);
        }
    }

    #region 效果函数
    public void ShowMask()
    {
        Mask.DOFade(0.8f, 0.2f);
    }

    public void HideMask()
    {
        Mask.DOFade(0.0f, 1.0f);
    }

    public void SetGameAI(GameObject go, MercenarInfo info)
    {
        // Reuses an existing Behavior component or adds one; StartWhenEnabled is off so the tree
        // does not start on its own when the object is enabled.
        BehaviorDesigner.Runtime.Behavior behavior = go.GetComponent<BehaviorDesigner.Runtime.Behavior>();
        if (behavior == null)
        {
            behavior = go.AddComponent<BehaviorDesigner.Runtime.Behavior>();
        }

        behavior.StartWhenEnabled = false;
        behavior.ResetValuesOnRestart = true;

        // The tree asset is loaded from Resources under AI/Mer_ plus the mercenary's AI name and
        // instantiated, so each mercenary gets its own copy.
        ExternalBehaviorTree ebt = (ExternalBehaviorTree)Instantiate(Resources.Load("AI/Mer_" + info.GetAI()));
        behavior.ExternalBehavior = ebt;
    }

    public void Win()
    {
        (Singleton<GameManager>.Instance.PlayerCtrl as ControllerPlayer).SetAuto(false);
        gameScenePanel.GameWin();

        Singleton<GameManager>.Instance.KillAllEnemy();

        StartEndEffect();
        Invoke("ShowWinDlg", 2.5f);
    }

    public void Lose()
    {
        StartEndEffect();
        // Loss uses the same end effect and delay; its dialog receives the counts in the order
        // kill count then max hurt, the reverse of the win dialog.
        Invoke("ShowLoseDlg", 2.5f);
    }

    protected virtual void ShowWinDlg()
    {
        // Touch input is hidden before the game is paused so the dialog is the only thing that can
        // be used.
        TouchControls.gameObject.SetActive(false);
        gameScenePanel.GameWin(MaxHurt, KillCount);
        Singleton<GameManager>.Instance.Pause();
    }

    protected virtual void ShowLoseDlg()
    {
        TouchControls.gameObject.SetActive(false);
        gameScenePanel.GameOver(KillCount, MaxHurt);
        Singleton<GameManager>.Instance.Pause();
    }

    void StartEndEffect()
    {
        // Audio pitch drops to 0.2 and time scale to 0.2 at once; the camera zooms to orthographic
        // size 3.5 over 1.5 seconds, then time scale is tweened back to 1 over a second while the
        // zoom returns to 6 and pitch returns to 1.
        AudioTools.instance.GetAudioManager().SetPitch(0.2f);

        Camera.main.DOOrthoSize(3.5f, 1.5f).OnComplete(() => {
            DOTween.To(() => { return Time.timeScale; }, x =>
            {
                Time.timeScale = x;
            }, 1.0f, 1.0f);
            Camera.main.DOOrthoSize(6.0f, 1f);
            AudioTools.instance.GetAudioManager().SetPitch(1f);
            }).SetUpdate(UpdateType.Late, true);

        Time.timeScale = 0.2f;
    }

    public void UpdateMaxHurt(int hurt)
    {
        // Only a larger hit replaces the record and refreshes the UI.
        if (MaxHurt < hurt)
        {
            MaxHurt = hurt;
            gameScenePanel.SetMaxHurt(MaxHurt);
        }
    }

    public void AddKillCount()
    {
        KillCount++;
    }

    void UpdateBattleBar()
    {
        // Progress assumes a 12-unit screen with waves spaced one screen apart. Example with 3
        // waves: x 6 or less gives 0, x 18 gives (18 - 6) / 24 = 0.5 and x 30 or more gives 1.
        float ScreenWidth = 12.0f;

        float x = Singleton<GameManager>.Instance.PlayerCtrl.GetPosition().x;

        if (x <= ScreenWidth / 2)
        {
            gameScenePanel.UpdateBattleBar(0);
        }
        else
        {
            // With a single wave the divisor is zero, so any x past 6 gives infinity, which the
            // clamp turns into 1.
            float percent = (x - ScreenWidth / 2) / (ScreenWidth * (BattleList.Count - 1));

            if (percent > 1)
            {
                percent = 1;
            }
            gameScenePanel.UpdateBattleBar(percent);
        }
    }

    #endregion
}
