/**
 * @Description  : 游戏管理器，负责管理游戏内主流程
 */ 
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Random = UnityEngine.Random;

public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// 游戏模式
    /// </summary>
    public enum EGameType
    {
        /// <summary>
        /// 普通
        /// </summary>
        Normal,
        /// <summary>
        /// 世界BOSS
        /// </summary>
        WorldBoss,
        /// <summary>
        /// 玩家PK
        /// </summary>
        PK,
        /// <summary>
        /// 组队副本
        /// </summary>
        TeamCopy,
        /// <summary>
        /// 新手引导
        /// </summary>
        Tutorial
    }

    //玩家的ControllerPlayer
    public ControllerBase PlayerCtrl;

    //敌方的ControllerEnemy
    public ControllerBase EnemyPlayerCtrl;

    //各种召唤物使用的ControllerBase
    public ControllerBase MerBossCtrl;
    public ControllerBase EnemyMerBossCtrl;

    //敌人列表
    public List<ControllerBase> EnemyList = new List<ControllerBase>();

    //召唤物列表
    public List<ControllerBase> MerList = new List<ControllerBase>();
    public List<ControllerBase> EnemyMerList = new List<ControllerBase>();

    //玩家列表 (玩家技能召唤出来的玩家)
    public List<ControllerPlayer> PlayerList = new List<ControllerPlayer>();

    //当前场景管理组件
    public SceneManager Scene;

    //地图y轴范围
    private float mapBottom;
    private float mapTop;

    //boss场景使用，指向当前场景的boss
    public ControllerBase Boss = null;

    /// <summary>
    /// This is the battle level id that SetLvlID writes. It stays 1000 until a scene sets it.
    /// </summary>
    public int LvlID = 1000;

    //游戏模式
    public EGameType GameType = EGameType.Normal;

    //副本进入时的摄像机效果
    public bool isStartCameraMove = false;

    //是否暂停中
    public bool isPause = false;

    //是否正在抖动镜头中
    private bool isInPunch = false;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(SceneManager scene, EGameType type = EGameType.Normal)
    {
        // Resets battle state for a new scene. It records the scene and mode, empties every unit
        // list, nulls the controller references, and sets PlayerData.stopUpdateRolePro. Units
        // registered before this call are dropped, so call it first.
        this.Scene = scene;
        this.isPause = false;
        this.EnemyList.Clear();
        this.MerList.Clear();
        this.EnemyMerList.Clear();
        this.PlayerList.Clear();
        this.MerBossCtrl = null;
        this.EnemyMerBossCtrl = null;
        this.PlayerCtrl = null;
        this.EnemyPlayerCtrl = null;
        this.GameType = type;
        this.Boss = null;

        Singleton<PlayerData>.Instance.stopUpdateRolePro = true;
    }

    /// <summary> 设置战斗场景关卡id </summary>
    public void SetLvlID(int id)
    {
        this.LvlID = id;
    }

    /// <summary>
    /// 设置伙伴AI
    /// </summary>
    public void SetMerAI(ControllerEnemy.MerAI ai)
    {
        // Only the first partner gets the AI. The partner is cast to ControllerEnemy, so MerList
        // entries must be that type.
        if (GetMer1() != null) {
            (GetMer1() as ControllerEnemy).SetAI(ai);
        }
    }

    /// <summary> 召唤敌人 </summary>
    public void SpawnEnemy(string ai)
    {
        // Spawning goes through the current scene, so Init must have set Scene before this runs.
        Scene.SpawnEnemy(ai);
    }

    /// <summary>
    /// 使所有敌人攻击
    /// </summary>
    public void DoAtkAll()
    {
        foreach (var controller in EnemyList)
        {
            // Attacks are started indirectly: every enemy's behavior tree is sent the "OnHurt"
            // event.
            controller.GetComponent<BehaviorTree>().SendEvent("OnHurt");
        }
    }

    /// <summary>
    /// 对战场景第一次释放技能
    /// </summary>
    public void StartFight()
    {
        (Singleton<GameManager>.Instance.PlayerCtrl as ControllerPlayer).StartFight();
    }

    /// <summary>
    /// 获取第1个伙伴
    /// </summary>
    public ControllerBase GetMer1()
    {
        // Returns null when no partner is registered.
        return MerList.Count >= 1 ? MerList[0] : null;
    }

    /// <summary>
    /// 获取第2个伙伴
    /// </summary>
    public ControllerBase GetMer2()
    {
        return MerList.Count >= 2 ? MerList[1] : null;
    }

    /// <summary>
    /// 获取随机伙伴
    /// </summary>
    public ControllerBase GetRandomMer()
    {
        if(MerList.Count >= 2)
        {
            // Random.Range with int arguments excludes the upper bound, so index is 0 or 1. With
            // three or more partners, only the first two can be picked.
            int index = Random.Range(0, 2);
            return MerList[index];
        }
        else if(MerList.Count > 0)
        {
            return MerList[0];
        }

        return null;
    }

    public void RemoveMer(ControllerBase mer)
    {
        MerList.Remove(mer);
    }

    public void RemoveEnemy(ControllerBase enemy)
    {
        EnemyList.Remove(enemy);
    }

    /// <summary>地图Z轴下限</summary>
    public float MapBottom
    {
        set
        {
            this.mapBottom = value;
        }
        get
        {
            return mapBottom;
        }
    }

    /// <summary>地图Z轴上限</summary>
    public float MapTop
    {
        set
        {
            this.mapTop = value;
        }
        get
        {
            return mapTop;
        }
    }

    /// <summary>
    /// 杀死所有敌人
    /// </summary>
    public void KillAllEnemy()
    {
        // BeKilled is called on each controller in EnemyList.
        foreach(ControllerBase controller in EnemyList)
        {
            controller.BeKilled();
        }
    }

    /// <summary>
    /// 玩家复活
    /// </summary>
    public void Revive()
    {
        // PlayerCtrl is cast directly, so it must be a ControllerPlayer in every mode.
        ControllerPlayer playerCtrl = (ControllerPlayer)PlayerCtrl;
        // World boss mode has two paths. A living player gets the opening layout, a camera sweep
        // and other players spawned. A dead player is moved back to x -20 and revived along with
        // the partners.
        if(GameType == EGameType.WorldBoss)
        {
            if(!PlayerCtrl.isDie)
            {
                PlayerCtrl.SetPosition(new Vector2(-15f, -3f));
                if(MerList.Count > 0 && MerList[0] != null)
                {
                    MerList[0].SetPosition(new Vector2(-12f, -4f));
                }
                if (MerList.Count > 1 && MerList[1] != null) {
                    MerList[1].SetPosition (new Vector2(-12f, -1f));
                }
                // Camera tracking is switched off while the camera tweens from x 5 to x -5 over 2
                // seconds, after a 1-second delay. The completion callback clears
                // isStartCameraMove, restores tracking and shows the boss warning built from the
                // first enemy's attributes.
                CameraFollow cf = Camera.main.GetComponent<CameraFollow> ();
                cf.SetTrack (false);
                isStartCameraMove = true;
                Camera.main.transform.position = new Vector3(5f, 0, 0);
                Camera.main.transform.DOLocalMoveX(-5f, 2f).SetDelay(1f).OnComplete(()=>{
                    isStartCameraMove = false;
                    cf.SetTrack (true);
                    Scene.gameScenePanel.ShowBossWaring (EnemyList[0].AttrInfo);
                });
                (Scene as SceneManagerBoss).StartCoroutine("SpawnOtherPlayer");
            }
            else
            {
                Camera.main.transform.position = new Vector3(-5f, 0, 0);
                PlayerCtrl.SetPosition(new Vector2(-20f, -3f));
                playerCtrl.Revive();
                ReviveMer();
            }
        }
        else
        {
            playerCtrl.Revive();
            ReviveMer();
        }
        // Touch controls are shown again on every path.
        Scene.TouchControls.gameObject.SetActive(true);
    }

    /// <summary> 复活上阵的散仙 </summary>
    private void ReviveMer()
    {
        // The foreach casts each partner to ControllerEnemy. Boss-type partners are not reset.
        foreach (ControllerEnemy mer in MerList) {
            if (mer.MerType != ControllerEnemy.EMerType.Boss) {
                mer.Reset ();
            }
        }
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause()
    {
        // Pauses enemies, partners, the player, the rival player when present, and rival partners,
        // in that order, then stops the background music. PlayerCtrl is called without a check, so
        // it must be set.
        isPause = true;
        foreach(var controller in EnemyList)
        {
            controller.Pause();
        }

        foreach(var controller in MerList)
        {
            controller.Pause();
        }

        PlayerCtrl.Pause();

        if (this.EnemyPlayerCtrl != null) {
            EnemyPlayerCtrl.Pause();
        }

        foreach (var controller in EnemyMerList) {
            controller.Pause();
        }

        AudioTools.instance.GetAudioManager().StopBGM();
    }


    public void Continue()
    {
        // Resumes the same groups in the same order as Pause, then restarts the background music.
        isPause = false;
        foreach (var controller in EnemyList)
        {
            controller.Continue();
        }

        foreach (var controller in MerList)
        {
            controller.Continue();
        }

        PlayerCtrl.Continue();

        if (this.EnemyPlayerCtrl != null) {
			EnemyPlayerCtrl.Continue();
        }

        foreach (var controller in EnemyMerList) {
            controller.Continue();
        }

		AudioTools.instance.GetAudioManager().PlayBGM();
    }

    /// <summary> 剧情控制暂停 </summary>
    public void StoryPause()
    {
        // Touch controls are hidden before the units are paused for the story.
        Scene.TouchControls.gameObject.SetActive(false);
        Pause();
    }

    /// <summary> 剧情结束恢复 </summary>
    public void StoryContinue()
    {
        Scene.TouchControls.gameObject.SetActive(true);
        // Skill cooldowns are restarted through the scene before the units resume.
        Scene.ReStartSkillCD();
        Continue();
    }

    /// <summary>
    /// 镜头震动
    /// </summary>
    public void CameraShake(float delay = 0.0f, float strength = 0.3f)
    {
        // The shake lasts 0.5 seconds with vibrato 15 and randomness 90, and strength sets how far
        // the camera moves.
        Camera.main.DOShakePosition(0.5f, strength, 15, 90).SetDelay(delay);
    }
    //持续震动
    public void CameraShakeDuration(float dura = 1.0f, float delay = 0.0f)
    {
        // This shake uses a fixed strength of 0.2 and lasts dura seconds.
        Camera.main.DOShakePosition(dura, 0.2f, 15, 90f).SetDelay(delay);
    }

    public void CameraPunch(float delay = 0.0f)
    {
        // isInPunch blocks overlapping punches, so a call made during one is ignored.
        if(isInPunch)
        {
            return;
        }
        isInPunch = true;
        Camera.main.orthographicSize = 6f;
        // The size goes from 6 to 5.9 in 0.05 seconds and back again, since two yoyo loops take
        // about 0.1 seconds after the delay. Then the size is forced to 6 and the guard is
        // cleared.
        Camera.main.DOOrthoSize(5.9f, 0.05f).SetDelay(delay).SetLoops(2, LoopType.Yoyo).OnComplete(()=>{
            Camera.main.orthographicSize = 6f;
            isInPunch = false;
        });
    }

    /// <summary>
    /// 强制结算动作
    /// </summary>
    public void ForceResult(ForceResultType result)
    {
        // Fail starts the boss's ballistic attack and resumes every unit. Perfect seals the
        // enemies for the player's full lock time, and Success for 70 percent of it. For example,
        // a lock time of 5 gives 5 seconds on Perfect and 3.5 on Success.
        switch (result)
        {
            case ForceResultType.Fail:
                Debug.Log("ForceResultType.Fail");
                StartBallistic();
                Continue();
                break;
            case ForceResultType.Perfect:
                Debug.Log("ForceResultType.Perfect");
                DoFengYin((Singleton<GameManager>.Instance.PlayerCtrl as ControllerPlayer).GetRoleData().GetForceInfo().GetLockTime());
                break;
            case ForceResultType.Success:
                Debug.Log("ForceResultType.Success");
                DoFengYin((Singleton<GameManager>.Instance.PlayerCtrl as ControllerPlayer).GetRoleData().GetForceInfo().GetLockTime() * 0.7f);
                break;
            default:
                Debug.LogWarning("ForceResultType error!!");
                break;
        }
    }

    /// <summary>
    /// Resumes the partners and the player but not the enemies. Instead, each living enemy gets
    /// DoFengYin with the same time. The scene shows the seal effect and the seal background music
    /// plays.
    /// </summary>
    private void DoFengYin(float time)
    {
        isPause = false;
        foreach (var controller in MerList)
        {
            controller.Continue();
        }

        Scene.ShowFengYin(time);
        
        foreach (var controller in EnemyList)
        {
            if(!controller.isDie)
            {
                controller.DoFengYin(time);
            }
        }

        PlayerCtrl.Continue();
        
        AudioTools.instance.GetAudioManager().PlayBGM("FengYinBG", true);
    }

    /// <summary>
    /// 召唤龙卷风
    /// </summary>
    public void SummonBoss()
    {
        // When MerBossCtrl exists, it is activated at the player's position, facing the same way,
        // and runs its boss skill. Otherwise nothing happens.
        if (MerBossCtrl != null)
        {
            MerBossCtrl.gameObject.SetActive(true);
            MerBossCtrl.SetPosition(PlayerCtrl.GetPosition());
            MerBossCtrl.SetLookAt(PlayerCtrl.FaceToRight);
            (MerBossCtrl as ControllerEnemy).DoBossSkill();
        }
    }

    /// <summary>
    /// 获取指定分组的敌对目标列表
    /// </summary>
    /// <param name="group">敌人的分组</param>
    public List<ControllerBase> GetEnemyList(ControllerBase.EGroup group)
    {
        // group names the side asking for targets. For Enemy, the list holds the player, living
        // non-Boss partners and living summoned players. For any other group, it holds the rival
        // player if present, living non-Boss rival partners and every controller in EnemyList.
        List<ControllerBase> list = new List<ControllerBase>();

        if (group == ControllerBase.EGroup.Enemy)
        {
            //作为敌人时显示自己方的
            //自己
            list.Add(PlayerCtrl);
            foreach (var ctrl in MerList)
            {
                if(!ctrl.isDie && (ctrl as ControllerEnemy).MerType != ControllerEnemy.EMerType.Boss)
                {
                    list.Add(ctrl);
                }
            }
            foreach (var ctrl in PlayerList)
            {
                if(!ctrl.isDie)
                {
                    list.Add(ctrl);
                }
            }
        }
        else
        {
            if(EnemyPlayerCtrl != null)
            {
                list.Add(EnemyPlayerCtrl);
            }
            foreach (var ctrl in EnemyMerList)
            {
                if (!ctrl.isDie && (ctrl as ControllerEnemy).MerType != ControllerEnemy.EMerType.Boss)
                {
                    list.Add(ctrl);
                }
            }
            foreach (var ctrl in EnemyList)
            {
                list.Add(ctrl);
            }
        }

        return list;
    }

    /// <summary>
    /// 获取指定分组的己方列表
    /// </summary>
    /// <param name="group">敌人的分组</param>
    public List<ControllerBase> GetSelfList(ControllerBase.EGroup group)
    {
        // A group's allies are its opponents' targets. Enemy returns GetEnemyList(Self), which is
        // the rival side. Any other group returns GetEnemyList(Enemy), which is the player side.
        return group == ControllerBase.EGroup.Enemy ? GetEnemyList(ControllerBase.EGroup.Self) : GetEnemyList(ControllerBase.EGroup.Enemy);
    }

    /// <summary>
    /// 获取当前模式下的角色数据
    /// </summary>
    public RoleData GetRoleData()
    {
        // Tutorial mode reads TutorialData, and every other mode uses selfData.
        return GameType == EGameType.Tutorial ? Singleton<PlayerData>.Instance.TutorialData : Singleton<PlayerData>.Instance.selfData;
    }

    public void SwitchAutoGame()
    {
        if (PlayerCtrl != null)
        {
            (PlayerCtrl as ControllerPlayer).SwitchAuto();
        }
    }

    /// <summary>
    /// 敌方可以放技能了
    /// </summary>
    public void ReleaseFightEnemy()
    {
        (Singleton<GameManager>.Instance.EnemyPlayerCtrl as ControllerPlayer).StartFight();
    }

    /// <summary>
    /// 召唤PK敌人的伙伴
    /// </summary>
    public void SummonBossEnemy()
    {
        // Only PK mode summons the rival's boss partner, placing it at the rival player and facing
        // the same way.
        if(GameType != EGameType.PK)
        {
            return;
        }
        if (EnemyMerBossCtrl != null) {
            EnemyMerBossCtrl.gameObject.SetActive (true);
            EnemyMerBossCtrl.SetPosition (EnemyPlayerCtrl.GetPosition ());
            EnemyMerBossCtrl.SetLookAt (EnemyPlayerCtrl.FaceToRight);
            (EnemyMerBossCtrl as ControllerEnemy).DoBossSkill ();
        }
    }

    public void StartBallistic()
    {
        // The boss must exist and report isSelfEnable before its ballistic attack starts.
        // ForceResult Fail reaches this method.
        if(Boss != null && Boss.isSelfEnable())
        {
            Boss.StartBallistic();
        }
    }
}
