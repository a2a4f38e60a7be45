/*
 * Runs the world-boss fight scene. Awake registers the scene as a WorldBoss game on level 3001,
 * narrows the vertical walk band and creates the local role and skill buttons. Start adds
 * mercenaries, the boss and three inactive fake allies built from otherData. It then resets the
 * role's current properties, enables the camera margin check, starts the music and pauses through
 * GameManager. The win and lose overrides route the outcome to the world-boss UI, and the win
 * screen shows the boss record's total and maximum damage.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 世界BOSS
/// </summary>
public class SceneManagerBoss : SceneManager
{
    public UIWorldBossPanel uiPanel;

    public SceneManagerBoss() { }

    public override void Awake()
    {
        Singleton<GameManager>.Instance.LvlID = 3001;
        Singleton<GameManager>.Instance.Init(this, GameManager.EGameType.WorldBoss);
        // MapTop and MapBottom bound the vertical band, -5 to -2.7, that characters move within on
        // this map.
        Singleton<GameManager>.Instance.MapTop = -2.7f;
        Singleton<GameManager>.Instance.MapBottom = -5f;

        GenerateRole();
        InitSkillBtn();
    }

    public override void Start()
    {
        GenerateMer();
        
        GenerateBoss();
        GenerateOtherPlayer();
        Singleton<PlayerData>.Instance.selfData.GetRoleInfo().ResetCurrentPro();

        cameraFollow = Camera.main.GetComponent<CameraFollow>();
        cameraRange = cameraFollow.maxXAndY.x - cameraFollow.minXAndY.x;
        cameraFollow.SetCheckMargin(true);
        AudioTools.instance.GetAudioManager().PlayBGM("ShowBoss");
        Singleton<GameManager>.Instance.StoryPause();
    }

    void Update()
    {
    }

    void FixedUpdate()
    {
    }

    /// <summary>
    /// Every five seconds it looks through PlayerList and calls Reset on the first player that is
    /// inactive or recovered. The break means at most one fake player returns per tick.
    /// </summary>
    IEnumerator SpawnOtherPlayer()
    {
        while (true)
        {
            foreach (ControllerPlayer item in Singleton<GameManager>.Instance.PlayerList)
            {
                if (!item.gameObject.activeSelf || item.isRecoveryed == true)
                {
                    // Any entry that is not a ControllerBoyFake is treated as a
                    // ControllerGirlFake.
                    if (item is ControllerBoyFake)
                    {
                        (item as ControllerBoyFake).Reset();
                    }
                    else
                    {
                        (item as ControllerGirlFake).Reset();
                    }
                    break;
                }
            }
            yield return new WaitForSeconds(5);
        }
    }

    /// <summary>
    /// 初始化其他玩家
    /// </summary>
    private void GenerateOtherPlayer()
    {
        // i runs 1 to 3 and reads otherData[i - 1], so otherData must hold at least three entries.
        // Each fake is parked inactive at (-20, -3) in the Self group.
        for (int i = 1; i <= 3; i++)
        {
            string prefabResName;            
            if (Singleton<PlayerData>.Instance.otherData[i - 1].GetRoleInfo().GetRoleId() == GameConfig.WOMAN_PLAYER)
            {
                prefabResName = "PlayerGirlFake";
            }
            else
            {
                prefabResName = "PlayerManFake";
            }
            GameObject go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/" + prefabResName);
            go = Instantiate(go);
            go.transform.parent = gameObject.transform;
            go.transform.position = new Vector3(-20, -3, 0f);
            ControllerPlayer player = go.GetComponent<ControllerPlayer>();
            player.Init(Singleton<PlayerData>.Instance.otherData[i - 1], ControllerBase.EGroup.Self);
            go.SetActive(false);
            GeneratePlayerAtkEffect(player);
            Singleton<GameManager>.Instance.PlayerList.Add(player);
        }
    }

    /// <summary>
    /// Spawns the fixed 204Python prefab at (10, -4). It initialises it from PlayerData.boss id and
    /// level when that record exists, and registers it in EnemyList.
    /// </summary>
    protected void GenerateBoss()
    {
        GameObject go = LoadResource.GetResource<GameObject>("SpineRes/Prefabs/Monster/204Python");
        go = Instantiate(go);
        go.transform.parent = gameObject.transform;
        go.transform.position = new Vector3(10, -4, 0f);
        ControllerEnemy ce = go.GetComponent<ControllerEnemy>();      
        if (Singleton<PlayerData>.Instance.boss == null)
        {
            Debug.LogError("this is a error  call Rowan..");
        }
        else
        {
            ce.Init(Singleton<PlayerData>.Instance.boss.GetBossId(), Singleton<PlayerData>.Instance.boss.GetBossLv(), ControllerBase.EGroup.Enemy);
        }
        Singleton<GameManager>.Instance.EnemyList.Add(ce);
        gameScenePanel.SetForceBar(8, 1f, 0.2f);
        GenerateEnemyAtkEffect("204Python", 1); 
    }

    protected override void ShowLoseDlg()
    {
        Singleton<GameManager>.Instance.StoryPause();
        uiPanel.ShowLose();
        gameScenePanel.WorldBossEndHit();
    }


    /// <summary>
    /// Hides the touch controls and passes the boss record's summed and maximum damage to the win
    /// panel.
    /// </summary>
    protected override void ShowWinDlg()
    {
        TouchControls.gameObject.SetActive(false);
        gameScenePanel.WorldBossGameWin(Singleton<PlayerData>.Instance.boss.GetSumHurt(), Singleton<PlayerData>.Instance.boss.GetMaxHurt());
    }
}
