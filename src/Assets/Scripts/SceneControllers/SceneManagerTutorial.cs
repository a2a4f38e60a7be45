/*
 * Drives the scripted tutorial level. Awake builds tutorial player data, registers the scene as a
 * Tutorial game, then builds the map, role, skill buttons and monster spawner from the level
 * config. Start spawns one inactive helper mercenary, hides the touch controls and places the
 * player at the left of the map. UpdateBattle moves play through the waves in BattleList: it
 * widens the camera bounds per wave and spawns the next wave once the player walks far enough. The
 * ShowBtn methods turn hint objects and joystick/buttons on and off one step at a time. Winning
 * clears the tutorial flag, saves and loads WorldMap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 教学管理器
/// </summary>
public class SceneManagerTutorial : SceneManager
{
    public TutorialManager Tutorials;
    public ETCJoystick BtnMove;
    public ETCButton BtnEAtk;
    public ETCButton BtnESkill2;
    public GameObject goMove;
    public GameObject goAtk;
    public GameObject goSkill1;
    public GameObject goSkill2;
    public GameObject goSkill3;
    public GameObject goSkill4;
    private ControllerBase Boss = null;
    public SceneManagerTutorial() { }

    /// <summary>
    /// isTutoria is cleared before saving, so the saved data marks the tutorial as finished before
    /// WorldMap loads.
    /// </summary>
    protected override void ShowWinDlg()
    {
        Singleton<PlayerData>.Instance.isTutoria = false;
        Singleton<BatNet>.Instance.SavePlayerData();
        UILoading.LoadingTo("WorldMap");
    }

    public virtual void Awake()
    {
        Singleton<PlayerData>.Instance.CreateTutorialData();
        Singleton<GameManager>.Instance.Init(this, GameManager.EGameType.Tutorial);

        // Reads LvlID after GameManager.Init, since this method does not set it itself.
        LvlConfig = GameDB.GetLevelConfig(Singleton<GameManager>.Instance.LvlID);

        InitMap(LvlConfig);
        GenerateRole();
        InitSkillBtn();
        InitMonsterSpawner(LvlConfig);
    }

    public override void Start()
    {
        GenerateMer();

        cameraFollow = Camera.main.GetComponent<CameraFollow>();
        cameraRange = cameraFollow.maxXAndY.x - cameraFollow.minXAndY.x;
        cameraFollow.SetCheckMargin(true);
        AudioTools.instance.GetAudioManager().PlayBGM("SceneBG");

        TouchControls.gameObject.SetActive(false);
        cameraFollow.SetTrack(false);
        // Tracking is off while the camera snaps to the origin and the player is moved to (-15,
        // -2.5), and is re-enabled afterwards.
        Camera.main.transform.position = new Vector3(0, 0, 0);

        Singleton<GameManager>.Instance.PlayerCtrl.SetPosition(new Vector2(-15f, -2.5f));
        cameraFollow.SetTrack(true);
    }

    void Update()
    {
    }
    //刷新技能按键
    protected override void InitSkillBtn()
    {
        // The first four entries of BattleUsedSkillList map to BtnSkill1 to BtnSkill4. A 0 leaves
        // that button untouched. For [5, 0, 7], button 1 gets skill 5, button 2 is unchanged and
        // button 3 gets skill 7.
        int i = 1;
        foreach (var skillNum in Singleton<PlayerData>.Instance.TutorialData.BattleUsedSkillList)
        {
            if (i == 1)
            {
                if (skillNum != 0)
                {
                    BtnSkill1.Init(skillNum);
                    BtnSkill1.gameObject.SetActive(true);
                }
            }
            else if (i == 2)
            {
                if (skillNum != 0)
                {
                    BtnSkill2.Init(skillNum);
                    BtnSkill2.gameObject.SetActive(true);
                }
            }
            else if (i == 3)
            {
                if (skillNum != 0)
                {
                    BtnSkill3.Init(skillNum);
                    BtnSkill3.gameObject.SetActive(true);
                }
            }
            else if (i == 4)
            {
                if (skillNum != 0)
                {
                    BtnSkill4.Init(skillNum);
                    BtnSkill4.gameObject.SetActive(true);
                }
            }
            else
            {
                // A fifth entry ends the method, so skills past the fourth are ignored.
                return;
            }
            i++;
        }
    }
    /// <summary>
    /// 移动按钮提示
    /// </summary>
    public void ShowBtnMove()
    {
        // Shows only the move hint and deactivates the BtnESkill2 button so the player practises
        // movement.
        TouchControls.gameObject.SetActive(true);
        goMove.SetActive(true);
        BtnESkill2.activated = false;
        goAtk.SetActive(false);
        goSkill1.SetActive(false);
        goSkill2.SetActive(false);
        goSkill3.SetActive(false);
        goSkill4.SetActive(false);
    }
    /// <summary>
    /// 普攻提示
    /// </summary>
    public void ShowBtnAtk()
    {
        // Deactivates the move joystick and shows only the attack hint.
        TouchControls.gameObject.SetActive(true);
        BtnMove.activated = false;
        goMove.SetActive(false);
        goAtk.SetActive(true);
        goSkill1.SetActive(false);
        goSkill2.SetActive(false);
        goSkill3.SetActive(false);
        goSkill4.SetActive(false);
    }
    /// <summary>
    /// 显示左下角技能按钮
    /// </summary>
    public void ShowBtnSkill()
    {
        // Deactivates both the joystick and the attack button, leaving the skill 2 hint as the
        // highlighted step.
        TouchControls.gameObject.SetActive(true);
        BtnMove.activated = false;
        goMove.SetActive(false);
        BtnEAtk.activated = false;
        goSkill1.SetActive(false);
        goSkill2.SetActive(true);
        goSkill3.SetActive(false);
        goSkill4.SetActive(false);
    }

    protected override void GenerateMer()
    {
        // The tutorial always uses this fixed mercenary, created inactive as a Boss-type helper in
        // MerBossCtrl instead of reading the player's roster.
        GameObject go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/201Mr Zheng");
        go = Instantiate(go);
        go.transform.parent = gameObject.transform;
        ControllerEnemy ce = go.GetComponent<ControllerEnemy>();
        ce.Init(new MercenarInfo(1101,20,1), ControllerBase.EGroup.Self, ControllerEnemy.EMerType.Boss);
        go.SetActive(false);
        Singleton<GameManager>.Instance.MerBossCtrl = ce;
        GenerateMerAtkEffect("201Mr Zheng");
    }

    public void GenerateBattleMonster(bool isTutorial)
    {
        // BattleIndex is advanced before the coroutine starts, so inside GenerateMonster it
        // already counts the wave being spawned.
        BattleMonsterConfig bmc = BattleList[BattleIndex] as BattleMonsterConfig;
        BattleIndex++;
        StartCoroutine(GenerateMonster(bmc, isTutorial));
    }

    /// <summary>
    /// isGenerating stays true until every monster in the wave is out, spawned 0.1 s apart.
    /// EnemyIDValue and EnemyNumbValue are read with 1-based indices (i + 1).
    /// </summary>
    IEnumerator GenerateMonster(BattleMonsterConfig bmc, bool isTutorial)
    {
        isGenerating = true;
        for (int i = 0; i < bmc.EnemyIDValue.ListCount(); i++)
        {
            MonsterConfig config = GameDB.GetMonsterConfig((int)bmc.EnemyIDValue.GetValue(i + 1));
            for (int j = 0; j < bmc.EnemyNumbValue.GetValue(i + 1); j++)
            {
                bool isBoss = false;
                // Only the last enemy type of the last wave is flagged as boss. With 3 waves,
                // BattleIndex is 3 == Count while the third spawns, and if it lists 2 types, every
                // monster of type index 1 is a boss.
                if (BattleIndex == BattleList.Count && i == bmc.EnemyIDValue.ListCount() - 1)
                {
                    isBoss = true;
                }
                SpawnMonster(config, bmc.EnemyLvl, isTutorial, isBoss);
                yield return new WaitForSeconds(0.1f);
            }           
        }
        isGenerating = false;
    }

    /// <summary>
    /// With no enemies left and all waves spawned, the next tip appears once the boss is on screen.
    /// Otherwise the next wave starts when the player reaches the current wave's threshold. Until
    /// then the camera bound is widened and the go prompt is shown.
    /// </summary>
    public void UpdateBattle()
    {
        if (Singleton<GameManager>.Instance.EnemyList.Count == 0)
        {
            if (BattleIndex >= BattleList.Count)
            {
                if (Boss != null)
                {
                    if (Boss.isInScreen())
                    {
                        Tutorials.ShowNextTutorialTips();
                    }
                }
            }
            else if (Singleton<GameManager>.Instance.PlayerCtrl.GetPosition().x >= cameraFollow.minXAndY.x + cameraRange * (BattleIndex + 1))
            {
                // Example: with minXAndY.x = 0, cameraRange = 20 and BattleIndex = 1, the
                // threshold is x = 40. Every wave except the last gets a tip and the tutorial AI.
                // The last one spawns with isTutorial false.
                if (BattleIndex < BattleList.Count - 1)
                {
                    Tutorials.ShowNextTutorialTips();
                    GenerateBattleMonster(true);
                }
                else
                {
                    GenerateBattleMonster(false);
                }

                gameScenePanel.ShowGoGoGO(false);
                gameScenePanel.ShowEnemyWaring(false, true);
            }
            else
            {
                // Sets maxXAndY to minXAndY shifted right by cameraRange * (BattleIndex + 1), so
                // each finished wave opens one more screen width.
                cameraFollow.maxXAndY = cameraFollow.minXAndY + new Vector2(cameraRange * (BattleIndex + 1), 0);
                gameScenePanel.ShowGoGoGO(true);
            }
        }
        else
        {
            cameraFollow.maxXAndY = cameraFollow.minXAndY + new Vector2(cameraRange * (BattleIndex + 1), 0);
            if (BattleIndex >= BattleList.Count)
            {
                if (Boss != null)
                {
                    if (Boss.isInScreen())
                    {
                        Tutorials.ShowNextTutorialTips();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 生成敌人
    /// </summary>
    public void SpawnMonster(MonsterConfig config, int lvl, bool isTutorial, bool isBoss = false)
    {
        // MonsterDict maps a portrait to a pool of pre-made objects. The first inactive or
        // recovered one is reused, so a wave can need no more monsters than its pool holds.
        if (MonsterDict.Contains(config.Portrait))
        {
            IList list = (IList)MonsterDict[config.Portrait];
            foreach (GameObject item in list)
            {
                ControllerEnemy ce = item.GetComponent<ControllerEnemy>();
                if (!item.activeSelf || ce.isRecoveryed == true)
                {
                    //显示怪物
                    item.SetActive(true);
                    // Tutorial waves get the tutorial tree. Bosses in later waves keep whatever AI
                    // they already have, and other monsters get their default AI.
                    if (isTutorial)
                    {
                        SetTutorialAI(item);
                    }
                    else if (!isBoss)
                    {
                        SetNormalAI(item);
                    }

                    //设置移动位置
                    if (Singleton<GameManager>.Instance.EnemyList.Count == 0)
                    {
                        ce.WanderPos = Singleton<GameManager>.Instance.PlayerCtrl.GetPosition() + new Vector2(3, 0);
                    }
                    else if (Singleton<GameManager>.Instance.EnemyList.Count == 1)
                    {
                        ce.WanderPos = Singleton<GameManager>.Instance.PlayerCtrl.GetPosition() + new Vector2(2, 1);
                    }
                    else if (Singleton<GameManager>.Instance.EnemyList.Count == 2)
                    {
                        ce.WanderPos = Singleton<GameManager>.Instance.PlayerCtrl.GetPosition() + new Vector2(2, -1);
                    }
                    else
                    {
                        ce.WanderPos = Singleton<GameManager>.Instance.PlayerCtrl.GetPosition() + new Vector2(Random.Range(2f, 4f), Random.Range(2f, -2f));
                    }
                    //初始化怪物信息
                    ce.Init(config._id, lvl, ControllerBase.EGroup.Enemy);
                    // Spawns 3–7 units past the right edge of the viewport, at a random height
                    // inside the MapBottom–MapTop band.
                    float maxX = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0)).x;
                    item.transform.position = new Vector3(Random.Range(maxX + 3f, maxX + 7f), 
                        Random.Range(Singleton<GameManager>.Instance.MapBottom, Singleton<GameManager>.Instance.MapTop), 0f);
                    Singleton<GameManager>.Instance.EnemyList.Add(ce);
                    if (isBoss)
                    {
                        ce.SetBoss();
                        // Stored so UpdateBattle can wait for the boss to be on screen before
                        // showing the next tip.
                        Boss = ce;
                    }
                    return;
                }
            }
            Debug.LogWarning("The monster spawner is overflow,name is " + config.Portrait);
        }
        else
        {
            Debug.LogWarning("The monster spawner is no " + config.Portrait);
        }
    }

    /// <summary>
    /// Saves the controller's default AI first, then gets or adds a Behavior component. It is set
    /// not to start when enabled and to reset its values on restart, and then receives the
    /// MonsterTutorial tree.
    /// </summary>
    public void SetTutorialAI(GameObject go)
    {
        go.GetComponent<ControllerBase>().SaveDefaultAI();
        BehaviorDesigner.Runtime.Behavior behavior = go.GetComponent<BehaviorDesigner.Runtime.Behavior>();
        if (behavior == null)
        {
            behavior = go.AddComponent<BehaviorDesigner.Runtime.Behavior>();
        }
        behavior.StartWhenEnabled = false;
        behavior.ResetValuesOnRestart = true;

        // Instantiate gives each monster its own copy of the loaded external tree, not the shared
        // asset.
        BehaviorDesigner.Runtime.ExternalBehaviorTree externalTree = (BehaviorDesigner.Runtime.ExternalBehaviorTree)Instantiate(Resources.Load("AI/MonsterTutorial"));
        behavior.ExternalBehavior = externalTree;
    }

    public void SetNormalAI(GameObject go)
    {
        go.GetComponent<ControllerBase>().SetDefaultAI();
    }
}
