/*
 * Plays background music and sound effects by enum index from one AudioManager that survives scene
 * loads. The first call for an index creates a child GameObject with an AudioSource, gives it the
 * clip at the same position in the serialized clip arrays, and reuses it from then on. Two on/off
 * flags are read from PlayerPrefs in Awake, block new playback when off, and are saved each time
 * they change. Update counts down a fixed pool of pending play and stop requests and runs each one
 * once its wait has run out. Awake has to run before any other call, because it allocates the pool
 * and the source arrays.
 */
using UnityEngine;

//-----------------------------------
//-------音型管理class
//-----------------------------------
public class AudioManager : MonoBehaviour {

    /// <summary>
    /// PlayerPrefs keys for the two flags: 1 means on and 0 means off. A key that was never saved
    /// is read as 1 in Awake.
    /// </summary>
    public const string PREF_BGM_FLG = "PREF_BGM_FLG";
    public const string PREF_SE_FLG = "PREF_SE_FLG";

    /// <summary>
    /// 再生タイプ
    /// </summary>
    public enum AUDIO_TYPE
    {
        SE,
        BGM,
        /// <summary>
        /// NONE marks an idle request slot. Update skips these slots and sets each slot back to
        /// NONE after it fires.
        /// </summary>
        NONE,
        MAX
    };

    /// <summary>
    /// BGMのインデックス
    /// </summary>
    public enum BGM_INDEX
    {
        /// <summary>
        /// Each value's integer position picks the clip at that index in mBgmResources, so
        /// reordering the enum means reordering the inspector array too.
        /// </summary>
        TITLE,

        AREA_1,
        AREA_2,
        AREA_3,
        AREA_4,
        AREA_5,
        AREA_6,
        AREA_7,
        AREA_8,
        AREA_9,
        AREA_10,
        ENDLESS,
        BOSS,
        BONUS,
        /// <summary>
        /// Sizes mBgmObjs. BgmStop also uses it as the sentinel for "stop every BGM".
        /// </summary>
        MAX_NUM
    }

    /// <summary>
    /// As with BGM, the integer position selects the clip in mSeResources.
    /// </summary>
    public enum SE_INDEX
    {
        ARROW,
        BALLOON_BREAK,
        BALLOON_TOUCH,
        BLOCK_BREAK,
        BT,
        BT_CANCEL,
        CANNON,
        CHARA_OPEN,
        CHARA_SELECT,
        DRAW_CHALK,
        ERASER,
        GAMEOVER,
        GET_CHALK,
        GET_DRILL,
        GET_LENS,
        GET_MAGNET,
        GET_PARACHUTE,
        GET_SMALL,
        GET_SPEEDUP,
        GET_STAR,
        GET_STAR_BIG,
        GOAL,
        RESULT_CLEAR,
        STAGE_OPEN,
        START_COUNT,
        START_COUNT_END,
        TRAMPOLINE,
        USE_DRILL,
        USE_LENS,
        USE_MAGNET,
        USE_PARACHUTE,
        USE_PLANE,
        WARP,
        BIG_ROCK,
        HIGH_SCORE,
        DISTANCE_BONUS,
        CHALK_BONUS,
        ICICLE,
        FIREWORKS,
        /// <summary>
        /// Sizes mSeObjs.
        /// </summary>
        MAX_NUM
    };

    /// <summary>
    /// One delayed request: which sound to play or stop, how many seconds to wait first, and the
    /// loop, start-delay and volume values handed to SePlay or BgmPlay. It is a mutable struct, so
    /// changes only stick when made through the array element, as Update does.
    /// </summary>
    struct tagPlayList
    {
        public AUDIO_TYPE	mType; 
        public SE_INDEX mSeIndex;
        public BGM_INDEX	mBgmIndex;
        public bool mActive;
        public float	mWaitTime;
        public bool		mLoopFlg;
        public float	mSetTime;
        public float    mVolume;

        /// <summary>
        /// Builds an idle slot with type NONE, both indexes at MAX_NUM and active set to true, so
        /// Update ignores it until one of the setters below fills it.
        /// </summary>
        public tagPlayList( AUDIO_TYPE _type )
        {
            mType = AUDIO_TYPE.NONE;
            mSeIndex = SE_INDEX.MAX_NUM;
            mBgmIndex = BGM_INDEX.MAX_NUM;
            mActive = true;
            mWaitTime = 0.0f;
            mLoopFlg = false;
            mSetTime = 0f;
            mVolume = 0f;
        }

        /// <summary>
        /// Turns the slot into an SE request. With _active false, Update stops that sound when the
        /// wait runs out instead of playing it.
        /// </summary>
        public void tagSePlayList(SE_INDEX _index, bool _active = true ,float _waitTime = 0.0f, bool _loop = false ,float _setTime = 0f,float _volume = 1.0f ){
            mType = AUDIO_TYPE.SE;
            mSeIndex = _index;
            mActive = _active;
            mWaitTime = _waitTime;
            mLoopFlg = _loop;
            mSetTime = _setTime;
            mVolume = _volume;
        }

        /// <summary>
        /// BGM counterpart of the setter above. mSeIndex is left as it was, because Update only
        /// reads the index that matches mType.
        /// </summary>
        public void tagBgmPlayList(BGM_INDEX _index, bool _active = true, float _waitTime = 0.0f, bool _loop = false ,float _setTime = 0f,float _volume = 1.0f ){
            mType = AUDIO_TYPE.BGM;
            mBgmIndex  = _index;
            mActive = _active;
            mWaitTime = _waitTime;
            mLoopFlg = _loop;
            mSetTime = _setTime;
            mVolume = _volume;
        }
    }

    /// <summary>
    /// The registered singleton, set by the first Awake or by the lookup in Instance.
    /// </summary>
    private static AudioManager instance;

    /// <summary>
    /// Returns true for the registered instance. Any other AudioManager, such as one placed in a
    /// later scene, destroys its own GameObject.
    /// </summary>
    protected bool CheckInstance()
    {
        if(this == Instance)
        {
            return true;
        }

        Destroy(gameObject);

        return false;
    }

    /// <summary>
    /// Searches the scene when no Awake has registered yet. If none is found, it logs an error and
    /// returns null.
    /// </summary>
    public static AudioManager Instance
    {
        get
        {
            if( instance == null )
            {
                instance = (AudioManager)FindObjectOfType(typeof(AudioManager));
                if(instance == null)
                {
                    Debug.LogError(typeof(AudioManager) + "is nothing");
                }
            }
            return instance;
        }
    }

    public void OnEnable() { }

    public void OnDestroy() { }

    /// <summary>
    /// The first instance registers itself here. Later copies are destroyed by CheckInstance, which
    /// keeps the sources and flags of the first one.
    /// </summary>
    public void Awake()
    {
        if (null == instance)
        {
            instance = this;
        }
		CheckInstance();
        DontDestroyOnLoad( gameObject );
        // Both flags default to 1, so sound is on until the player turns it off.
        mSeFlg = PlayerPrefs.GetInt(PREF_SE_FLG, 1);
        mBgmFlg = PlayerPrefs.GetInt(PREF_BGM_FLG, 1);
        
        // Creates AUDIO_LIST_NUM request slots, all idle.
        mTagPlayLists = new tagPlayList[AUDIO_LIST_NUM];
        for( int i = 0; i < AUDIO_LIST_NUM; ++i )
		{
            mTagPlayLists[i] = new tagPlayList(AUDIO_TYPE.NONE);
        }

        // Each element stays null until BgmPlay or SePlay creates its source.
        mBgmObjs = new GameObject[(int)BGM_INDEX.MAX_NUM];
        mSeObjs = new GameObject[(int)SE_INDEX.MAX_NUM];
    }

    /// <summary>
    /// For each busy slot, the wait drops by the frame time until it reaches zero or less. For
    /// example, a wait of 0.5 at 60 fps fires on about the 30th frame. mSetTime is then passed on
    /// as an extra start delay.
    /// </summary>
    public void Update()
    {
        for( int i = 0; i < AUDIO_LIST_NUM; ++i ){
            
            if( mTagPlayLists[i].mType != AUDIO_TYPE.NONE )
            {
				mTagPlayLists[i].mWaitTime -= Time.deltaTime;
                if (0.0f >= mTagPlayLists[i].mWaitTime)
                {
                    switch( mTagPlayLists[i].mType )
                    {
                        case AUDIO_TYPE.SE:
                            if( mTagPlayLists[i].mActive)
                            {
                                SePlay( mTagPlayLists[i].mSeIndex, mTagPlayLists[i].mLoopFlg, mTagPlayLists[i].mSetTime,mTagPlayLists[i].mVolume );
                            }
                            else
                            {
                                SeStop( mTagPlayLists[i].mSeIndex);
                            }
                            break;

                        case AUDIO_TYPE.BGM:
                            if( mTagPlayLists[i].mActive )
                            {
                                BgmPlay( mTagPlayLists[i].mBgmIndex, mTagPlayLists[i].mLoopFlg, mTagPlayLists[i].mSetTime, mTagPlayLists[i].mVolume);
                            }
                            else
                            {
                                BgmStop( mTagPlayLists[i].mBgmIndex );
                            }
                            break;

                    }
                    // Resetting the type to NONE makes each request run exactly once and frees the
                    // slot.
                    mTagPlayLists[i].mWaitTime = 0.0f;
                    mTagPlayLists[i].mType = AUDIO_TYPE.NONE;
                }
            }
        }
    }

    /// <summary>
    /// When the BGM flag is off, this returns before anything is created. Because PlayDelayed is
    /// used, _setTime is a delay in seconds before the music starts.
    /// </summary>
    public void BgmPlay(BGM_INDEX _bgmIndex, bool _loop = false ,float _setTime = 0f,float _volume = 1.0f,float _pitch = 1.0f )
    {
        if (0 == mBgmFlg)
		{
            return;
        }
        // Unity treats a missing or destroyed object as false here. The new source is parented to
        // the manager so that it persists with it across scenes.
        if (!mBgmObjs[(int)_bgmIndex])
        {
            mBgmObjs[(int)_bgmIndex] = new GameObject(_bgmIndex.ToString());
            mBgmObjs[(int)_bgmIndex].transform.parent = this.transform;
            mBgmObjs[(int)_bgmIndex].AddComponent<AudioSource>();
            mBgmObjs[(int)_bgmIndex].audio.clip = mBgmResources[(int)_bgmIndex];
        }
        if((int)BGM_INDEX.MAX_NUM > (int)_bgmIndex)
        {
            mBgmObjs[(int)_bgmIndex].audio.volume = _volume;
            mBgmObjs[(int)_bgmIndex].audio.pitch = _pitch;
            mBgmObjs[(int)_bgmIndex].audio.PlayDelayed(_setTime);
            mBgmObjs[(int)_bgmIndex].audio.loop = _loop;
        }
        else
        {
            Debug.Log("Over Index");
        }
    }

    /// <summary>
    /// Same on/off gating as BgmPlay. A looping sound starts at once and ignores _setTime, while
    /// other sounds wait _setTime seconds. Each index owns one AudioSource, so replaying an index
    /// reuses that source instead of layering a second copy.
    /// </summary>
    public void SePlay(SE_INDEX _seIndex, bool _loop = false, float _setTime = 0f,float _volume = 1.0f,float _pitch = 1.0f )
    {
        if (0 == mSeFlg)
		{
            return;
        }
        if (!mSeObjs[(int)_seIndex])
        {
            mSeObjs[(int)_seIndex] = new GameObject(_seIndex.ToString());
            mSeObjs[(int)_seIndex].transform.parent = this.transform;
            mSeObjs[(int)_seIndex].AddComponent<AudioSource>();
            mSeObjs[(int)_seIndex].audio.clip = mSeResources[(int)_seIndex];
        }
        if ((int)SE_INDEX.MAX_NUM > (int)_seIndex)
        {
            mSeObjs[(int)_seIndex].audio.volume = _volume;
            mSeObjs[(int)_seIndex].audio.pitch = _pitch;
            mSeObjs[(int)_seIndex].audio.loop = _loop;
            if (_loop)
            {
                mSeObjs[(int)_seIndex].audio.Play();
            }else{
               mSeObjs[(int)_seIndex].audio.PlayDelayed(_setTime);
            }
           
        }
        else
        {
            Debug.Log("Over Index");
        }
    }

    /// <summary>
    /// With the default MAX_NUM, every BGM source created so far is stopped; otherwise only the
    /// given one is stopped. The on/off flag is not checked, so stopping always works.
    /// </summary>
    public void BgmStop(BGM_INDEX _bgmIndex = BGM_INDEX.MAX_NUM)
    {
        if(_bgmIndex == BGM_INDEX.MAX_NUM)
        {
            for(int i = 0; i<mBgmObjs.Length; ++i)
            {
                if(mBgmObjs[i]) 
                {
                    mBgmObjs[i].audio.Stop();
                }
            }
            return;
        }

        if ((int)BGM_INDEX.MAX_NUM > (int)_bgmIndex)
        {
            if (mBgmObjs[(int)_bgmIndex]) 
            {
                mBgmObjs[(int)_bgmIndex].audio.Stop();
            }
        }
        else
        {
            Debug.Log("Over Index");
        }
    }

    /// <summary>
    /// Does nothing for an index whose source was never created.
    /// </summary>
    public void SeStop(SE_INDEX _seIndex )
    {
        if (SE_INDEX.MAX_NUM > _seIndex)
        {
            if (mSeObjs[(int)_seIndex])
            {
                mSeObjs[(int)_seIndex].audio.Stop();
            }
        }
        else
        {
            Debug.Log("Over Index");
        }
    }

    /// <summary>
    /// Returns false for an index that has never been played, because no source exists yet.
    /// </summary>
    public bool IsBgmPlaying(BGM_INDEX _bgmIndex)
    {
        if( (int)BGM_INDEX.MAX_NUM > (int)_bgmIndex )
        {
            if( !mBgmObjs[(int)_bgmIndex] ){
                return false;
            }
            return mBgmObjs[(int)_bgmIndex].audio.isPlaying;
        }else{
            Debug.Log("Over Index");
            return false;
        }
    }

    public bool IsSePlaying(SE_INDEX _seIndex)
    {
        if( (int)SE_INDEX.MAX_NUM > (int)_seIndex )
        {
            if( !mSeObjs[(int)_seIndex] ){
                return false;
            }
            return mSeObjs[(int)_seIndex].audio.isPlaying;
        }else{
            Debug.Log("Over Index");
            return false;
        }
    }

    /// <summary>
    /// Saves straight away. Music that is already playing keeps playing; only later BgmPlay calls
    /// are blocked.
    /// </summary>
    public void SetBgmFlg(bool _flg)
    {
        mBgmFlg = _flg ? 1 : 0;
        PlayerPrefs.SetInt(PREF_BGM_FLG, mBgmFlg);
        PlayerPrefs.Save();
    }

    public void SetSeFlg(bool _flg)
    {
        mSeFlg = _flg ? 1 : 0;
        PlayerPrefs.SetInt(PREF_SE_FLG, mSeFlg);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Any stored value other than 1 counts as off.
    /// </summary>
    public bool GetBgmFlg()
    {
        return mBgmFlg == 1? true : false;
    }

    public bool GetSeFlg()
    {
        return mSeFlg == 1? true : false;
    }

    /// <summary>
    /// Sets 0 to 1 and anything else to 0, then saves.
    /// </summary>
    public void ReverseBgmFlg()
    {
        mBgmFlg = mBgmFlg==0? 1 : 0;
        PlayerPrefs.SetInt(PREF_BGM_FLG, mBgmFlg);
        PlayerPrefs.Save();
    }

    public void ReverseSeFlg()
    {
        mSeFlg = mSeFlg==0? 1 : 0;
        PlayerPrefs.SetInt(PREF_SE_FLG, mSeFlg);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Only affects a source that already exists. The next BgmPlay overwrites the pitch with its
    /// own _pitch argument.
    /// </summary>
    public void ChangeBgmPitch( BGM_INDEX _bgmIndex, float _pitch )
    {
        if((int)BGM_INDEX.MAX_NUM > (int)_bgmIndex )
        {
            if( mBgmObjs[(int)_bgmIndex] ){
                mBgmObjs[(int)_bgmIndex].audio.pitch = _pitch;
            }
        }else{
            Debug.Log("Over Index");
        }
    }

    public void ChangeSePitch( SE_INDEX _seIndex, float _pitch)
    {
        if((int)SE_INDEX.MAX_NUM > (int)_seIndex )
        {
            if( mSeObjs[(int)_seIndex] ){
                mSeObjs[(int)_seIndex].audio.pitch = _pitch;
            }
        }else{
            Debug.Log("Over Index");
        }
    }

    /// <summary>
    /// The next BgmPlay overwrites this volume with its _volume argument.
    /// </summary>
    public void ChangeBgmVolume(BGM_INDEX _bgmIndex, float _volume = 1.0f)
    {
        if ((int)BGM_INDEX.MAX_NUM > (int)_bgmIndex)
        {
            if (mBgmObjs[(int)_bgmIndex])
            {
                mBgmObjs[(int)_bgmIndex].audio.volume = _volume;
            }
        }
        else
        {
            Debug.Log("Over Index");
        }
    }




    /// <summary>
    /// Size of the request pool. Awake reads it for both the allocation and the init loop.
    /// </summary>
    private int AUDIO_LIST_NUM = 100;

    
    /// <summary>
    /// Mirror the PlayerPrefs values: 1 for on, 0 for off.
    /// </summary>
    private int mBgmFlg;
    private int mSeFlg;
    
    private GameObject[] mBgmObjs;  //!< BGM
    private GameObject[] mSeObjs;   //!< SE

	/// <summary>
	/// Filled in the inspector in enum order. The first play of an index reads the entry at that
	/// index.
	/// </summary>
	[SerializeField] private AudioClip[] mBgmResources;
    [SerializeField] private AudioClip[] mSeResources;

    /// <summary>
    /// Pending delayed requests, ticked in Update.
    /// </summary>
    tagPlayList[] mTagPlayLists;
}
