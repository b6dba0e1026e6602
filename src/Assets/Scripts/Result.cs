/*
 * Shows the end-of-run result panel. StartResult computes the score, the earned points and the
 * held points, plus distance and total for endless runs. It saves the points and any new record to
 * PlayerPrefs, starts the title animation and installs one of four state methods in mResultState.
 * FixedUpdate then redraws every counter from the disp_ values each tick and calls that method,
 * which waits out mDelayTime and steps through title set-up, background fade, sliding in the
 * number rows and counting each value up. The share and navigation handlers reuse the area, stage,
 * result type and totals stored by Start and StartResult.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class Result : MonoBehaviour
{
	/// <summary>
	/// Chooses which title, number list and state method StartResult uses. GAME_OVER is turned into
	/// ENDLESS when the selected area is the endless area.
	/// </summary>
	public enum RESULT_TYPE
	{
		GAME_CLEAR = 0,
		GAME_OVER = 1,
		ENDLESS = 2,
		BOSS_LOSE = 3
	}

	/// <summary>
	/// Signature of the four per-result state methods. StartResult assigns one to mResultState, and
	/// FixedUpdate calls it every tick.
	/// </summary>
	private delegate void ResultStateMethod();

	/// <summary>
	/// Step values for State. The order of steps comes from each state method, not from these
	/// numbers. Clear runs FADE_IN, ANIMATION, SCORE, GET_POINT, HAVE_POINT, END. The other types
	/// start at TITLE_SET before FADE_IN, and endless adds ADVANCED_DISTANCE after ANIMATION and
	/// TOTAL_SCORE after SCORE.
	/// </summary>
	private const int STATE_NONE = 0;

	private const int STATE_ANIMATION = 1;

	private const int STATE_SCORE = 2;

	private const int STATE_GET_POINT = 3;

	private const int STATE_HAVE_POINT = 4;

	private const int STATE_END = 5;

	private const int STATE_FADE_IN = 6;

	private const int STATE_TITLE_SET = 7;

	private const int STATE_ADVANCED_DISTANCE = 8;

	private const int STATE_TOTAL_SCORE = 9;

	/// <summary>
	/// Current step of the active state method. NONE and END do nothing, so reaching END leaves the
	/// panel idle.
	/// </summary>
	private int State;

	public Fade fade;

	public TextMesh score_text;

	public TextMesh get_point_text;

	public TextMesh have_point_text;

	/// <summary>
	/// Endless-layout copies of the counters. FixedUpdate writes both layouts every tick, whichever
	/// one is visible.
	/// </summary>
	[SerializeField]
	private TextMesh endless_score_text;

	[SerializeField]
	private TextMesh endless_get_point_text;

	[SerializeField]
	private TextMesh endless_have_point_text;

	[SerializeField]
	private TextMesh endless_advanced_distance_text;

	[SerializeField]
	private TextMesh endless_total_point_text;

	/// <summary>
	/// Final values, computed once in StartResult and used as the count-up targets.
	/// </summary>
	private float score_float;

	private float get_point_float;

	private float have_point_float;

	private float advanced_dinstance_float;

	private float total_point_float;

	/// <summary>
	/// Values currently displayed. Each step raises one of these toward its target, then sets it
	/// exactly to the target once it is reached or passed.
	/// </summary>
	private float disp_score_float;

	private float disp_get_point_float;

	private float disp_have_point_float;

	private float disp_advanced_dinstance_float;

	private float disp_total_point_float;

	/// <summary>
	/// Per-tick increments, each one thirtieth of its target, so a count-up takes about 30 ticks. A
	/// zero target gives a zero step, and that step ends at once because 0 &lt; 0 is false. The
	/// held-point step is also earned points / 30, because it counts up from the old saved total.
	/// </summary>
	private float disp_score_plus;

	private float disp_get_point_plus;

	private float disp_have_point_plus;

	private float disp_advanced_dinstance_float_plus;

	private float disp_total_point_float_plus;

	public Player player;

	[SerializeField]
	private GameObject mGameOverAnchor;

	[SerializeField]
	private GameObject mGameClearAnchor;

	[SerializeField]
	private GameObject mGameClearBonusAnchor;

	[SerializeField]
	private GameObject mNextButton;

	[SerializeField]
	private GameObject mGameOverTitle;

	private Vector3 mGameOverTitleDefPos;

	[SerializeField]
	private GameObject mGameClearTitle;

	[SerializeField]
	private GameObject mBossLoseTitle;

	[SerializeField]
	private GameObject mNumListNormal;

	[SerializeField]
	private GameObject mNumListEndless;

	[SerializeField]
	private iTweenController mResultButtonAnimation;

	[SerializeField]
	private iTweenController[] mNumListAnimation;

	[SerializeField]
	private iTweenController[] mEndlessNumListAnimation;

	/// <summary>
	/// Wait after the last number row slides in and before counting starts.
	/// </summary>
	[SerializeField]
	private float COUNT_UP_DELAY;

	/// <summary>
	/// Seconds left before the state method acts again. Every state method subtracts the tick time
	/// first and skips its whole switch while this stays above zero.
	/// </summary>
	private float mDelayTime;

	/// <summary>
	/// Index of the next number row to slide in; StartResult resets it to 0.
	/// </summary>
	private int mMoveAnimationCnt;

	[SerializeField]
	private tk2dSpriteController mResultBack;

	[SerializeField]
	private tk2dSpriteController star1;

	[SerializeField]
	private tk2dSpriteController star2;

	[SerializeField]
	private tk2dSpriteController star3;

	/// <summary>
	/// Duration of the background and star fade, and also of the title's settling move and scale.
	/// </summary>
	[SerializeField]
	private float BACK_FADE_TIME;

	/// <summary>
	/// Elapsed fade time; the fade alpha is this divided by BACK_FADE_TIME.
	/// </summary>
	private float mBackFadeTime;

	private int area;

	private int stage;

	private Vector3 mCalcVector3;

	private ResultStateMethod mResultState;

	[SerializeField]
	private ParticleSystem[] mScoreEffect;

	[SerializeField]
	private GameObject mBonusSprite;

	public ResultTips mResultTips;

	private RESULT_TYPE mResultType;

	/// <summary>
	/// Extra wait that the boss-lose path inserts after its title settles and before the fade
	/// begins.
	/// </summary>
	private float mFadeWait;

	[SerializeField]
	private FireworksEffectsManager mFireworksEffectsManager;

	[SerializeField]
	private ParticleSystem mClearTitleEffect;

	/// <summary>
	/// Added to the player's score in StartResult, after player.CheckStockScore has run.
	/// </summary>
	public int mStockScore;

	[SerializeField]
	public GameObject mTwitterBt;

	[SerializeField]
	public GameObject mLineBt;

	[SerializeField]
	public ReviewDialog reviewDialog;

	[SerializeField]
	public HighScoreMark highScoreMark;

	[SerializeField]
	public HighScoreMark endlessHighScoreMark;

	/// <summary>
	/// Set when this run beat the stored best. The clear and endless paths then show their
	/// high-score mark once the matching count finishes.
	/// </summary>
	private bool highScoreFlg;

	[SerializeField]
	private ResultStar resultStar;

	[SerializeField]
	private GameObject normalTitleScore;

	[SerializeField]
	private GameObject normalGetPoint;

	[SerializeField]
	private GameObject normalTitleHavePoint;

	private void Start()
	{
		// Area and stage are read once here and used by StartResult, the next button and both
		// share messages.
		area = PlayerPrefs.GetInt("SELECT_AREA");
		stage = PlayerPrefs.GetInt("SELECT_STAGE");
		// For area 10 stage 8 the next button is hidden.
		if (area == 10 && stage == 8)
		{
			mNextButton.SetActive(false);
		}
		// Hides the panel until StartResult runs. This expects Start to run while the object is
		// active at scene load, because StartResult turns it back on.
		base.gameObject.SetActive(false);
		// Recorded while the title is at rest. StartResult raises the title, and the TITLE_SET
		// step returns it, and also the boss title, to this y.
		mGameOverTitleDefPos = mGameOverTitle.transform.position;
	}

	/// <summary>
	/// Fills in every target, saves points and records, and arms the state machine. Each call adds
	/// the earned points to GAME_PLAY_POINT again.
	/// </summary>
	public void StartResult(RESULT_TYPE _resultType = RESULT_TYPE.ENDLESS, float _fadeWait = 0f)
	{
		resultStar.gameObject.SetActive(false);
		base.gameObject.SetActive(true);
		// A game over in the endless area is treated as an endless result for the rest of this
		// method and for the state method picked below.
		if (PlayerPrefs.GetInt("SELECT_AREA", 0) == Define.AREA_ENDLESS && _resultType == RESULT_TYPE.GAME_OVER)
		{
			_resultType = RESULT_TYPE.ENDLESS;
		}
		mResultType = _resultType;
		mFadeWait = _fadeWait;
		disp_score_float = 0f;
		disp_get_point_float = 0f;
		// The held-point display starts from the saved total read here, before the new total is
		// written below, so it counts from the old value up to the new one.
		disp_have_point_float = PlayerPrefs.GetInt("GAME_PLAY_POINT", 0);
		disp_advanced_dinstance_float = 0f;
		disp_total_point_float = 0f;
		// CheckStockScore runs before score and mStockScore are read.
		player.CheckStockScore();
		score_float = player.score.score + mStockScore;
		// Normal runs earn a tenth of the score, so 1500 gives 150P. Endless runs instead earn a
		// twentieth of the total: score 1500 plus distance 500 gives a total of 2000 and 100P.
		get_point_float = score_float / 10f;
		advanced_dinstance_float = player.Distance;
		total_point_float = score_float + advanced_dinstance_float;
		if (_resultType == RESULT_TYPE.ENDLESS)
		{
			get_point_float = total_point_float / 20f;
		}
		// Example: 1000 saved plus 150 earned gives 1150. Earned 123.4 on 1000 gives a target of
		// 1123.4, which displays and saves as 1123 because both casts truncate.
		have_point_float = PlayerPrefs.GetInt("GAME_PLAY_POINT", 0) + get_point_float;
		disp_score_plus = score_float / 30f;
		disp_get_point_plus = get_point_float / 30f;
		disp_have_point_plus = get_point_float / 30f;
		disp_advanced_dinstance_float_plus = advanced_dinstance_float / 30f;
		disp_total_point_float_plus = total_point_float / 30f;
		// Points are saved here, before any animation, so they are kept even if the player leaves
		// the panel early.
		PlayerPrefs.SetInt("GAME_PLAY_POINT", (int)have_point_float);
		// Sets each area, endless, boss and bonus track to volume 0.3, whichever one is playing.
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.AREA_1, 0.3f);
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.AREA_2, 0.3f);
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.AREA_3, 0.3f);
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.AREA_4, 0.3f);
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.AREA_5, 0.3f);
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.AREA_5, 0.3f);
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.AREA_6, 0.3f);
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.AREA_7, 0.3f);
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.AREA_8, 0.3f);
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.AREA_9, 0.3f);
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.AREA_10, 0.3f);
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.ENDLESS, 0.3f);
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.BOSS, 0.3f);
		AudioManager.Instance.ChangeBgmVolume(AudioManager.BGM_INDEX.BONUS, 0.3f);
		switch (_resultType)
		{
		case RESULT_TYPE.GAME_CLEAR:
			// Bonus clears show no stars and move the three normal rows to local y 6, 3 and 0.
			if (area == Define.AREA_BONUS)
			{
				normalTitleScore.transform.localPosition = new Vector3(normalTitleScore.transform.localPosition.x, 6f, normalTitleScore.transform.localPosition.z);
				normalGetPoint.transform.localPosition = new Vector3(normalGetPoint.transform.localPosition.x, 3f, normalGetPoint.transform.localPosition.z);
				normalTitleHavePoint.transform.localPosition = new Vector3(normalTitleHavePoint.transform.localPosition.x, 0f, normalTitleHavePoint.transform.localPosition.z);
			}
			else
			{
				resultStar.gameObject.SetActive(true);
				// The star display receives the total as an int, with 4.7 as its second argument.
				resultStar.SetStarInvoke((int)total_point_float, 4.7f);
			}
			iTween.ScaleTo(mGameClearTitle, iTween.Hash(iTween.PARAM_LIST.X, 1f, iTween.PARAM_LIST.Y, 1f, iTween.PARAM_LIST.TIME, 1f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
			iTween.RotateTo(mGameClearTitle, iTween.Hash(iTween.PARAM_LIST.Z, 720f, iTween.PARAM_LIST.TIME, 0.5f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutQuad));
			mClearTitleEffect.Play();
			// Clear starts at FADE_IN after a 1 s wait. Its title only scales and spins 720
			// degrees in place, so there is no TITLE_SET step.
			mDelayTime = 1f;
			State = STATE_FADE_IN;
			mResultState = StateGameClearDirection;
			AudioManager.Instance.SePlay(AudioManager.SE_INDEX.RESULT_CLEAR);
			break;
		case RESULT_TYPE.GAME_OVER:
			resultStar.gameObject.SetActive(true);
			// The title is raised 30 units and then dropped with a bounce to this panel's y over 1
			// s. It is shaken starting 0.45 s in and snaps to 1.5 scale at once.
			mCalcVector3 = mGameOverTitle.transform.position;
			mCalcVector3.y += 30f;
			mGameOverTitle.transform.position = mCalcVector3;
			mDelayTime = 1f;
			iTween.MoveTo(mGameOverTitle, iTween.Hash(iTween.PARAM_LIST.Y, base.transform.position.y, iTween.PARAM_LIST.TIME, mDelayTime, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBounce));
			iTween.ShakeRotation(mGameOverTitle, iTween.Hash(iTween.PARAM_LIST.Z, 5f, iTween.PARAM_LIST.TIME, 0.8f, iTween.PARAM_LIST.DELAY, mDelayTime * 0.45f));
			iTween.ScaleTo(mGameOverTitle, iTween.Hash(iTween.PARAM_LIST.X, 1.5f, iTween.PARAM_LIST.Y, 1.5f, iTween.PARAM_LIST.TIME, 0f));
			// The wait becomes 1.5 s, so TITLE_SET runs after the 1 s drop and after the shake,
			// which runs from 0.45 s to 1.25 s.
			mDelayTime *= 1.5f;
			State = STATE_TITLE_SET;
			mResultBack.ColorA = 0f;
			star1.ColorA = 0f;
			star2.ColorA = 0f;
			star3.ColorA = 0f;
			mResultState = StateGameOverDirection;
			// Only the game-over layout moves the normal number list to local x 30 and pops a tip.
			mNumListNormal.transform.localPosition = new Vector3(30f, mNumListNormal.transform.localPosition.y, mNumListNormal.transform.localPosition.z);
			mResultTips.Pop();
			break;
		case RESULT_TYPE.ENDLESS:
			mCalcVector3 = mGameOverTitle.transform.position;
			mCalcVector3.y += 30f;
			mGameOverTitle.transform.position = mCalcVector3;
			mDelayTime = 1f;
			iTween.MoveTo(mGameOverTitle, iTween.Hash(iTween.PARAM_LIST.Y, base.transform.position.y, iTween.PARAM_LIST.TIME, mDelayTime, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBounce));
			iTween.ShakeRotation(mGameOverTitle, iTween.Hash(iTween.PARAM_LIST.Z, 5f, iTween.PARAM_LIST.TIME, 0.8f, iTween.PARAM_LIST.DELAY, mDelayTime * 0.45f));
			iTween.ScaleTo(mGameOverTitle, iTween.Hash(iTween.PARAM_LIST.X, 1.5f, iTween.PARAM_LIST.Y, 1.5f, iTween.PARAM_LIST.TIME, 0f));
			mDelayTime *= 1.5f;
			State = STATE_TITLE_SET;
			mResultBack.ColorA = 0f;
			star1.ColorA = 0f;
			star2.ColorA = 0f;
			star3.ColorA = 0f;
			mResultState = StateEndlessDirection;
			break;
		case RESULT_TYPE.BOSS_LOSE:
			resultStar.gameObject.SetActive(true);
			mCalcVector3 = mBossLoseTitle.transform.position;
			mCalcVector3.y += 30f;
			mBossLoseTitle.transform.position = mCalcVector3;
			mDelayTime = 1f;
			iTween.MoveTo(mBossLoseTitle, iTween.Hash(iTween.PARAM_LIST.Y, base.transform.position.y, iTween.PARAM_LIST.TIME, mDelayTime, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBounce));
			iTween.ShakeRotation(mBossLoseTitle, iTween.Hash(iTween.PARAM_LIST.Z, 5f, iTween.PARAM_LIST.TIME, 0.8f, iTween.PARAM_LIST.DELAY, mDelayTime * 0.45f));
			// The boss title snaps to 1.25 scale. When it settles, it uses the game-over title's
			// rest y.
			iTween.ScaleTo(mBossLoseTitle, iTween.Hash(iTween.PARAM_LIST.X, 1.25f, iTween.PARAM_LIST.Y, 1.25f, iTween.PARAM_LIST.TIME, 0f));
			mDelayTime *= 1.5f;
			State = STATE_TITLE_SET;
			mResultState = StateBossLoseDirection;
			break;
		}
		// Runs for every type, so the clear and boss-lose paths, which do not reset alpha in the
		// switch, also start with a transparent background and stars.
		mResultBack.ColorA = 0f;
		star1.ColorA = 0f;
		star2.ColorA = 0f;
		star3.ColorA = 0f;
		// Bonus clears use their own anchor, other clears the normal clear anchor, and every
		// non-clear result hides both.
		if (_resultType == RESULT_TYPE.GAME_CLEAR)
		{
			if (area != Define.AREA_BONUS)
			{
				mGameClearAnchor.SetActive(true);
				mGameClearBonusAnchor.SetActive(false);
			}
			else
			{
				mGameClearAnchor.SetActive(false);
				mGameClearBonusAnchor.SetActive(true);
			}
		}
		else
		{
			mGameClearAnchor.SetActive(false);
			mGameClearBonusAnchor.SetActive(false);
		}
		// Exactly one title is active: the clear title for GAME_CLEAR, the game-over title for
		// GAME_OVER and ENDLESS, and the boss title for BOSS_LOSE.
		mGameClearTitle.SetActive(_resultType == RESULT_TYPE.GAME_CLEAR);
		mGameOverAnchor.SetActive(_resultType != RESULT_TYPE.GAME_CLEAR);
		mGameOverTitle.SetActive(_resultType == RESULT_TYPE.GAME_OVER || _resultType == RESULT_TYPE.ENDLESS);
		mBossLoseTitle.SetActive(_resultType == RESULT_TYPE.BOSS_LOSE);
		mMoveAnimationCnt = 0;
		int score = (int)score_float;
		// Stage records are saved only on a clear, keyed by area and stage, and compare the
		// integer score. The endless record compares the integer total instead.
		if (area != Define.AREA_ENDLESS)
		{
			if (_resultType == RESULT_TYPE.GAME_CLEAR && score > PlayerPrefs.GetInt("DEFINE_SCORE_" + area + "_" + stage, 0))
			{
				PlayerPrefs.SetInt("DEFINE_SCORE_" + area + "_" + stage, score);
				highScoreFlg = true;
			}
		}
		else
		{
			if ((int)total_point_float > PlayerPrefs.GetInt("ENDLESS_HIGHSCORE", 0))
			{
				PlayerPrefs.SetInt("ENDLESS_HIGHSCORE", (int)total_point_float);
				highScoreFlg = true;
			}
			// The leaderboard receives the stored best, not this run's total. Android submits only
			// when connected; iPhone submits without that check.
			if (Application.platform == RuntimePlatform.Android && GameCenterManagerCustom.instance.IsConnect())
			{
				GameCenterManagerCustom.instance.SubmitLeaderBoard(0, PlayerPrefs.GetInt("ENDLESS_HIGHSCORE", 0));
			}
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				GameCenterManagerCustom.instance.SubmitLeaderBoard(0, PlayerPrefs.GetInt("ENDLESS_HIGHSCORE", 0));
			}
		}
	}

	public RESULT_TYPE GetResultType()
	{
		return mResultType;
	}

	/// <summary>
	/// Texts are written before the state method runs, so a value changed in one tick appears on
	/// screen in the next. Inside FixedUpdate, Time.deltaTime is the fixed step, which every state
	/// method uses.
	/// </summary>
	private void FixedUpdate()
	{
		score_text.text = (int)disp_score_float + string.Empty;
		get_point_text.text = (int)disp_get_point_float + "P";
		have_point_text.text = (int)disp_have_point_float + "P";
		endless_score_text.text = (int)disp_score_float + string.Empty;
		endless_get_point_text.text = (int)disp_get_point_float + "P";
		endless_have_point_text.text = (int)disp_have_point_float + "P";
		endless_advanced_distance_text.text = (int)disp_advanced_dinstance_float + "m";
		endless_total_point_text.text = (int)disp_total_point_float + "P";
		mResultState();
	}

	/// <summary>
	/// Clear sequence: fade in the background and stars, start fireworks and ads, slide in the
	/// rows, count score, earned points and held points, then slide in the share buttons.
	/// </summary>
	private void StateGameClearDirection()
	{
		mDelayTime -= Time.deltaTime;
		if (mDelayTime > 0f)
		{
			return;
		}
		switch (State)
		{
		case STATE_NONE:
			break;
		case STATE_ANIMATION:
			// Each pass slides one row 130 units left over 1 s and sets a 0.3 s wait. With three
			// rows, they start at 0, 0.3 and 0.6 s, and COUNT_UP_DELAY then passes before the
			// score counts.
			mResultButtonAnimation.enabled = true;
			iTween.MoveTo(mNumListAnimation[mMoveAnimationCnt].gameObject, iTween.Hash(iTween.PARAM_LIST.X, mNumListAnimation[mMoveAnimationCnt].transform.position.x - 130f, iTween.PARAM_LIST.TIME, 1f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
			mDelayTime = 0.3f;
			mMoveAnimationCnt++;
			if (mMoveAnimationCnt >= mNumListAnimation.Length)
			{
				mDelayTime = COUNT_UP_DELAY;
				State = STATE_SCORE;
			}
			break;
		case STATE_SCORE:
			// Adds one step per tick until the value reaches or passes the target. The next tick
			// sets it exactly to the target and moves on.
			if (disp_score_float < score_float)
			{
				disp_score_float += disp_score_plus;
				break;
			}
			disp_score_float = score_float;
			State = STATE_GET_POINT;
			// The high-score mark appears only once the score count has finished.
			if (highScoreFlg)
			{
				highScoreMark.Show();
			}
			break;
		case STATE_GET_POINT:
			if (disp_get_point_float < get_point_float)
			{
				disp_get_point_float += disp_get_point_plus;
				break;
			}
			disp_get_point_float = get_point_float;
			State = STATE_HAVE_POINT;
			break;
		case STATE_HAVE_POINT:
			if (disp_have_point_float < have_point_float)
			{
				disp_have_point_float += disp_have_point_plus;
				break;
			}
			disp_have_point_float = have_point_float;
			State = STATE_END;
			// Both share buttons slide to local x 0 and 13, the second one 0.2 s later.
			iTween.MoveTo(mTwitterBt, iTween.Hash("x", 0, "time", 1f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			iTween.MoveTo(mLineBt, iTween.Hash("x", 13, "time", 1f, "delay", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			break;
		case STATE_END:
			break;
		case STATE_FADE_IN:
			// Example: with BACK_FADE_TIME 0.5, 0.25 s in gives alpha 0.5. The last tick can go
			// past 1, so all four alphas are then set to exactly 1.
			mBackFadeTime += Time.deltaTime;
			mResultBack.ColorA = mBackFadeTime / BACK_FADE_TIME;
			star1.ColorA = mResultBack.ColorA;
			star2.ColorA = mResultBack.ColorA;
			star3.ColorA = mResultBack.ColorA;
			if (mBackFadeTime >= BACK_FADE_TIME)
			{
				mResultBack.ColorA = 1f;
				star1.ColorA = 1f;
				star2.ColorA = 1f;
				star3.ColorA = 1f;
				State = STATE_ANIMATION;
				mFireworksEffectsManager.EffectStart();
				AdManager.Instance.ShowiMobileBanner();
				// The review dialog is tried first, and the interstitial is shown only when Show
				// returns false. Only the clear path does this.
				if (!reviewDialog.Show())
				{
					AdManager.Instance.ShowiMobileSpotIn(AdManager.INTERSTITIAL_TYPE.RESULT);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Game-over sequence. It counts like the clear path but shows no high-score mark, and it
	/// begins with TITLE_SET.
	/// </summary>
	private void StateGameOverDirection()
	{
		mDelayTime -= Time.deltaTime;
		if (mDelayTime > 0f)
		{
			return;
		}
		switch (State)
		{
		case STATE_NONE:
			break;
		case STATE_ANIMATION:
			mResultButtonAnimation.enabled = true;
			iTween.MoveTo(mNumListAnimation[mMoveAnimationCnt].gameObject, iTween.Hash(iTween.PARAM_LIST.X, mNumListAnimation[mMoveAnimationCnt].transform.position.x - 130f, iTween.PARAM_LIST.TIME, 1f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
			mDelayTime = 0.3f;
			mMoveAnimationCnt++;
			if (mMoveAnimationCnt >= mNumListAnimation.Length)
			{
				mDelayTime = COUNT_UP_DELAY;
				State = STATE_SCORE;
			}
			break;
		case STATE_SCORE:
			if (disp_score_float < score_float)
			{
				disp_score_float += disp_score_plus;
				break;
			}
			disp_score_float = score_float;
			State = STATE_GET_POINT;
			break;
		case STATE_GET_POINT:
			if (disp_get_point_float < get_point_float)
			{
				disp_get_point_float += disp_get_point_plus;
				break;
			}
			disp_get_point_float = get_point_float;
			State = STATE_HAVE_POINT;
			break;
		case STATE_HAVE_POINT:
			if (disp_have_point_float < have_point_float)
			{
				disp_have_point_float += disp_have_point_plus;
				break;
			}
			disp_have_point_float = have_point_float;
			State = STATE_END;
			iTween.MoveTo(mTwitterBt, iTween.Hash("x", 0, "time", 1f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			iTween.MoveTo(mLineBt, iTween.Hash("x", 13, "time", 1f, "delay", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			break;
		case STATE_END:
			break;
		case STATE_TITLE_SET:
			// Settles the title to its rest y and scale 1 over the fade time. The delay is already
			// spent, so the fade starts on the next tick and runs alongside this move.
			iTween.MoveTo(mGameOverTitle, iTween.Hash(iTween.PARAM_LIST.Y, mGameOverTitleDefPos.y, iTween.PARAM_LIST.TIME, BACK_FADE_TIME, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
			iTween.ScaleTo(mGameOverTitle, iTween.Hash(iTween.PARAM_LIST.X, 1f, iTween.PARAM_LIST.Y, 1f, iTween.PARAM_LIST.TIME, BACK_FADE_TIME, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
			State = STATE_FADE_IN;
			break;
		case STATE_FADE_IN:
			mBackFadeTime += Time.deltaTime;
			mResultBack.ColorA = mBackFadeTime / BACK_FADE_TIME;
			star1.ColorA = mResultBack.ColorA;
			star2.ColorA = mResultBack.ColorA;
			star3.ColorA = mResultBack.ColorA;
			if (mBackFadeTime >= BACK_FADE_TIME)
			{
				mResultBack.ColorA = 1f;
				star1.ColorA = 1f;
				star2.ColorA = 1f;
				star3.ColorA = 1f;
				State = STATE_ANIMATION;
				AdManager.Instance.ShowiMobileBanner();
				AdManager.Instance.ShowiMobileSpotIn(AdManager.INTERSTITIAL_TYPE.RESULT);
			}
			break;
		}
	}

	/// <summary>
	/// Endless sequence: title, fade, rows, distance, score, a short bonus pause, total, earned
	/// points, held points, then the share buttons.
	/// </summary>
	private void StateEndlessDirection()
	{
		mDelayTime -= Time.deltaTime;
		if (mDelayTime > 0f)
		{
			return;
		}
		switch (State)
		{
		case STATE_NONE:
			break;
		case STATE_ANIMATION:
			mResultButtonAnimation.enabled = true;
			iTween.MoveTo(mEndlessNumListAnimation[mMoveAnimationCnt].gameObject, iTween.Hash(iTween.PARAM_LIST.X, mEndlessNumListAnimation[mMoveAnimationCnt].transform.position.x - 130f, iTween.PARAM_LIST.TIME, 1f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
			mDelayTime = 0.3f;
			mMoveAnimationCnt++;
			if (mMoveAnimationCnt >= mEndlessNumListAnimation.Length)
			{
				mDelayTime = COUNT_UP_DELAY;
				State = STATE_ADVANCED_DISTANCE;
			}
			break;
		// Counts the distance in steps of distance / 30. The distance sound plays every tick of
		// this step, including the tick that sets the final value.
		case STATE_ADVANCED_DISTANCE:
			if (disp_advanced_dinstance_float < advanced_dinstance_float)
			{
				disp_advanced_dinstance_float += disp_advanced_dinstance_float_plus;
			}
			else
			{
				disp_advanced_dinstance_float = advanced_dinstance_float;
				State = STATE_SCORE;
			}
			AudioManager.Instance.SePlay(AudioManager.SE_INDEX.DISTANCE_BONUS);
			break;
		case STATE_SCORE:
			if (disp_score_float < score_float)
			{
				disp_score_float += disp_score_plus;
				// The total counter rises together with the score, is set to exactly the score,
				// and then counts the rest of the way in TOTAL_SCORE. Example: score 1500 and
				// distance 500 show a total of 1500, which then rises in steps of 2000 / 30 (about
				// 66.7) to 2000.
				disp_total_point_float += disp_score_plus;
				break;
			}
			disp_score_float = score_float;
			disp_total_point_float = score_float;
			State = STATE_TOTAL_SCORE;
			// A 0.5 s pause with looping score effects while the bonus sprite scales up to 1,
			// before the total counts.
			mDelayTime = 0.5f;
			for (int i = 0; i < mScoreEffect.Length; i++)
			{
				mScoreEffect[i].loop = true;
				mScoreEffect[i].Play();
			}
			iTween.ScaleTo(mBonusSprite, iTween.Hash(iTween.PARAM_LIST.X, 1f, iTween.PARAM_LIST.Y, 1f, iTween.PARAM_LIST.TIME, 0.5f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
			break;
		case STATE_TOTAL_SCORE:
			if (disp_total_point_float < total_point_float)
			{
				disp_total_point_float += disp_total_point_float_plus;
				break;
			}
			disp_total_point_float = total_point_float;
			State = STATE_GET_POINT;
			for (int j = 0; j < mScoreEffect.Length; j++)
			{
				// Looping is switched off instead of stopping the effects, so each one ends after
				// its current cycle.
				mScoreEffect[j].loop = false;
			}
			if (highScoreFlg)
			{
				endlessHighScoreMark.Show();
			}
			break;
		case STATE_GET_POINT:
			if (disp_get_point_float < get_point_float)
			{
				disp_get_point_float += disp_get_point_plus;
				break;
			}
			disp_get_point_float = get_point_float;
			State = STATE_HAVE_POINT;
			break;
		case STATE_HAVE_POINT:
			if (disp_have_point_float < have_point_float)
			{
				disp_have_point_float += disp_have_point_plus;
				break;
			}
			disp_have_point_float = have_point_float;
			State = STATE_END;
			iTween.MoveTo(mTwitterBt, iTween.Hash("x", 0, "time", 1f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			iTween.MoveTo(mLineBt, iTween.Hash("x", 13, "time", 1f, "delay", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			break;
		case STATE_END:
			break;
		case STATE_TITLE_SET:
			iTween.MoveTo(mGameOverTitle, iTween.Hash(iTween.PARAM_LIST.Y, mGameOverTitleDefPos.y, iTween.PARAM_LIST.TIME, BACK_FADE_TIME, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
			iTween.ScaleTo(mGameOverTitle, iTween.Hash(iTween.PARAM_LIST.X, 1f, iTween.PARAM_LIST.Y, 1f, iTween.PARAM_LIST.TIME, BACK_FADE_TIME, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
			State = STATE_FADE_IN;
			break;
		case STATE_FADE_IN:
			mBackFadeTime += Time.deltaTime;
			mResultBack.ColorA = mBackFadeTime / BACK_FADE_TIME;
			star1.ColorA = mResultBack.ColorA;
			star2.ColorA = mResultBack.ColorA;
			star3.ColorA = mResultBack.ColorA;
			if (mBackFadeTime >= BACK_FADE_TIME)
			{
				mResultBack.ColorA = 1f;
				star1.ColorA = 1f;
				star2.ColorA = 1f;
				star3.ColorA = 1f;
				State = STATE_ANIMATION;
				AdManager.Instance.ShowiMobileBanner();
				AdManager.Instance.ShowiMobileSpotIn(AdManager.INTERSTITIAL_TYPE.RESULT);
			}
			break;
		}
	}

	/// <summary>
	/// Boss-lose sequence. It is the same as game over but uses the boss title, plus an extra
	/// mFadeWait pause between the title settling and the fade.
	/// </summary>
	private void StateBossLoseDirection()
	{
		mDelayTime -= Time.deltaTime;
		if (mDelayTime > 0f)
		{
			return;
		}
		switch (State)
		{
		case STATE_NONE:
			break;
		case STATE_ANIMATION:
			mResultButtonAnimation.enabled = true;
			iTween.MoveTo(mNumListAnimation[mMoveAnimationCnt].gameObject, iTween.Hash(iTween.PARAM_LIST.X, mNumListAnimation[mMoveAnimationCnt].transform.position.x - 130f, iTween.PARAM_LIST.TIME, 1f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
			mDelayTime = 0.3f;
			mMoveAnimationCnt++;
			if (mMoveAnimationCnt >= mNumListAnimation.Length)
			{
				mDelayTime = COUNT_UP_DELAY;
				State = STATE_SCORE;
			}
			break;
		case STATE_SCORE:
			if (disp_score_float < score_float)
			{
				disp_score_float += disp_score_plus;
				break;
			}
			disp_score_float = score_float;
			State = STATE_GET_POINT;
			break;
		case STATE_GET_POINT:
			if (disp_get_point_float < get_point_float)
			{
				disp_get_point_float += disp_get_point_plus;
				break;
			}
			disp_get_point_float = get_point_float;
			State = STATE_HAVE_POINT;
			break;
		case STATE_HAVE_POINT:
			if (disp_have_point_float < have_point_float)
			{
				disp_have_point_float += disp_have_point_plus;
				break;
			}
			disp_have_point_float = have_point_float;
			State = STATE_END;
			iTween.MoveTo(mTwitterBt, iTween.Hash("x", 0, "time", 1f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			iTween.MoveTo(mLineBt, iTween.Hash("x", 13, "time", 1f, "delay", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			break;
		case STATE_END:
			break;
		case STATE_TITLE_SET:
			iTween.MoveTo(mBossLoseTitle, iTween.Hash(iTween.PARAM_LIST.Y, mGameOverTitleDefPos.y, iTween.PARAM_LIST.TIME, BACK_FADE_TIME, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
			iTween.ScaleTo(mBossLoseTitle, iTween.Hash(iTween.PARAM_LIST.X, 1f, iTween.PARAM_LIST.Y, 1f, iTween.PARAM_LIST.TIME, BACK_FADE_TIME, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
			// Re-arms the delay at the top of the method, so FADE_IN waits mFadeWait seconds. A
			// value of 0 starts the fade on the next tick.
			mDelayTime = mFadeWait;
			State = STATE_FADE_IN;
			break;
		case STATE_FADE_IN:
			mBackFadeTime += Time.deltaTime;
			mResultBack.ColorA = mBackFadeTime / BACK_FADE_TIME;
			star1.ColorA = mResultBack.ColorA;
			star2.ColorA = mResultBack.ColorA;
			star3.ColorA = mResultBack.ColorA;
			if (mBackFadeTime >= BACK_FADE_TIME)
			{
				mResultBack.ColorA = 1f;
				star1.ColorA = 1f;
				star2.ColorA = 1f;
				star3.ColorA = 1f;
				State = STATE_ANIMATION;
				AdManager.Instance.ShowiMobileBanner();
				AdManager.Instance.ShowiMobileSpotIn(AdManager.INTERSTITIAL_TYPE.RESULT);
			}
			break;
		}
	}

	/// <summary>
	/// Coroutine that enables the animation of number row _no after _waitTime seconds.
	/// </summary>
	private IEnumerator _StartAnimation(int _no, float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		mNumListAnimation[_no].enabled = true;
	}

	/// <summary>
	/// Each navigation handler plays the click sound, stops the player's sounds, fades to a scene
	/// by name and hides the banner.
	/// </summary>
	private void ClickCharaSelectButton()
	{
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
		fade.StartFade("CharaSelect");
		player.SeStop();
		AdManager.Instance.ShowiMobileBanner(false);
	}

	private void ClickStageSelectButton()
	{
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
		fade.StartFade("StageSelect");
		player.SeStop();
		AdManager.Instance.ShowiMobileBanner(false);
	}

	private void ClickRetryButton()
	{
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
		fade.StartFade("GameScene");
		player.SeStop();
		AdManager.Instance.ShowiMobileBanner(false);
	}

	/// <summary>
	/// Below stage 8, writes the DEFINE_CLEAR_..._WORK flag for the current stage, selects the next
	/// stage and reloads the game scene. From stage 8 it returns to stage select.
	/// </summary>
	private void ClickNextButton()
	{
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
		player.SeStop();
		if (stage < 8)
		{
			PlayerPrefs.SetInt("DEFINE_CLEAR_" + area + "_" + stage + "_WORK", 1);
			PlayerPrefs.SetInt("SELECT_STAGE", stage + 1);
			fade.StartFade("GameScene");
		}
		else
		{
			fade.StartFade("StageSelect");
		}
		AdManager.Instance.ShowiMobileBanner(false);
	}

	/// <summary>
	/// Builds a share message from the area name, stage, result type and score, adds the store link
	/// for the current platform and a homepage line, and opens the tweet intent with the whole text
	/// URL-escaped.
	/// </summary>
	private void ClickTwitter()
	{
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
		string message = string.Empty;
		string storeUrl = string.Empty;
		// On any other platform the store link stays empty.
		if (Application.platform == RuntimePlatform.Android)
		{
			storeUrl = "https://play.google.com/store/apps/details?id=APP_PACKAGE_ID";
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			storeUrl = "https://itunes.apple.com/jp/app/chalkdashdx/idAPP_STORE_ID?l=ja&ls=1&mt=8";
		}
		string areaName = string.Empty;
		// Areas without a case leave the name empty. The endless message does not use it.
		switch (area)
		{
		case Define.AREA_FOREST:
			areaName = "森";
			break;
		case Define.AREA_RIVER:
			areaName = "川";
			break;
		case Define.AREA_SNOW:
			areaName = "雪";
			break;
		case Define.AREA_CAVE:
			areaName = "洞窟";
			break;
		case Define.AREA_TOWN:
			areaName = "町";
			break;
		case Define.AREA_BONUS:
			areaName = "ボーナス";
			break;
		}
		switch (mResultType)
		{
		// Clear messages include the integer score, and bonus clears leave out the stage number.
		// Failure messages carry no score, and the endless message uses the total.
		case RESULT_TYPE.GAME_CLEAR:
			if (area == Define.AREA_BONUS)
			{
				message = "「チョークダッシュDX」チョークで道を作る直感アクション！ " + areaName + "エリアクリア！" + (int)score_float + "点！";
			}
			else
			{
				message = "「チョークダッシュDX」チョークで道を作る直感アクション！ " + areaName + "エリア" + stage + "クリア！" + (int)score_float + "点！";
			}
			break;
		case RESULT_TYPE.GAME_OVER:
			message = "「チョークダッシュDX」チョークで道を作る直感アクション！ " + areaName + "エリア" + stage + "失敗…";
			break;
		case RESULT_TYPE.BOSS_LOSE:
			message = "「チョークダッシュDX」チョークで道を作る直感アクション！ " + areaName + "エリア" + stage + "失敗…";
			break;
		case RESULT_TYPE.ENDLESS:
			message = "「チョークダッシュDX」チョークで道を作る直感アクション！ エンドレスモード！" + (int)total_point_float + "点！";
			break;
		}
		string homepageText = "文房具系アプリでおなじみのPENCILWORKS！ホームページもチェック！";
		string homepageUrl = "http://studio.example";
		Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(message + " " + storeUrl + " " + homepageText + " " + homepageUrl));
	}

	/// <summary>
	/// Builds the same message as ClickTwitter and opens the LINE text-message URL, escaping the
	/// text with UTF-8 given explicitly.
	/// </summary>
	private void ClickLine()
	{
		Debug.Log((int)total_point_float + "点！");
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
		string message = string.Empty;
		string storeUrl = string.Empty;
		if (Application.platform == RuntimePlatform.Android)
		{
			storeUrl = "https://play.google.com/store/apps/details?id=APP_PACKAGE_ID";
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			storeUrl = "https://itunes.apple.com/jp/app/chalkdashdx/idAPP_STORE_ID?l=ja&ls=1&mt=8";
		}
		string areaName = string.Empty;
		switch (area)
		{
		case Define.AREA_FOREST:
			areaName = "森";
			break;
		case Define.AREA_RIVER:
			areaName = "川";
			break;
		case Define.AREA_SNOW:
			areaName = "雪";
			break;
		case Define.AREA_CAVE:
			areaName = "洞窟";
			break;
		case Define.AREA_TOWN:
			areaName = "町";
			break;
		case Define.AREA_BONUS:
			areaName = "ボーナス";
			break;
		}
		switch (mResultType)
		{
		case RESULT_TYPE.GAME_CLEAR:
			if (area == Define.AREA_BONUS)
			{
				message = "「チョークダッシュDX」チョークで道を作る直感アクション！ " + areaName + "エリアクリア！" + (int)score_float + "点！";
			}
			else
			{
				message = "「チョークダッシュDX」チョークで道を作る直感アクション！ " + areaName + "エリア" + stage + "クリア！" + (int)score_float + "点！";
			}
			break;
		case RESULT_TYPE.GAME_OVER:
			message = "「チョークダッシュDX」チョークで道を作る直感アクション！ " + areaName + "エリア" + stage + "失敗…";
			break;
		case RESULT_TYPE.BOSS_LOSE:
			message = "「チョークダッシュDX」チョークで道を作る直感アクション！ " + areaName + "エリア" + stage + "失敗…";
			break;
		case RESULT_TYPE.ENDLESS:
			message = "「チョークダッシュDX」チョークで道を作る直感アクション！ エンドレスモード！" + (int)total_point_float + "点！";
			break;
		}
		string homepageText = "文房具系アプリでおなじみのPENCILWORKS！ホームページもチェック！";
		string homepageUrl = "http://studio.example";
		Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(message + " " + storeUrl + " " + homepageText + " " + homepageUrl, Encoding.UTF8));
	}
}
