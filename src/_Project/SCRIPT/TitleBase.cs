/*
 * Runs the title screen. Start sets landscape-only rotation, starts the title BGM through
 * AudioManager unless it is already playing, spawns a random background, shows ads, and animates
 * the school-series button and its NEW badge. Update handles the back key, and the Click handlers
 * play the button SE before fading to another scene, opening help or rankings, or opening share
 * links. load_flg is set when a scene fade begins and keeps the back key from acting during the
 * transition.
 */
using UnityEngine;
using System.Collections;

//-----------------------------------
//-------タイトル系統の基底scene class
//-------
//-----------------------------------
public class TitleBase : MonoBehaviour
{
    /// <summary>
    /// タイトルシーンのインデックス
    /// </summary>
	public const int SCENE_TITLE = 0;

    /// <summary>
    /// Moves to another scene by name; it is used by ClickStart and ClickSchoolSeries.
    /// </summary>
    public Fade fade;

    /// <summary>
    /// Becomes true once a scene fade has begun, and Update then ignores Escape.
    /// </summary>
    private bool load_flg = false;

    public HelpScene helpScene;

    /// <summary>
    /// Background prefabs; one is picked at random each time the title opens.
    /// </summary>
    [SerializeField]
    private GameObject[] mBackGround;
    
    [SerializeField]
    private GameObject mBackGroundParent;

    [SerializeField]
    [Header("学校シリーズボタン")]
    private GameObject schoolSeriesButton;

    [SerializeField]
    [Header("学校シリーズチェック")]
    private tk2dSpriteController schoolSeriesCheck;
    /// <summary>
    /// PlayerPrefs key for a launch counter that cycles from 0 to 4 and decides whether the NEW
    /// badge shows.
    /// </summary>
    private string SCHOOL_SERIES_CHECK_CNT = "SCHOOL_SERIES_CHECK_CNT";


    void Start()
    {
        // 端末の向きの制限
        Screen.autorotateToLandscapeLeft   = true;
        Screen.autorotateToLandscapeRight  = true;
        Screen.autorotateToPortrait        = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.orientation = ScreenOrientation.AutoRotation;

        // AudioManager survives scene loads, so this check keeps title music that is already
        // looping from restarting.
        if( !AudioManager.Instance.IsBgmPlaying( AudioManager.BGM_INDEX.TITLE ) )
        {
            AudioManager.Instance.BgmPlay( AudioManager.BGM_INDEX.TITLE, true );
        }
        // フレームレートを固定
        Application.targetFrameRate = 60;

        // Sets global physics gravity to -80 on y for every scene loaded after this one.
        Physics.gravity = new Vector3(0, -80, 0);
        // 背景の切り替え
        var tmpBgObj = (GameObject)Instantiate(mBackGround[Random.Range(0, mBackGround.Length)], default(Vector3), default(Quaternion));
        // Parenting the background and zeroing its local position puts it at the parent's origin.
        tmpBgObj.transform.parent = mBackGroundParent.transform;
        tmpBgObj.transform.localPosition = Vector3.zero;

        AdManager.Instance.ShowiMobileSpotIn(AdManager.INTERSTITIAL_TYPE.TITLE);
        AdManager.Instance.ShowiMobileBanner(true, AdManager.BANNER_POS.CENTER);

        // IOS でのゲームセンター読み込み
         if(Application.platform == RuntimePlatform.IPhonePlayer)
         {
            // Leaderboard sign-in only runs on iPhone.
            RankingUtility.Auth();
         }

        // VER103.のアップデート
        if(PlayerPrefs.GetInt("UPDATE_VER103", 0) == 0)
        {
            // One-time change: the flag is saved first, then SELECT_CHARA_DATA goes up by 4 just
            // once. For example, a stored 2 becomes 6.
            PlayerPrefs.SetInt("UPDATE_VER103", 1);
            var tmpChara = PlayerPrefs.GetInt("SELECT_CHARA_DATA", 0);
            tmpChara += 4;
            PlayerPrefs.SetInt("SELECT_CHARA_DATA", tmpChara);
        }

        // The button wobble starts after a random delay of 2 to 2.5 seconds.
        StartCoroutine(_StartSchoolSeriesButtonAni(Random.Range(2.0f, 2.5f)));
        
        // NEWマークの表示
        schoolSeriesCheck.gameObject.SetActive(PlayerPrefs.GetInt(SCHOOL_SERIES_CHECK_CNT, 0) == 0);
        // Tracing the counter: a stored 0 shows the badge and saves 1, and a stored 4 hides it and
        // saves 0. The badge therefore appears on launches 1, 6, 11 and so on.
        PlayerPrefs.SetInt(SCHOOL_SERIES_CHECK_CNT, (PlayerPrefs.GetInt(SCHOOL_SERIES_CHECK_CNT, 0) + 1) % 5); // 5回起動したらまた表示される
        if(schoolSeriesCheck.gameObject.activeSelf)
        {
            // Clears any earlier tweens, then starts the badge at zero scale and full opacity so
            // that it pops in from nothing.
            iTween.Stop(schoolSeriesCheck.gameObject);
            schoolSeriesCheck.transform.localScale = new Vector3(0, 0, 1);
            schoolSeriesCheck.ColorA= 1.0f;
            // Grows the badge from 0 to 1 over one second, after a 4.5-second delay.
            iTween.ScaleTo(schoolSeriesCheck.gameObject, iTween.Hash(
                iTween.PARAM_LIST.IS_LOCAL, true,
                iTween.PARAM_LIST.X, 1f,
                iTween.PARAM_LIST.Y, 1f,
                iTween.PARAM_LIST.TIME, 1.0f,
                iTween.PARAM_LIST.DELAY, 4.5f
            ));    
            // 5.5 is the 4.5-second delay plus the 1-second pop-in, so the pulsing starts just as
            // the pop-in ends.
            StartCoroutine(_SchoolSeriesCheckScaling(5.5f));       
        }
    }
    /// <summary>
    /// Resets the button's rotation, then punches it by 30 degrees around z in a loop, each punch
    /// lasting one second after a three-second delay.
    /// </summary>
    IEnumerator _StartSchoolSeriesButtonAni(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        schoolSeriesButton.transform.localEulerAngles = new Vector3(0, 0, 0);
        iTween.PunchRotation(schoolSeriesButton, iTween.Hash(
            "z", 30f,
            "delay", 3.0f,
            "time", 1.0f,
            "islocal", true,
            "looptype", iTween.LoopType.loop
        ));         
    }

	/// <summary>
	/// Pulses the badge between scale 1 and 1.1 with an ease-in-out back-and-forth loop.
	/// </summary>
	IEnumerator _SchoolSeriesCheckScaling(float _delay)
	{
		yield return new WaitForSeconds(_delay);

		iTween.ScaleTo(schoolSeriesCheck.gameObject, iTween.Hash(
			iTween.PARAM_LIST.IS_LOCAL, true,
			iTween.PARAM_LIST.X, 1.1f,
			iTween.PARAM_LIST.Y, 1.1f,
			iTween.PARAM_LIST.TIME, 1.0f,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInOutSine,
			iTween.PARAM_LIST.LOOP_TYPE, iTween.LoopType.pingPong
		));
	}

    void Update()
    {
        // 「戻る」 ボタン
        if ( Input.GetKeyUp(KeyCode.Escape) && !load_flg)
        {
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT_CANCEL);
            // An open help screen is closed first; only after that does the back key reach the
            // platform branch.
            if(helpScene.showFlg)
            {
                helpScene.Close();
            }
            else 
            {
                // Android shows an ad, iPhone quits, and other platforms do nothing.
                if( Application.platform == RuntimePlatform.Android){
                    AdManager.Instance.ShowBead();
                }
                if( Application.platform == RuntimePlatform.IPhonePlayer){
                    Application.Quit();
                }
                // ゲームを終了させます。
            }
        }
    }

    /// <summary>
    /// スタートボタン押し込み
    /// </summary>
	void ClickStart()
    {
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);

        // load_flg is set right after the fade starts, which locks the back key until the scene
        // changes.
        fade.StartFade("CharaSelect");

        load_flg = true;

        // Hides the centre banner that Start showed.
        AdManager.Instance.ShowiMobileBanner(false, AdManager.BANNER_POS.CENTER);
    }

    void ClickHelpScene()
    {
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
        helpScene.Pop();
    }

    void ClickRankingScene()
    {
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
         if(Application.platform == RuntimePlatform.Android)
         {
            // On Android, a tap while not connected only connects, and the leaderboard opens on a
            // later tap. On iPhone it opens directly.
            if( !GameCenterManagerCustom.instance.IsConnect() )
            {
                GameCenterManagerCustom.instance.Connect();
            }
            else
            {
                GameCenterManagerCustom.instance.ShowLeaderBoard(0);
            }
     
         }
         if(Application.platform == RuntimePlatform.IPhonePlayer)
         {
            GameCenterManagerCustom.instance.ShowLeaderBoard(0);
         }
    }

    void ClickGoogle()
    {
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
        // Connects only on Android; on other platforms this just plays the button sound.
        if(Application.platform == RuntimePlatform.Android)
        {
            GameCenterManagerCustom.instance.Connect();
        }
    }

    /// <summary>
    /// 学校シリーズボタン
    /// </summary>
    void ClickSchoolSeries()
    {
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
        // Same sequence as ClickStart, but it fades to the school-series scene.
        load_flg = true;

        fade.StartFade("SchoolSeries");

        AdManager.Instance.ShowiMobileBanner(false, AdManager.BANNER_POS.CENTER);
    }

    /// <summary>
    /// ツイート
    /// </summary>
    void ClickTwitter()
    {
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
        var text = @"「チョークダッシュDX」チョークを使って棒人間を操れ！";
        // The store link stays empty on platforms other than Android and iPhone.
        string url = string.Empty;
        if (Application.platform == RuntimePlatform.Android) {
            url = "https://play.google.com/store/apps/details?id=com.example.chalkdashdx";
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            url = "https://itunes.apple.com/jp/app/chalkdashdx/idYOUR_APP_ID?l=ja&ls=1&mt=8";
        }
        var secondText = @"文房具系アプリでおなじみのLORMERIO！ホームページもチェック！";
        var secondUrl = "http://studio.example";
        // The message, store link, second line and second link are joined with spaces and escaped
        // as one query value for the tweet intent.
        Application.OpenURL("http://twitter.com/intent/tweet?text="+WWW.EscapeURL(text+" "+url
                                                            +" "+secondText+" "+secondUrl));
    }


    /// <summary>
    /// line
    /// </summary>
    void ClickLine()
    {
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
        var text = @"「チョークダッシュDX」チョークを使って棒人間を操れ！";
        string url = string.Empty;
        if (Application.platform == RuntimePlatform.Android) {
            url = "https://play.google.com/store/apps/details?id=com.example.chalkdashdx";
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            url = "https://itunes.apple.com/jp/app/chalkdashdx/idYOUR_APP_ID?l=ja&ls=1&mt=8";
        }
        var secondText = @"文房具系アプリでおなじみのLORMERIO！ホームページもチェック！";
        var secondUrl = "http://studio.example";
        // Same message as the tweet, but escaped with UTF-8 given explicitly for the LINE text
        // share.
        Application.OpenURL("http://line.naver.jp/R/msg/text/?"+WWW.EscapeURL(text+" "+url
                                                            +" "+secondText+" "+secondUrl,System.Text.Encoding.UTF8));
    }


    /// <summary>
    /// satboxへのリンクへ飛ぶ
    /// </summary>
    void ClickLormerio()
    {
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);

        // Opens the developer's page in the store for the platform; other platforms open nothing.
        if(Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/jp/artist/example-studio/idYOUR_ARTIST_ID");
        }
    }
}
