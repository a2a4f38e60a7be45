/*
 * Plays background music and sound effects from clips assigned in the inspector, and keeps its
 * object alive across scene loads. Awake indexes the BGM and SE lists by clip name. Character
 * calls look up a monster or player entry by SEName and pass a clip and delay to
 * PlaySE(AudioClip), which reuses an idle pooled AudioSource or adds one, up to MaxSE. BGM uses
 * one looping source; PlayBGM sets bgmState, fadeVolume and bgmClipStandby, and Update carries out
 * the fade frame by frame. Both paths return early unless FileDB.Loads reports "open" for "se" or
 * "bgm".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 音声管理クラス
/// </summary>
/// <remarks>
/// 照会元：
/// 　なし
/// 照会先：
/// 　なし
/// </remarks>
public class AudioManager : MonoBehaviour
{
    
    /// <summary>BGM状態</summary>
    private enum BGMState
    {
        ePlaying,
        eStop,
        eFadeIn,
        eFadeOut
    }
    //SE最大数
    public int MaxSE = 15;

    /// <summary>
    /// Monster SE class 
    /// </summary>
    [System.Serializable]
    public class SEMonsterGroup
    {
        /// <summary>
        /// Clips for one monster, chosen by matching SEName against the name passed in; attack and
        /// skill clips wait for their Delay field below, while hurt and die clips start
        /// immediately.
        /// </summary>
        public AudioClip SEAttack;
        public AudioClip SESkill1;
        public AudioClip SESkill2;
        public AudioClip SESkill3;
        public AudioClip SEHurt;
        public AudioClip SEDie;
		public string SEName;

        //SEの発動機敏
		public float DelayAttack = 0.5f;
		/// <summary>
		/// Delays are in seconds and are passed to AudioSource.PlayDelayed.
		/// </summary>
		public float DelaySkill1 = 0.5f;
		public float DelaySkill2 = 0.5f;
		public float DelaySkill3 = 0.5f;

		/// <summary>
		/// When set, PlaySESkill1 or PlaySESkill2 also plays the "skill_spec" clip from the SE
		/// dictionary at once; skill 3 has no such flag.
		/// </summary>
		public bool isSpec1 = false;
		public bool isSpec2 = false;
    }


    /// <summary>
    /// Player SE class 
    /// </summary>
	[System.Serializable]
	public class SEGroup
	{
		/// <summary>
		/// Pairs one clip with its own start delay in seconds, so each player attack or skill
		/// variant can be timed separately.
		/// </summary>
		public AudioClip clip;
		public float delay = 0.5f;
	}

	[System.Serializable]
	public class SEPlayerGroup
	{
		/// <summary>
		/// Indexed directly by the idx passed to PlaySEAttack or PlaySESkill, so idx 0 is the first
		/// element, unlike monster skills numbered 1 to 3.
		/// </summary>
		public SEGroup[] SEAttack;
		public SEGroup[] SESkill;
		public SEGroup SEHurt;
		public SEGroup SEDie;
		public string SEName;

	}


    /// <summary>強モンスターの音声</summary>
    public List<SEMonsterGroup> mSEMonsterList = new List<SEMonsterGroup>();
    //主役音詞
	public List<SEPlayerGroup> mSEPlayerList = new List<SEPlayerGroup>();

    /// <summary>BGMリストデータ</summary>
    public List<AudioClip> mBGMList;
    /// <summary>SEリストデータ</summary>
    public List<AudioClip> mSEList;

    /// <summary>BGM辞書[key:名前、値:BGMオブジェクト]</summary>
    private Dictionary<string, AudioClip> mBGMDict = new Dictionary<string, AudioClip>();
    /// <summary>SE辞書[key:名前、値:SEオブジェクト]</summary>
    private Dictionary<string, AudioClip> mSEDict = new Dictionary<string, AudioClip>();
    /// <summary>BGM再生用AudioSource</summary>
    private AudioSource bgmSource = null;
    /// <summary>SE再生用AudioSource（重なり対策で複数用意）</summary>
    private List<AudioSource> seSources = null;
    /// <summary>現在のBGM状態</summary>
    private BGMState bgmState = BGMState.eStop;
    /// <summary>BGM切り替え用</summary>
    private AudioClip bgmClipStandby;
    /// <summary>BGMフェードイン・フェードアウトの時間（秒）</summary>
    public float fadeDuration = 2.0f;
    /// <summary>フェード用ボリューム</summary>
    private float fadeVolume;
    /// <summary>BGMボリューム</summary>
    private float mBGMVolume = 0.7f;
    /// <summary>SE有無</summary>
    private bool isSEOn = true;
    /// <summary>BGM有無</summary>
    private bool isBGMOn = true;

    /// <summary>
    /// mBGMName is the last requested track even while BGM is off, so SwitchBGM(true) can resume
    /// it; prevName is the track before that, used by PlayPrevBGM.
    /// </summary>
    private string mBGMName = null;
    private string prevName = null;

    public void Awake()
    {
        DontDestroyOnLoad(this.gameObject); //SceneChange
        // All returns true on an empty set, so a listener is added both when none exists and when
        // every existing one is disabled.
        if (FindObjectsOfType(typeof(AudioListener)).All(o => !((AudioListener)o).enabled))
        {
            this.gameObject.AddComponent<AudioListener>();
        }


        // BGM再生設定
        bgmSource = this.gameObject.AddComponent<AudioSource>();
        // This first AudioSource is reserved for BGM; SE sources are added later, on demand, by
        // PlaySE.
        bgmSource.loop = true;
        // SE再生設定
        seSources = new List<AudioSource>();

        //Adding audio to the dictionary
        Action<Dictionary<string, AudioClip>, AudioClip> addClipDict = (dict, c) =>
        {
            // Keyed by clip name; when names repeat, the first clip in the list wins and later
            // ones are ignored.
            if (!dict.ContainsKey(c.name))
                dict.Add(c.name, c);
        };

        mBGMList.ForEach(bgm => addClipDict(mBGMDict, bgm));
        mSEList.ForEach(se => addClipDict(mSEDict, se));
    }
    // Use this for initialization
    void Start()
    {

    }

    public void PlaySEAttack(string seName, int idx)
    {
        // The two player names route to the player table, where idx selects an array element; any
        // other name is treated as a monster.
        if (seName == "PlayerMan" || seName == "PlayerGirl")
        {
            PlayPlayerAtk(seName, idx );
        }
        else
        {
            PlaySEAttack(seName);
        }
    }

    public void PlaySESkill(string seName, int idx)
    {
		if (seName == "PlayerMan" || seName == "PlayerGirl")
		{
			PlayPlayerSkill(seName, idx);
		}
		else
		{
			// Monster skills are numbered 1 to 3 and any other idx plays nothing; so idx 1 plays a
			// monster's SESkill1 but a player's second SESkill entry.
			switch (idx)
			{
				case 1:
					PlaySESkill1(seName);
					break;
				case 2:
					PlaySESkill2(seName);
					break;
				case 3:
					PlaySESkill3(seName);
					break;
				default:
					break;
			}
		}
    }
   
    public void PlaySEHurt(string seName)
    {
		if (seName == "PlayerMan" || seName == "PlayerGirl")
		{
			PlayPlayerHurt(seName);
		}
		else
		{
			PlayMonsterHurt(seName);
		}
    }

    public void PlaySEDie(string seName)
    {
		if (seName == "PlayerMan" || seName == "PlayerGirl")
		{
			PlayPlayerDie(seName);
		}
		else
		{
			PlayMonsterDie(seName);
		}
    }

    public void PlaySEAttack(string seName)
    {
		int i = FindSoundIndex(seName);
        // An unknown monster falls back to the first monster entry's clip with no delay, so this
        // path needs at least one entry in mSEMonsterList.
        if (i < 0)
        {
            Debug.LogWarning("sound" + seName + " not found");
            PlaySE(mSEMonsterList[0].SEAttack , 0f);
        }
        else
        {
			PlaySE(mSEMonsterList[i].SEAttack, mSEMonsterList[i].DelayAttack);
        }
    }

    public void PlayPlayerAtk(string seName, int idx)
    {
        // Unlike the monster methods, an unknown player name plays nothing and logs nothing.
        int i = FindPlayerSoundIdx(seName);
        if (i < 0)
        {
            return;
        }

        PlaySE(mSEPlayerList[i].SEAttack[idx].clip, mSEPlayerList[i].SEAttack[idx].delay);
    }

    public void PlayMonsterDie(string seName)
    {
		int i = FindSoundIndex(seName);
        if (i < 0)
        {
            Debug.LogWarning("sound" + seName + " not found");
            PlaySE(mSEMonsterList[0].SEDie);
        }
        else
        {
            PlaySE(mSEMonsterList[i].SEDie);
        }
    }

	public void PlayPlayerDie(string seName)
	{
		int i = FindPlayerSoundIdx(seName);
		if (i < 0)
		{
			return;
		}

		PlaySE(mSEPlayerList[i].SEDie.clip ,  mSEPlayerList[i].SEDie.delay);
	}

	public void PlayMonsterHurt(string seName)
    {
		int i = FindSoundIndex(seName);
        if (i < 0)
        {
            Debug.LogWarning("sound" + seName + " not found");
            PlaySE(mSEMonsterList[0].SEHurt,0f);
        }
        else
        {
            PlaySE(mSEMonsterList[i].SEHurt,0.0f);
        }
    }

	public void PlayPlayerHurt(string seName)
	{
		int i = FindPlayerSoundIdx(seName);
		if (i < 0)
		{
			return;
		}

		PlaySE(mSEPlayerList[i].SEHurt.clip, mSEPlayerList[i].SEHurt.delay);
	}

	public void PlayPlayerSkill(string seName , int idx)
	{
		int i = FindPlayerSoundIdx(seName);
		if (i< 0)
		{
			return;
		}

		PlaySE(mSEPlayerList[i].SESkill[idx].clip, mSEPlayerList[i].SESkill[idx].delay);
	}
    public void PlaySESkill1(string seName)
    {
		int i = FindSoundIndex(seName);
        // Skill lookups have no fallback entry: an unknown name only logs a warning.
        if (i < 0)
        {
            Debug.LogWarning("sound" + seName + " not found");
        }
        else
        {
            PlaySE(mSEMonsterList[i].SESkill1,mSEMonsterList[i].DelaySkill1);
            if (mSEMonsterList[i].isSpec1)
            {
                PlaySE("skill_spec");
            }
        }
    }

    public void PlaySESkill2(string seName)
    {
        int i = FindSoundIndex(seName);
        if (i < 0)
        {
            Debug.LogWarning("sound" + seName + " not found");
        }
        else
        {
			PlaySE(mSEMonsterList[i].SESkill2, mSEMonsterList[i].DelaySkill2);
            if (mSEMonsterList[i].isSpec2)
            {
                PlaySE("skill_spec");
            }
        }
    }

	public void PlaySESkill3(string seName)
	{
		int i = FindSoundIndex(seName);
		if (i < 0)
		{
			Debug.LogWarning("sound" + seName + " not found");
		}
		else
		{
			PlaySE(mSEMonsterList[i].SESkill3, mSEMonsterList[i].DelaySkill3 );
		}
	}

    public void StopSESkill1(string seName)
    {
        int i = FindSoundIndex(seName);
        if (i < 0)
        {
            Debug.LogWarning("sound" + seName + " not found");
        }
        else
        {
			// StopSE matches by clip name, so every SE source holding a clip of that name is
			// stopped.
			StopSE(mSEMonsterList[i].SESkill1.name);
        }
    }
    public void StopSESkill2(string seName)
    {
        int i = FindSoundIndex(seName);
        if (i < 0)
        {
            Debug.LogWarning("sound" + seName + " not found");
        }
        else
        {
            StopSE(mSEMonsterList[i].SESkill2.name); ;
        }
    }

    public void PlaySENewCopy()
    {
        PlaySE("winwinwin");
    }

    public void PlaySEDrop()
    {
        PlaySE("drop");
    }

    IEnumerator PlaySEDropRandomStart()
    {
        // A random wait of 0 to 0.2 seconds staggers drop sounds that are started together.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.2f));
        PlaySE("drop");
    }

    public void PlayEffectFire()
    {
        PlaySE("fire");
    }

	public void PlayEffectLight()
    {
		PlaySE("lightning_amb_01" );
    }

    public void PlayPickUpEqu()
    {
        PlaySE("PickUpEqu");
    }

    //ボタン排出
    public void PlayButtonDown()
    {
        PlaySE("button");
    }
    //宝石表示
    public void PlayGetJewel()
    {
        PlaySE("getJewel");
    }
    //人物速度低下
    public void PlaySpeedDown()
    {
		PlaySE("speedDown");
    }
	
    public void PlaySpeedUp()
    {
		PlaySE("speedUp");
    }
    //タイムトライアル成功
    public void PlayTrialWin()
    {
        PlaySE("TrialWin");
    }
    //タイムトライアルの失敗
    public void PlayTrialFail()
    {
        PlaySE("TrialFail");
    }
    public void PlayGetDiamage()
    {
        PlaySE("collect_diamonds_01");
    }

    public void PlayCoinCost()
    {
        PlaySE("goblin_deploy_14");
    }

    public void PlaySkillLvUp()
    {
        PlaySE("SkillLevelUp");
    }
    //宠物升级
    public void PlayPetLvUp()
    {
        PlaySE("PetLvUp");
    }

    /// <summary>
    /// SE再生
    /// </summary>
    /// <param name="seName">SE名</param>
    /// <remarks>
    /// 照会元：
    /// 　なし
    /// </remarks>
    public void PlaySE(string seName,float delay = 0f)
    {
        // Names resolve only through mSEDict, so the clip must be in mSEList when Awake runs.
        if (seName != null && mSEDict.ContainsKey(seName))   //SE存在チェック
        {
            PlaySE(mSEDict[seName],delay);

        }
        else
        {
            Debug.LogError(seName + " not found");
        }
    }

    public void PlaySE(AudioClip audioClip,float delay = 0f)
    {
		// Checked before the isSEOn flag, so both the stored setting and the runtime switch must
		// allow sound.
		if (FileDB.Loads("se") !=  "open")
		{
			return;
		}
		//声が出ない場合、及びSE出力を行わない場合、ここでは初め
		if (!isSEOn || audioClip == null )
            return;


        //再生可能なSE Sourceを探す
        AudioSource source = seSources.FirstOrDefault(s => !s.isPlaying);

        // When every source is busy a new one is added; with the default MaxSE of 15, a sixteenth
        // overlapping effect is dropped with a log message.
        if (source == null)
        {
            //音声を再生しているAudioSourceが足りないので、新たに追加する
            if (seSources.Count >= MaxSE)
            {
                Debug.Log("SE AudioSource is full");
                return;
            }
            source = this.gameObject.AddComponent<AudioSource>();
            seSources.Add(source);
        }

        // SE再生
        source.clip = audioClip;
        // The delay counts from this call, so a monster attack with the default DelayAttack starts
        // 0.5 seconds later.
        source.PlayDelayed(delay);
    }

    /// <summary>
    /// SE停止
    /// </summary>
    /// <remarks>
    /// 照会元：
    /// 　なし
    /// </remarks>
    public void StopSE(string name)
    {
        foreach (AudioSource s in seSources)
        {
            if (s.clip.name.CompareTo(name) == 0)
            {
                s.Stop();
            }
        }
    }

    /// <summary>
    /// SE停止
    /// </summary>
    /// <remarks>
    /// 照会元：
    /// 　なし
    /// </remarks>
    public void StopSE()
    {
        seSources.ForEach(s => s.Stop());
    }

    public void SetPitch(float p)
    {
        // Only sources that exist now are changed; SE sources added later by PlaySE are not
        // affected by this call.
        seSources.ForEach(s => s.pitch = p);
        bgmSource.pitch = p;
    }

    public void PlayBGM()
    {
        if (mBGMName != null)
            PlayBGM(mBGMName, true);
    }

    public void PlayPrevBGM()
    {
        if (prevName != null)
        {
            PlayBGM(prevName, true);
        }
    }
    /// <summary>
    /// BGM再生
    /// </summary>
    /// <remarks>
    /// 照会元：
    /// 　なし
    /// </remarks>
    public void PlayBGM(string bgmName, bool fade = true)
    {

		if(FileDB.Loads("bgm") != "open")
		{
			return;
		}

        // On the first call there is no current track, so prevName becomes the requested one and
        // PlayPrevBGM replays it.
        if (mBGMName != null)
        {
            prevName = mBGMName;
        }
        else
        {
            prevName = bgmName;
        }
        // Stored before the isBGMOn check so that SwitchBGM(true) later plays the latest request.
        mBGMName = bgmName;
        if (!isBGMOn)
            return;
        if (!mBGMDict.ContainsKey(bgmName))
        {
            throw new System.ArgumentException(bgmName + " not found", "bgmName");
        }
        // Requesting the clip already loaded does nothing; StopBGM clears the clip so the same
        // track can start again afterwards.
        if (bgmSource.clip == mBGMDict[bgmName])
            return;
        if (fade)
        {
            // A playing track is faded out first and the new clip waits in bgmClipStandby until
            // Update reaches zero; otherwise the new clip starts at once at 0.01 and fades in.
            if (bgmSource.isPlaying)
            {
                bgmState = BGMState.eFadeOut;
                bgmClipStandby = mBGMDict[bgmName];
            }
            else
            {
                bgmState = BGMState.eFadeIn;
                fadeVolume = 0.01f;
                bgmSource.volume = fadeVolume;
                bgmSource.clip = mBGMDict[bgmName];
                bgmSource.Play();
            }
        }
        else
        {
            // Without fade the clip switches at once and keeps the source's current volume.
            bgmSource.Stop();
            bgmSource.clip = mBGMDict[bgmName];
            bgmSource.Play();
        }
    }

    /// <summary>
    /// BGM停止
    /// </summary>
    /// <remarks>
    /// 照会元：
    /// 　なし
    /// </remarks>
    public void StopBGM()
    {
        bgmSource.Stop();
        bgmSource.clip = null;
        fadeVolume = 0f;
        // eStop makes Update skip all fade handling.
        bgmState = BGMState.eStop;
    }

    /// <summary>
    /// 指定したＳＥがＤＢにあるかを検索.
    /// </summary>
    /// <remarks>
    /// 照会元：
    /// 　なし
    /// </remarks>
    /// <param name="seName">ＳＥ名</param>
    /// <returns>
    /// -1: 見つからない
    /// 0以上:見つかった。
    /// </returns>
    private int FindSoundIndex(string seName)
    {
        // Returns the first entry whose SEName matches, or -1 when there is none.
        for (int i = 0; i < mSEMonsterList.Count; i++)
        {
            if (mSEMonsterList[i].SEName == seName)
            {
                return i;
            }
        }

        return -1;
    }

    private int FindPlayerSoundIdx(string seName)
    {
        for (int i = 0; i < mSEPlayerList.Count; i++)
        {
            if (mSEPlayerList[i].SEName == seName)
            {
                return i;
            }
        }
        return -1;
    }

    public void SwitchSE(Boolean flg)
    {
        // Turning SE off also stops sounds already playing; turning it back on restarts nothing.
        isSEOn = flg;
		if( !isSEOn ) {
			StopSE();
		}
	}

    public void SwitchBGM(Boolean flg)
    {
        isBGMOn = flg;
        if (isBGMOn)
            PlayBGM();
        else
            StopBGM();
    }

    void Update()
    {
        if (bgmState == BGMState.eFadeIn)
        {
            // Volume moves by deltaTime / fadeDuration per frame, so with fadeDuration 2 a fade-in
            // from 0.01 reaches mBGMVolume 0.7 after about 1.38 seconds and is clamped there.
            fadeVolume += Time.deltaTime / fadeDuration;
            if (fadeVolume >= mBGMVolume)
            {
                fadeVolume = mBGMVolume;
                bgmState = BGMState.ePlaying;
            }
            bgmSource.volume = fadeVolume;
        }
        else if (bgmState == BGMState.eFadeOut)
        {
            // A fade-out from 0.7 takes 1.4 seconds; at zero the standby clip, if any, starts and
            // fades in, otherwise the state becomes eStop.
            fadeVolume -= Time.deltaTime / fadeDuration;
            if (fadeVolume <= 0.0f)
            {
                fadeVolume = 0.0f;
                bgmSource.volume = fadeVolume;
                bgmSource.Stop();
                if (bgmClipStandby != null)
                {
                    bgmSource.clip = bgmClipStandby;
                    bgmSource.Play();
                    bgmClipStandby = null;
                    bgmState = BGMState.eFadeIn;
                }
                else
                {
                    bgmState = BGMState.eStop;
                }
            }
            bgmSource.volume = fadeVolume;
        }

    }

}
