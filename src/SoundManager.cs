/*
 * Plays and manages the game's audio as a singleton. It keeps one background track in an
 * AudioSource and one jingle object at a time, which lowers the music while it plays, and spawns
 * sound-effect objects from prefabs as children of this object. Each clip is found by formatting
 * an enum ordinal into a clip-table key. The clip is then loaded from Resources or from a holder
 * kept by ResourceManager, and a per-entry fallback clip is used when that lookup yields nothing.
 * Downloadable clips are prepared by turning the table's non-builtin entries into load commands
 * and storing the returned holders. At boot, a static coroutine runs that preparation, the
 * asset-list download and the bundle checks in sequence, polling static completion flags each
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class SoundManager : EL_Singleton<SoundManager> {
    //------------------------------------------------
	//	定義
	//------------------------------------------------
    //  BGMの要素
    // 最終的にファイル名と一致する
    public enum BGM {
        BackBGM, //あさ
        OP, //タイトル
        TitleBack, //アカウント設定
        FriendIsland, //ふれんどあつめる
        Fishing, //FISHING　Ver3
        FishFight, //格闘
        FishDictionary, //図鑑
        StarQuest, //星チケ集める
    };
    // JINGLE_SEのための定義
    // 最終的にファイル名と一致する
    public enum JINGLE {
        /// <summary>
        /// The ordinal becomes the jingle key as "JIN" plus three zero-padded digits plus "_DL",
        /// for example LevelUp (0) gives "JIN000_DL" and FishGet (2) gives "JIN002_DL", so the
        /// order of these entries decides which JingleClips entry each one plays.
        /// </summary>
        LevelUp,
        DailyBonus,
        FishGet
    };
    /// <summary>
    /// SEのための定義
    /// 最終的にファイル名と一致する
    /// </summary>
    public enum SE  {
        /// <summary>
        /// Each ordinal becomes the key "SE" plus three zero-padded digits plus "_DL", for example
        /// CatVoice1 gives "SE000_DL" and Rock (9) gives "SE009_DL". Entries prefixed nouse_ still
        /// hold an ordinal, so removing or reordering any entry shifts every later key and every
        /// slot in playingSEList.
        /// </summary>
        CatVoice1,
        CatVoice2,
        CatVoice3,
        CatVoice4,
        CatVoice5,
        nouse_Run,
        nouse_Click,
        nouse_Tree,
        TreeRemove,
        Rock,
        RockRemove,
        BarnEnter,
        BarnEnter2,
        CoinEnter,
        nouse_CoinEnter2,
        nouse_CoinEnter3,
        Casher,
        PatchTap,
        Seeding,
        SickleTap,
        PatchHarvesting,
        BasketTap,
        nouse_TreeHarvesting,
        Chicken,
        Cow,
        Pig,
        Bee,
        nouse_ChickenAngry,
        nouse_CowAngry,
        nouse_PigAngry,
        nouse_BeeAngry,
        DrumTap,
        nouse_CartainTap,
        Basket2Tap,
        nouse_BeeTap,
        nouse_Processing,
        nouse_Collecting,
        nouse_DecoPartsTap,
        Running,
        Sprinkling,
        nouse_Building,
        nouse_Building2,
        RockBreak,
        CommonTap,
        CommonClose,
        CommonDecide,
        NotEnough,
        nouse_StorageExtend,
        ExperienceEnter,
        RubyEnter,
        PopUpTap,
        CatTap,
        CatTapAngry,
        DRUMROLL,
        BALLOON,
        QuizCorrect,
        QuizUncorrect,
        Ripple,
        ShopExperience,
        FireWorks1,
        FireWorks2,
        MeowConnectStart,
        MeowConnect,
        MeowConnectFailed,
        nouse_MoewConnectSuccess,
        MeowConnect1,
        MeowConnect2,
        MeowConnect3,
        MeowConnect4,
        MeowConnect5,
        MeowFireWorks,
        MakeFriend,
        SailorVoice,
        Like,
        EnterPort,
        DRUMROLLSHORT,
        FishRating1,
        FishRating2,
        FishRating3,
        FishRating4,
        FishRating5,
        FishCast,
        FishSplashDown,
        FishSplashUp,
        FishSplash,
        FishJan,
        Drum,
        FishRodBroken,
        RodGet,
        Shishiodoshi,
        FishAchievement1,
        FishAchievement2,
        RareFishGet,
        GoddessTap,
        Goddess10Tap,
        StarDrop,
        FishAchievementSuccess,
        Drum2,
        Piano,
        Session,
        Vocal,
        Stage,
        Audience,
        Screenshot,
        Phonograph,
        Stage2,
        Stage3,
        Wear,
        MerryGoRound,
        BallPool,
        ClockTower,
        CoinUp,
        CoffeeCup,
        MerryGoRound2,
        ChurchHouse,
        ClockTower2,
        JoyanoKane,
        Shrine,
        Torret2,
        Piano2,
        IceStage1,
        IceStage2,
        IceStage3,
        RoundStage1,
        RoundStage2,
        RoundStage3,
        EasterStage1,
        EasterStage2,
        EasterStage3,
        ExplorerCave,
        ExplorerTimber,
        CoffeeCupFlower,
        HugeTree,
    };
    
    /// <summary>
    /// DefaultBGMVolume is the level that fade-ins and FadeToDefaultVolumeBGM move toward, and
    /// LowBGMVolume is the level FadeToLowVolumeBGM lowers the music to. DefaultSEVolume is only
    /// applied by DefaultVolumeSE; the 0.8f defaults on _Play and PlaySE are separate literals.
    /// </summary>
    public static float DefaultBGMVolume = 1.0f;
    public static float LowBGMVolume = 0.2f;
    public static float DefaultSEVolume = 0.8f;

    /// <summary>
    /// Null when no track is playing; IsPlayingBGM and getCurrentBGM only test this reference.
    /// </summary>
    private AudioSource currentBGM;     //  BGM・SEのオブジェクト
	/// <summary>
	/// Holds a Resources path for the string overload of PlayBGM and an enum name for the BGMClips
	/// overload. A repeat request for the same value is ignored, and StopBGM clears it so the same
	/// track can start again.
	/// </summary>
	private string currentBGMFile = string.Empty;	//ロードしたファイルネーム
    /// <summary>
    /// The last requested volume, stored unclamped. It is reapplied to every new track, so a track
    /// started while the music is lowered or mid-fade starts at that level.
    /// </summary>
    private float currentBGMVolume = 1.0f;
    /// <summary>
    /// Counts nested low-volume requests. Only the first one fades down, and the fade back up runs
    /// only when the count returns to zero.
    /// </summary>
    private int m_MuteRequestCount = 0;
    private int mLastBgmIndex = -1;

    /// <summary>
    /// The single live jingle object. A new jingle destroys it rather than playing alongside it.
    /// </summary>
    private GameObject currentJingle;    
    /// <summary>
    /// Name of the JINGLE currently playing. A request for the same JINGLE while it is set returns
    /// without restarting it, and OnCompleteJingle clears it.
    /// </summary>
    private string currentJingleFile = string.Empty;
    /// <summary>
    /// Set when a new jingle replaces one still playing, so PlayJingle takes the saved pre-jingle
    /// level instead of the already lowered current volume.
    /// </summary>
    private bool isBGMVolumeResume = false;
    /// <summary>
    /// The music volume from before the first jingle in a chain of interrupting jingles.
    /// </summary>
    private float jingleBgmVolume;
    private System.Action callBackJingle = null;

    /// <summary>
    /// Stores a single action, replacing any earlier one. OnCompleteJingle runs it once when a
    /// jingle ends and then clears it.
    /// </summary>
    public void setJingleCallback(System.Action act)
    {
        callBackJingle = act;
    }

    /// <summary>
    /// One slot per SE entry, holding the most recent object started for that SE. Playing the same
    /// SE again overwrites the slot while the older object keeps playing untracked, which is why
    /// StopAllSE also scans the children of this object.
    /// </summary>
    private GameObject[] playingSEList = new GameObject[System.Enum.GetValues(typeof(SoundManager.SE)).Length];  //SEの再生中リスト(SEが重複しても再生可能に)

    /// <summary>
    /// Load progress set by PrepareBGM as finished steps divided by command count; for example 3 of
    /// 12 commands gives 0.25. It is reset to 0 at each call.
    /// </summary>
    public float PrepareBGMPer;

    //------- Boot sound load-------
    private List<BGMClips> m_UIBGMList = new List<BGMClips>();
    /// <summary>
    /// Filled by Initialize with the non-builtin table entries in table order. These lists drive
    /// PrepareUIBGM and UnloadUIBGM.
    /// </summary>
    private List<SEClips> m_UISEList = new List<SEClips>();
    private List<JingleClips> m_UIJingleList = new List<JingleClips>();
    // load中に使う
    private Dictionary<string, ResourceHolder> prepared_bgm
        = new Dictionary<string, ResourceHolder>();

    /// <summary>
    /// Each property returns the live list, so changes made by callers affect later preparation and
    /// unloading.
    /// </summary>
    public List<BGMClips> UIBGMList { get { return m_UIBGMList; } }
    public List<SEClips> UISEList { get { return m_UISEList; } }
    public List<JingleClips> UIJingleList { get { return m_UIJingleList; } }

    //ロード→再生のために起動時に実行
	private void Start() {
        // The load sequence starts only when the scene loaded at Start is named "Boot".
        if (Application.loadedLevelName.Equals("Boot"))
        {
            StartCoroutine(SoundAsyncLoadExec());
        }
    }

    /// <summary>
    /// ジングルを再生する.
    /// 同じジングルの重複再生時は最初から再生する.
    /// 違うジングルの重複再生が入った場合は2曲続けて再生する.
    /// </summary>
    public void PlayJingle(JINGLE index) {
        JingleClips clip = JingleClips.ERROR;
        // Compares against the requested JINGLE name that was stored earlier, so repeating the
        // request while it plays does nothing.
        if (currentJingleFile.Equals(index.ToString())) return;
        // Enum.Parse throws if the formatted key has no matching JingleClips member, so every
        // JINGLE entry needs a matching JIN key.
        string id = string.Format("JIN{0,0:D3}_DL", (int)index);
        clip = (JingleClips)System.Enum.Parse(typeof(JingleClips), id);
        AudioClip _jingle = null;

        // 内部のリソースのフォルダを検索
        if(JingleClipPair.TABLE[(int)clip].is_builtin) {
            _jingle = Resources.Load("Sound/Jingle/" + clip.ToString()) as AudioClip;
        } else {
            ResourceHolder resource = Singleton<ResourceManager>.I.GetResource(clip.ToString());
            if(resource != null && resource.Resource != null) {
                _jingle = resource.Resource as AudioClip;
            }
        }

        // On a miss the clip is switched to the table's fall_back entry and a builtin clip is
        // loaded from Resources through that entry's fall_back field.
        if (_jingle == null)
        {
            clip = JingleClipPair.TABLE[(int)clip].fall_back;
            if (currentJingleFile.Equals(clip.ToString())) return;
            _jingle = Resources.Load("Sound/Jingle/" + JingleClipPair.TABLE[(int)clip].fall_back.ToString()) as AudioClip;
        }

        // With no clip at all, nothing changes: the music is not lowered and any current jingle
        // keeps playing.
        if(_jingle == null) {
            return;
        }

        //------ 既にジングルを再生していたらそれをdestroyして再利用 ------
        if (currentJingle != null)
        {
            // Interrupting a jingle sets this flag: the music is already lowered, and the new jingle
            // restores the volume the destroyed one lowered it from. The destroyed jingle's completion
            // is dropped with it.
            currentJingle.GetComponent<OneShotSE>().SetCompleteDelegate(null);
            isBGMVolumeResume = true;
            Destroy(currentJingle);
            currentJingle = null;
        }
        else
        {
            // First jingle in a chain: the current music volume becomes the level to restore.
            isBGMVolumeResume = false;
        }
        // Stores the requested name, even when a fallback clip is the one actually playing.
        currentJingleFile = index.ToString();

        //ジングル再生
        currentJingle = Instantiate(Resources.Load("Prefabs/Sound/Jingle")) as GameObject;
        // As a child carrying OneShotSE, the jingle is also destroyed by the second pass of
        // StopAllSE.
        currentJingle.transform.parent = this.transform;	//親を設定

        OneShotSE se = currentJingle.GetComponent<OneShotSE>();
        se.SE = _jingle;

        //BGMを25%に下げる
        float oldBgmVolume = isBGMVolumeResume ? jingleBgmVolume : currentBGMVolume;
        jingleBgmVolume = oldBgmVolume;
        isBGMVolumeResume = false;
        SetBGMVolume(oldBgmVolume * 0.25f);

        //ジングルが終了したらBGM復帰
        se.SetCompleteDelegate(() => OnCompleteJingle(oldBgmVolume));

        //SEオフの場合には、鳴らさない
        SE_Config_Controll(currentJingle);
        
    }
    
    /// <summary>
    /// SEを再生する
    /// </summary>
    /// <param name="index"></param>
    public bool Play( SE index , int sub_index = -1)
    {
        return _Play(index, false, sub_index);
    }

    /// <summary>
    /// Same as Play, but the given volume replaces the 0.8 default on the new AudioSource.
    /// </summary>
    public bool Play(SE index, float volume, int sub_index = -1)
    {
        return _Play(index, false, sub_index,volume);
    }
    
    /// <summary>
    /// ループするSEを再生する
    /// </summary>
    /// <param name="index"></param>
    public bool PlayLoop(SE index, int sub_index = -1)
    {
        // The object loops until StopSE, StopAllSE or something else destroys it.
        return _Play(index, true, sub_index);
    }

    /// <summary>
    /// Returns false when neither the clip nor its fallback could be loaded; in that case the slot
    /// for this SE is left unchanged.
    /// </summary>
    public bool _Play( SE index , bool loop , int sub_index, float volume = 0.8f )
    {
        GameObject play_obj = PlaySE(index, sub_index, false, loop,volume);
            
        if( play_obj != null )
        {
            // Overwrites any earlier object for the same SE; that earlier object keeps playing but
            // can no longer be stopped by StopSE(SE).
            playingSEList[(int)index] = play_obj;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 再生中のオブジェクトをすべて破棄する
    /// </summary>
    public void StopAllSE()
    {
        // First pass destroys the tracked objects but leaves the slots set; they compare equal to
        // null only once Unity has finished destroying the objects.
        for (int i = 0; i < playingSEList.Length; i++)
        {
            if( playingSEList[i] != null )
                Destroy(playingSEList[i]);
        }

        //二段階目

        foreach ( Transform child_transform in this.transform )
        {
            // Second pass catches untracked children with OneShotSE: overwritten SE objects,
            // pitch-changed SEs and the current jingle.
            OneShotSE oneshot = child_transform.GetComponent<OneShotSE>();
            if (oneshot != null)
            {
                Destroy(oneshot.gameObject);
            }
        }
        
    }


    /// <summary>
    /// SEを止める
    /// </summary>
    /// <param name="index"></param>
    public void StopSE( SE index )
    {
        // The slot is cleared before the object is destroyed, so IsPlayingSE reports false at
        // once.
        GameObject se_obj = playingSEList[(int)index];
        playingSEList[(int)index] = null;

        if (se_obj == null)
            return;

        Destroy(se_obj);      			//オブジェクトを破棄
    }

    /// <summary>
    /// SEを止める
    /// </summary>
    /// <param name="index"></param>
    public void StopSE(int sub_index)
    {
        // Matches the name "SE(Clone)_N" across every slot, so this finds only objects started
        // with that sub_index; it destroys them without clearing their slots.
        for (int i = 0; i < playingSEList.Length; i++)
        {
            if (playingSEList[i] != null && playingSEList[i].name == _GetSEObjName(sub_index))
                Destroy(playingSEList[i]);
        }
    }

    /// <summary>
    /// SEを無音にする
    /// </summary>
    /// <param name="index"></param>
    public void MuteSE(SE index)
    {
        // Only the most recent tracked object for this SE is silenced; overwritten or untracked
        // copies keep their volume.
        GameObject se_obj = playingSEList[(int)index];

        if (se_obj == null)
            return;

        se_obj.audio.volume = 0f;
    }

    public void DefaultVolumeSE(SE index)
    {
        GameObject se_obj = playingSEList[(int)index];

        if (se_obj == null)
            return;

        se_obj.audio.volume = DefaultSEVolume;
    }
    

    /// <summary>
    /// Returns instance names such as "SE(Clone)" or "SE(Clone)_3" for each tracked slot, in SE
    /// order.
    /// </summary>
    public List<string> GetSEListName()
    {
        List<string> names = new List<string>();
        
        for (int i = 0; i < playingSEList.Length; i++)
        {
            if (playingSEList[i] != null)
            {
                names .Add (playingSEList[i].name);
            }
        }

        return names;
    }


    /// <summary>
    /// For example, 3 gives "SE(Clone)_3". This must match the suffix PlaySE appends to the
    /// Instantiate clone name.
    /// </summary>
    string _GetSEObjName( int sub_index )
    {
        return "SE(Clone)_"+sub_index;
    }

    /// <summary>
    /// SEを再生中か調べる
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsPlayingSE( SE id )
    {
        return playingSEList[ (int)id ] != null;
    }

    /// <summary>
    /// Unlike IsPlayingSE, this checks the clips actually playing under this object. It looks for a
    /// clip whose name starts with "SE" plus the three-digit ordinal, for example Rock gives
    /// "SE009".
    /// </summary>
    public bool IsSEAlive( SE id )
    {
        //２段がけ
        
        string name_prefix = string.Format("SE{0,0:D3}", (int)id);


        foreach (Transform child_transform in this.transform)
        {
            OneShotSE oneshot = child_transform.GetComponent<OneShotSE>();
            if (oneshot != null)
            {
                if( oneshot.SE.name.IndexOf( name_prefix ) == 0 )
                {
                    return true;
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// True only when the most recent tracked object for this SE was started with this sub_index.
    /// </summary>
    public bool IsPlayingSE(SE id , int sub_index )
    {
        GameObject se_obj = playingSEList[(int)id];

        return ( (se_obj!= null) && (_GetSEObjName(sub_index) == se_obj.name) );                                   
    }
    
    /// <summary>
    /// BGMを再生中か調べる
    /// </summary>
    public bool IsPlayingBGM()
    {
        return currentBGM != null;
    }

    /// <summary>
    /// SEをピッチ変更つきで再生したい
    /// </summary>
    /// <param name="index"></param>
    public void PitchChangePlay(SE index)
    {
        // The object is not stored in playingSEList, so only the child scan in StopAllSE can stop
        // it.
        PlaySE(index, -1, true);
    }
    /// <summary>
	/// BGMを停止する
	/// </summary>
    public void StopBGM() {
        // Destroys the track's object without calling Resources.UnloadAsset, unlike the
        // replacement step in PlayBGM.
        if (currentBGM != null)
        {
            //AudioSourceのアタッチされたオブジェクトを削除
            Destroy(currentBGM.gameObject);

            currentBGM = null;
        }
        currentBGMFile = string.Empty;
    }

	/// <summary>
	/// BGMを再生する
	/// </summary>
	/// <param name="path">BGM名</param>
	private void PlayBGM( string path ) {
		// 今と同じものが再生指定された場合は何もしない
        if (currentBGMFile.Equals(path))
            return;

        //リソースフォルダから読み込み
        AudioClip bgm = Resources.Load(path) as AudioClip;
        // The path is a Resources path. If it loads nothing, the current track keeps playing and
        // currentBGMFile stays unchanged.
        if( bgm == null ){
            return;
        }

        //今再生中の物があれば停止・破棄
        if (currentBGM != null)
        {
            //AudioSourceのアタッチされたオブジェクトを削除
            if (currentBGM.clip != null)
            {
                // The old clip is unloaded before its object is destroyed, so the clip does not
                // stay in memory.
                Resources.UnloadAsset(currentBGM.clip);
                currentBGM.clip = null;
            }
            Destroy(currentBGM.gameObject);
            currentBGM = null;
        }

        if (!Property.release)
            Debug.Log("Play" + path);


        //ロードしたファイル名を保持-------
        currentBGMFile = path;

        //プレハブ読み込み
        currentBGM = ((GameObject)Instantiate(Resources.Load("Prefabs/Sound/BGM"))).GetComponent<AudioSource>();	//BGM
        currentBGM.transform.parent = this.transform;	//親を設定

        //鳴らす
        currentBGM.clip = bgm;

        // The stored volume is applied after Play, so the new track inherits any lowered or fading
        // level; then the user's BGM preference decides whether it is muted.
        currentBGM.Play();
        SetBGMVolume(currentBGMVolume);

        BGM_Config_Controll();
        
	}


    /// <summary>
    /// BGMのボリューム
    /// </summary>
    /// <param name="_volume"></param>
    public void SetBGMVolume( float _volume )
    {
        // The raw value is kept and the source gets it clamped, so 1.2 plays at 1.0 but
        // GetBGMVolume returns 1.2. With no track playing, the value simply waits for the next
        // track.
        currentBGMVolume = _volume;
        if (currentBGM != null)
            currentBGM.volume = Mathf.Clamp01(currentBGMVolume);
    }
    public float GetBGMVolume()
    {
        return currentBGMVolume;
    }

    /// <summary>
    /// ジングル再生終了時の処理
    /// </summary>
    void OnCompleteJingle(float oldBgmVolume)
    {
        // PlayJingle resets the flag to false right after reading it, so on this path the saved
        // level is restored and the callback runs.
        if (!isBGMVolumeResume)
        {
            SetBGMVolume(oldBgmVolume);
        }
        else
        {
            isBGMVolumeResume = false;
        }

        currentJingle = null;
        currentJingleFile = string.Empty;

        // The callback is dropped after one call, so each setJingleCallback covers one jingle
        // completion.
        if (callBackJingle != null && isBGMVolumeResume == false)
        {
            callBackJingle();
            callBackJingle = null;
        }
    }


	/// <summary>
	/// SEを再生する
	/// </summary>
	/// <param name="index"></param>
	/// <param name="PitchChange"></param>
	/// <param name="loop"></param>
    private GameObject PlaySE(SE index,int sub_index = -1, bool PitchChange = false , bool loop = false , float volume = 0.8f)
    {
        AudioClip se = null;
        SEClips clip = SEClips.ERROR;
        // Example: index 9 (Rock) gives "SE009_DL". Enum.Parse throws if SEClips lacks that
        // member.
        string id = string.Format("SE{0,0:D3}_DL", (int)index);
        clip = (SEClips)System.Enum.Parse(typeof(SEClips), id);

        // Builtin clips load from Resources/Sound/SE; downloaded ones come from ResourceManager's
        // holder and are missing until prepared.
        if (SEClipPair.TABLE[(int)clip].is_builtin)
        {
            // 内部のリソースのフォルダを検索
            se = Resources.Load("Sound/SE/" + clip.ToString()) as AudioClip;
        } else {
            ResourceHolder resource = Singleton<ResourceManager>.I.GetResource(clip.ToString());
            if(resource != null && resource.Resource != null) {
                se = resource.Resource as AudioClip;
            }
        }

        // Falls back to a builtin Resources clip chosen through the table's fall_back field.
        if (se == null)
        {
            clip = SEClipPair.TABLE[(int)clip].fall_back;
            se = Resources.Load("Sound/SE/" + SEClipPair.TABLE[(int)clip].fall_back.ToString()) as AudioClip;
        }

        // Returning null makes _Play report false and leaves the SE slot alone.
        if (se == null) {
            return null;
        }

        GameObject se_obj = ((GameObject)Instantiate(Resources.Load("Prefabs/Sound/SE"))) ;
        // Parenting under this object lets StopAllSE and IsSEAlive find the effect by scanning
        // children.
        se_obj.gameObject.transform.parent = this.transform;	//親を設定
        se_obj.GetComponent<OneShotSE>().SE = se;

        // Without a sub_index the name stays "SE(Clone)", which StopSE(int) will not match.
        if (sub_index >= 0)
        {
            se_obj.transform.name += "_" + sub_index;
        }

        //ループ設定
        se_obj.audio.loop = loop;

        // Volume is set before the mute preference and pitch are applied; the mute flag is
        // separate from volume.
        AudioSource audio_source = se_obj.GetComponent<AudioSource>();
        if (audio_source != null)
        {
            audio_source.volume = volume;
        }

        SE_Config_Controll(se_obj);

        //ピッチを戻す
        SE_Pitch_Reset( se_obj );

        // The pitch is reset to 1 first, so only pitch-changed calls deviate from it; the random
        // range is 0.95 to 1.15.
        if (PitchChange)
        {
            SE_RandomPitch_Controll(se_obj);
        }

        return se_obj;
    }

    /// <summary>
    /// 再生している曲を返す
    /// </summary>
    /// <returns></returns>
    public GameObject getCurrentBGM()
    {
        // Returns null when no track is playing.
        GameObject retGameObject = null;
        if (currentBGM != null)
        {
            retGameObject = currentBGM.gameObject;
        }
        return retGameObject;
    }

    /// <summary>
    /// BGMのOn/Off状態
    /// </summary>
    public void BGM_Config_Controll()
    {
        // Mutes instead of stopping, so a muted track keeps advancing and is heard again from its
        // current position when unmuted.
        if (PrefsAccessor.GetUseBGM())
        {
            if (currentBGM != null)
            {
                currentBGM.mute = false;
            }
        }
        else
        {
            if (currentBGM != null)
            {
                currentBGM.mute = true;
            }
        }
    }

    /// <summary>
    /// SEのOn/Off状態
    /// </summary>
    /// <param name="in_obj"></param>
    void SE_Config_Controll(GameObject in_obj)
    {
        // Applies the SE preference only to the given object; effects already playing keep their
        // mute state.
        if (PrefsAccessor.GetUseSE())
        {
            if (in_obj != null)
            {
                in_obj.audio.mute = false;
            }
        }
        else
        {
            if (in_obj != null)
            {
                in_obj.audio.mute = true;
            }
        }
    }

    void SE_Pitch_Reset(GameObject in_obj )
    {
        if (in_obj != null)
        {
            in_obj.audio.pitch = 1f;
        }
    }

    /// <summary>
    /// Each call logs the chosen pitch.
    /// </summary>
    void SE_RandomPitch_Controll(GameObject in_obj)
    {
        if (in_obj != null)
        {
            float pitch = UnityEngine.Random.Range(0.95f,1.15f);
            Debug.Log("floatval:"+pitch);
            in_obj.audio.pitch = pitch;
        }
    }
    
    /// <summary>
    /// Collects only non-builtin entries, in table order. It also clears the static ClipDict, which
    /// outlives any single instance.
    /// </summary>
    protected override void Initialize() {
        foreach(BGMClipPair pair in BGMClipPair.TABLE) {
            if(!pair.is_builtin) {
                m_UIBGMList.Add(pair.main);
            }
        }

        foreach(SEClipPair pair in SEClipPair.TABLE) {
            if(!pair.is_builtin) {
                m_UISEList.Add(pair.main);
            }
        }

        foreach(JingleClipPair pair in JingleClipPair.TABLE) {
            if(!pair.is_builtin) {
                m_UIJingleList.Add(pair.main);
            }
        }

        // static save data clear
        ClipDict.Clear();
    }

    public void FadeoutBGM(float time, System.Action onComplete = null) {
        // Clears all pending low-volume requests. The fade starts from DefaultBGMVolume, not the
        // current level, so a lowered track jumps to 1.0 first. For example, time 2 moves it from
        // 1.0 to 0 over about two seconds, then StopBGM runs.
        m_MuteRequestCount = 0;
        StartCoroutine(FadeBGMVolume(time, DefaultBGMVolume, 0f, () => {
            SoundManager sm = SoundManager.GetInstance();
            sm.StopBGM();

            if(onComplete != null) {
                onComplete ();
            }
        }));
    }

    public void FadeinBGM(float time, BGMClips bgm, System.Action onComplete = null) {
        // PlayBGM does nothing if this clip is already current, but the fade from 0 to
        // DefaultBGMVolume still runs.
        m_MuteRequestCount = 0;
        SoundManager.GetInstance().PlayBGM( bgm );
        StartCoroutine(FadeBGMVolume(time, 0f, DefaultBGMVolume, onComplete));
    }

    public void FadeToLowVolumeBGM(float time, System.Action onComplete = null) {
        // Example: two callers lower the music; the count becomes 2 and only the first call fades,
        // so the second call's onComplete is never invoked.
        ++m_MuteRequestCount;

        if(m_MuteRequestCount == 1) {
            StartCoroutine(FadeBGMVolume(time, DefaultBGMVolume, LowBGMVolume, () => {
                if(onComplete != null) {
                    onComplete();
                }
            }));
        }
    }

    public void FadeToDefaultVolumeBGM(float time, bool isForce = false, System.Action onComplete = null) {

        // Example: count 2 becomes 1 with no fade, and the next call reaches 0 and fades from 0.2
        // to 1.0. At count 0 it stays 0 and fades again, and isForce skips the nesting altogether.
        m_MuteRequestCount = Mathf.Clamp(m_MuteRequestCount - 1, 0, int.MaxValue);

        if(isForce) {
            m_MuteRequestCount = 0;
        }
        
        if(m_MuteRequestCount == 0) {
            StartCoroutine(FadeBGMVolume(time, LowBGMVolume, DefaultBGMVolume, () => {
                if(onComplete != null) {
                    onComplete();
                }
            }));
        }
    }

    /// <summary>
    /// Static, so it acts on the singleton. Example: begin 1.0, end 0.2, time 1; at t = 0.5 the
    /// volume is 0.6. If time is 0 or less, the loop is skipped and the volume jumps to end.
    /// Overlapping fades are not cancelled, and each one writes the volume every frame.
    /// </summary>
    public static IEnumerator FadeBGMVolume(float time, float begin, float end, System.Action onComplete = null) {
        SoundManager sm = SoundManager.GetInstance();
        float t = 0f;
        while(t < time) {
            t += Time.deltaTime;
            float a = Mathf.Clamp01(t / time);
            sm.SetBGMVolume(Mathf.Lerp(begin, end, a));
            yield return null;
        }
        sm.SetBGMVolume(end);

        if(onComplete != null) {
            onComplete();
        }
    }

    public float GetSELength(SE index) {
        
        // Example: Rock gives "Sound/SE/SE009". Only Resources is consulted, and -1 is returned
        // when nothing loads there.
        string path = string.Format("Sound/SE/SE{0,0:D3}", (int)index);
        AudioClip clip = Resources.Load(path) as AudioClip;

        if (clip == null)
        {
            return -1.0f;
        }

        return clip.length;
    }

    public void PrepareUIBGM(bool firstFlag, System.Action oncomplete) {
        PrepareBGM(firstFlag, ref m_UIBGMList, ref m_UISEList, ref m_UIJingleList, oncomplete);
    }

    /// <summary>
    /// Removes the prepared holders for every UI list entry; builtin entries are skipped inside
    /// each unload method.
    /// </summary>
    public void UnloadUIBGM() {
        foreach (BGMClips bgm in m_UIBGMList) {
            UnLoadBGM( bgm );
        }
        foreach (SEClips se in m_UISEList) {
            UnLoadSE(se);
        }
        foreach (JingleClips jingle in m_UIJingleList) {
            UnLoadJingle(jingle);
        }
    }
    
    public void PrepareBGM(bool firstFlag, ref List<BGMClips> bgmClipIndex, ref List<SEClips> seClipIndex, ref List<JingleClips> jingleClipIndex, System.Action oncomplete = null) {

        // PrepareBGMPer is reset before the commands are built, so progress from an earlier call
        // is discarded.
        Debug.Log("bgmClipIndex " + bgmClipIndex.Count + " seClipIndex " + seClipIndex.Count);
        
        List<LoadCommand> commands = new List<LoadCommand>();
        PrepareBGMPer = 0;

        LoadCommandSet(firstFlag, ref commands, ref bgmClipIndex, ref seClipIndex, ref jingleClipIndex);

        // With no commands, oncomplete runs at once and ResourceManager is not called.
        if(commands.Count == 0) {
            if(oncomplete != null) {
                Debug.LogWarning("AAAAAAAA");
                oncomplete();
            }
            return;
        }

        Singleton<ResourceManager>.I.Load(commands, (holders) => {
            foreach(KeyValuePair<string, ResourceHolder> pair in holders) {
                // Holders already present are kept, and keys that repeat are not overwritten.
                if(!prepared_bgm.ContainsKey(pair.Key)) {
                    prepared_bgm.Add(pair.Key, pair.Value);
                }
            }

            if(oncomplete != null) {
                Debug.LogError("oncomplete ");
                oncomplete();
            }
        }, (load_progress) => {
            if(load_progress == 0 || commands.Count == 0) {
                PrepareBGMPer = 0;
            } else {
                PrepareBGMPer = (float)load_progress / commands.Count;
            }
        } );
    }
    
    /// <summary>
    /// Only the key, the enum name, is removed from prepared_bgm, and builtin entries are ignored.
    /// </summary>
    public void UnLoadBGM(BGMClips clipindex) {
        if(BGMClipPair.TABLE[(int)clipindex].is_builtin) {
            return;
        }
        
        string bgm_name = clipindex.ToString();
        if(prepared_bgm.ContainsKey(bgm_name)) {
            // AssetBundleだとResourceManagerで
            // HolderをremoveしてGCしてくれる
            prepared_bgm.Remove(bgm_name);
        }
    }
     public void UnLoadSE(SEClips clipindex) {
        if(SEClipPair.TABLE[(int)clipindex].is_builtin) {
            return;
        }
        
        string se_name = clipindex.ToString();
        if(prepared_bgm.ContainsKey(se_name)) {
            // AssetBundleだとResourceManagerで
            // HolderをremoveしてGCしてくれる
            prepared_bgm.Remove(se_name);
        }
    }

    public void UnLoadJingle(JingleClips clipindex) {
        if(JingleClipPair.TABLE[(int)clipindex].is_builtin) {
            return;
        }
        
        string jingle_name = clipindex.ToString();
        if(prepared_bgm.ContainsKey(jingle_name)) {
            // AssetBundleだとResourceManagerで
            // HolderをremoveしてGCしてくれる
            prepared_bgm.Remove(jingle_name);
        }
    }

    public void LoadCommandSet(bool firstFlag, ref List<LoadCommand> commands, ref List<BGMClips> bgmClipIndex, ref List<SEClips> seClipIndex, ref List<JingleClips> jingleClipIndex) {
        // Example with firstFlag true for a file ResourceManager reports present: with no
        // PlayerPrefs key and table version 0 a command is queued; with table version 2 it is
        // skipped; with any saved version of 0 or more it is skipped. With firstFlag false every
        // existing, unprepared entry is queued.
        foreach(BGMClips entry in bgmClipIndex) {
            BGMClips clip = entry;
            
            //内部表示の場合ダウンロードしない
            if(BGMClipPair.TABLE[(int)clip].is_builtin) {
                continue;
            }
            
            //既に読み込んであったらcontinue
            if( prepared_bgm.Where(bgm => bgm.Key == clip.ToString()).Count() > 0){
                continue;
            }

            if(Singleton<ResourceManager>.I.CheckFileExists(clip.ToString())) {
                int version = BGMClipPair.TABLE[(int)clip].version;
                // A saved version under the clip's name overrides the table version.
                if(PlayerPrefs.HasKey(clip.ToString())) {
                    version = PlayerPrefs.GetInt(clip.ToString());
                    //1.10.0からの機能なので、初回DLは強制ダウンロードする
                    if (firstFlag && version >= 0) {
                        continue;
                    }
                }
                if (firstFlag && version > 0) {
                    continue;
                }
                commands.Add(new LoadCommand(clip.ToString(), version));
            } else {
                //ダウンロードを強制するか
                commands.Add(new LoadCommand(clip.ToString(), 0, false, firstFlag));
            }
        }

        // Same decisions as the BGM loop, applied to SEClips.
        foreach(SEClips entry in seClipIndex) {
            SEClips clip = entry;
            if(SEClipPair.TABLE[(int)clip].is_builtin) {
                continue;
            }

            //既に読み込んであったらcontinue
            if (prepared_bgm.Where(bgm => bgm.Key == clip.ToString()).Count() > 0)
            {
                continue;
            }

            if (Singleton<ResourceManager>.I.CheckFileExists(clip.ToString()))
            {
                int version = SEClipPair.TABLE[(int)clip].version;
                if(PlayerPrefs.HasKey(clip.ToString())) {
                    version = PlayerPrefs.GetInt(clip.ToString());
                    //1.10.0からの機能なので、初回DLは強制ダウンロードする
                    if (firstFlag && version >= 0) {
                        continue;
                    }
                }

                if (firstFlag && version > 0) {
                    continue;
                }

                commands.Add(new LoadCommand(clip.ToString(), version));
            }
            else
            {
                //ダウンロードを強制するか
                commands.Add(new LoadCommand(clip.ToString(), 0, false, firstFlag));
            }
        }

        // Same decisions again, applied to JingleClips.
        foreach(JingleClips entry in jingleClipIndex) {
            JingleClips clip = entry;
            if(JingleClipPair.TABLE[(int)clip].is_builtin) {
                continue;
            }

            //既に読み込んであったらcontinue
            if (prepared_bgm.Where(bgm => bgm.Key == clip.ToString()).Count() > 0)
            {
                continue;
            }

            if (Singleton<ResourceManager>.I.CheckFileExists(clip.ToString()))
            {
                int version = JingleClipPair.TABLE[(int)clip].version;
                if(PlayerPrefs.HasKey(clip.ToString())) {
                    version = PlayerPrefs.GetInt(clip.ToString());
                    //1.10.0からの機能なので、初回DLは強制ダウンロードする
                    if (firstFlag && version >= 0) {
                        continue;
                    }
                }
                if (firstFlag && version > 0) {
                    continue;
                }
                commands.Add(new LoadCommand(clip.ToString(), version));
            }
            else
            {
                // Missing files are queued with version 0, and firstFlag is passed as the fourth
                // argument.
                commands.Add(new LoadCommand(clip.ToString(), 0, false, firstFlag));
            }
        }
        
    }
    //------- Boot sound load-------

    public void PlayBGM(BGMClips clipIndex) {

        // 今と同じものが再生指定された場合は何もしない
        if (currentBGMFile.Equals(clipIndex.ToString()))
            return;

        AudioClip bgm = null;

        // Builtin tracks load from Resources/Sound/BGM; others come from ResourceManager's holder.
        if(BGMClipPair.TABLE[(int)clipIndex].is_builtin) {
            bgm = Resources.Load("Sound/BGM/" + clipIndex.ToString()) as AudioClip;
        } else {
            ResourceHolder resource = Singleton<ResourceManager>.I.GetResource(clipIndex.ToString());
            if(resource != null && resource.Resource != null) {
                bgm = resource.Resource as AudioClip;
            }
        }

        if (bgm == null)
        {
            clipIndex = BGMClipPair.TABLE[(int)clipIndex].fall_back;
            // If the fallback track is already playing, it is left running.
            if (currentBGMFile.Equals(clipIndex.ToString())) return;
            bgm = Resources.Load("Sound/BGM/" + BGMClipPair.TABLE[(int)clipIndex].fall_back.ToString()) as AudioClip;
        }

        //今再生中の物があれば停止・破棄
        if (currentBGM != null)
        {
            //AudioSourceのアタッチされたオブジェクトを削除
            if (currentBGM.clip != null)
            {
                Resources.UnloadAsset(currentBGM.clip);
                currentBGM.clip = null;
            }
            Destroy(currentBGM.gameObject);
            currentBGM = null;
        }


        //ロードしたファイル名を保持-------
        currentBGMFile = clipIndex.ToString();
        
        //プレハブ読み込み
        currentBGM = ((GameObject)Instantiate(Resources.Load("Prefabs/Sound/BGM"))).GetComponent<AudioSource>();	//BGM
        currentBGM.transform.parent = this.transform;	//親を設定

        //鳴らす
        currentBGM.clip = bgm;
        // The stored volume and mute preference are reapplied to the new track, as in the string
        // overload.
        currentBGM.Play();

        SetBGMVolume(currentBGMVolume);

        BGM_Config_Controll();
    }

    /// <summary>
    /// Static cache keyed by path, created on first access and cleared by Initialize.
    /// </summary>
    static private Dictionary<string, AudioClip> m_ClipDict = null;
    static public Dictionary<string, AudioClip> ClipDict {
        get {
            if(m_ClipDict == null) {
                m_ClipDict = new Dictionary<string, AudioClip>();
            }
            return m_ClipDict;
        }
    }

    /// <summary>
    /// Only non-null clips are cached, so a missing path is looked up in Resources again on each
    /// call.
    /// </summary>
    static public AudioClip GetClipOnlyResources(string path) {
        AudioClip ac;
        if(ClipDict.TryGetValue(path, out ac)) {
            return ac;
        }

        ac = Resources.Load(path) as AudioClip;
        if(ac != null) {
            ClipDict.Add(path, ac);
        }
        return ac;
    }

    /// <summary>
    /// A cached path is returned even when param is null; otherwise the clip comes from the
    /// SEParameter and is cached when found.
    /// </summary>
    static public AudioClip GetClip(SEParameter param, string path) {
        AudioClip ac;
        if(ClipDict.TryGetValue(path, out ac)) {
            return ac;
        }

        if(param == null) {
            return null;
        }

        ac = param.GetClip(path);
        if(ac != null) {
            ClipDict.Add(path, ac);
        }
        return ac;
    }

    static public IEnumerator SoundAsyncLoadExec()
    {
        Debug.LogWarning("SoundAsyncLoadExec");
        // Waits one second, builds the download list, then prepares the UI clips with firstFlag
        // true.
        yield return new WaitForSeconds(1);
        SetStreamingAssetList();
        SoundPrepareUIBGM(true);

        do
        {
            yield return null;
        } while (!m_SoundPrepareUIBGM);

        Debug.LogWarning("SoundAsyncLoadExec 1");
        // After the first preparation its holders are dropped and a garbage collection is forced.
        SoundManager.GetInstance().UnloadUIBGM();
        GC.Collect();


        // Polls every frame until CheckStreamingAssetList reports that none of the listed names
        // are present.
        do
        {
            yield return null;
        } while (!CheckStreamingAssetList());

        Debug.LogWarning("SoundAsyncLoadExec 2");
        //サウンドリストをDLする
        DownLoadSoundList();
        do
        {
            yield return null;
        } while (!m_DownLoadSoundList);

        // The bundle check runs only when the asset-list request produced a list.
        if (Singleton<ResourceManager>.I.DownloadAssetBundleList != null)
        {
            Debug.LogWarning("SoundAsyncLoadExec 3");
            CheckAndDownloadAssetBundle();
            do
            {
                yield return null;
            } while (!m_CheckAndDownloadAssetBundle);
        }
        Debug.LogWarning("SoundAsyncLoadExec 4");
        // Second preparation with firstFlag false, so every existing, unprepared entry is queued.
        SoundPrepareUIBGM(false);
        do
        {
            yield return null;
        } while (!m_SoundPrepareUIBGM);

        Debug.LogWarning("SoundAsyncLoadExec A");

    }

    /// <summary>
    /// Each static flag is reset when its step starts and set by that step's callback; the boot
    /// coroutine polls it.
    /// </summary>
    static bool m_CheckAndDownloadAssetBundle = false;
	static public void CheckAndDownloadAssetBundle() {
        m_CheckAndDownloadAssetBundle = false;
        Singleton<ResourceManager>.I.CheckAndDownloadAssetBundle(() => {
            m_CheckAndDownloadAssetBundle = true;
        }, false);
    }

    static bool m_SoundPrepareUIBGM = false;
    static public void SoundPrepareUIBGM(bool firstFlag) {
        m_SoundPrepareUIBGM = false;
        SoundManager.GetInstance().PrepareUIBGM(firstFlag, () => {
            Debug.LogWarning("SoundPrepareUIBGM");
            m_SoundPrepareUIBGM = true;
        });
    }

    static bool m_DownLoadSoundList = false;
    static public void DownLoadSoundList()
    {
        m_DownLoadSoundList = false;
        // The list is cleared first, so a failed or error response leaves it null and the boot
        // sequence skips the bundle check.
        Singleton<ResourceManager>.I.DownloadAssetBundleList = null;
        Singleton<HTTPRequest2>.I.RequestAPI<UserAssetListModel>("/user/assetlist", 
                                                                (userAssetList) =>
                                                                {
                                                                    if (!userAssetList.IsError())
                                                                    {
                                                                        Singleton<ResourceManager>.I.DownloadAssetBundleList = userAssetList.downloadSoundList;
                                                                    }

                                                                    // The flag is set on both success and failure, so
                                                                    // the boot sequence never stalls on this step.
                                                                    m_DownLoadSoundList = true;
                                                                }, () =>
                                                                {
                                                                    m_DownLoadSoundList = true;
                                                                });
    }

    static public void SetStreamingAssetList()
    {
        AssetBundleModel asset;
        Singleton<ResourceManager>.I.DownloadAssetBundleList = new List<AssetBundleModel>();
        // Fixed loop counts index straight into each table, so each table must have at least that
        // many entries. Every non-builtin entry is added with version 0.
        for (int i = 0; i < 13; ++i)
        {
            BGMClipPair pair = BGMClipPair.TABLE[i];
            if (!pair.is_builtin)
            {
                asset = new AssetBundleModel();
                asset.name = ((BGMClips)i).ToString();
                asset.version = 0;
                Singleton<ResourceManager>.I.DownloadAssetBundleList.Add(asset);
            }
        }

        for (int i = 0; i < 226; ++i)
        {
            SEClipPair pair = SEClipPair.TABLE[i];
            if (!pair.is_builtin)
            {
                asset = new AssetBundleModel();
                asset.name = ((SEClips)i).ToString();
                asset.version = 0;
                Singleton<ResourceManager>.I.DownloadAssetBundleList.Add(asset);
            }
        }

        for (int i = 0; i < 6; ++i)
        {
            JingleClipPair pair = JingleClipPair.TABLE[i];
            if (!pair.is_builtin)
            {
                asset = new AssetBundleModel();
                asset.name = ((JingleClips)i).ToString();
                asset.version = 0;
                Singleton<ResourceManager>.I.DownloadAssetBundleList.Add(asset);
            }
        }
        
    }

    static public bool CheckStreamingAssetList()
    {
        // Returns false as soon as CheckResource reports any listed name; an empty list returns
        // true.
        foreach (AssetBundleModel asset in Singleton<ResourceManager>.I.DownloadAssetBundleList)
        {
            if (Singleton<ResourceManager>.I.CheckResource(asset.name))
            {
                return false;
            }
        }
        return true;
    }

}
