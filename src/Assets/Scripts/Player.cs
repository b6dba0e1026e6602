/*
 * Drives the running player. Start loads the chosen character, area and stage and begins the
 * countdown, and PlayerStart switches to STATE_NORMAL. Hits, scoring and death checks all return
 * early outside STATE_NORMAL, so a run ends only once: as DEAD, which shows the result after a
 * delay, or as RESULT at the goal or on losing to the boss. Other objects push the player through
 * PlayerMove and read its speed and chalk bonus.
 */
using UnityEngine;
using System.Collections;

//-----------------------------------
//-------プレイヤー(走る棒人間)
//-------
//-----------------------------------
public class Player : MonoBehaviour {

	public class PLAYER_ST {
		public const int STATE_NONE = 0;
		public const int STATE_NORMAL = 1;
		public const int STATE_RESULT = 2;
		public const int STATE_DEAD = 3;
	}

	// 1メートルの長さ
	const float METER = 10f;
	// マップ1つの幅
	const float MAP_WIDTH = 133.35f;
	// これより下に落ちたら穴に落ちた
	const float FALL_LINE = -10f;
	// 星のスコア
	const int STAR_SCORE = 10;
	const int BIGSTAR_SCORE = 50;
	// やられてからリザルトを出すまでの時間
	const float DEAD_WAIT = 1.5f;
	// ボスに負けたときリザルトの背景を出すまでの時間
	const float BOSS_LOSE_WAIT = 1f;

	public int PlayerState = PLAYER_ST.STATE_NONE;
	public int CharaData;
	public bool RiverFlg;
	public bool fallreturn;
	public float noDashTime;
	public float Distance;

	public FootCollider foot;
	public Smoke smoke;
	public Result result;
	public Tutorial tutorial;
	public ChalkLineManager linedraw;
	public Score score;
	public StartSignal startSignal;
	public Rival rival;
	// 残りの距離
	public TextMesh distanceText;
	// やられたとき、ボスに負けたときのアニメ
	public DeadAnime deadAnime;
	public BossLoseAnime bossLoseAnime;

	float speed = 0f;
	Vector3 OldPosition;
	float startX;
	float courseLength;
	/// <summary>
	/// Added as acceleration each physics step, so mass does not change the fall.
	/// </summary>
	Vector3 gravity = new Vector3 (0f, -80f, 0f);
	CharaStatus.CHARA_STATUS status;
	int area;
	int stage;

	void Start () {
		area = PlayerPrefs.GetInt ("SELECT_AREA");
		stage = PlayerPrefs.GetInt ("SELECT_STAGE");
		CharaData = PlayerPrefs.GetInt (Define.SELECT_CHARA_DATA);
		RiverFlg = (area == Define.AREA_RIVER);

		// キャラの見た目と当たり判定
		status = CharaStatus.StatusTable[CharaData];
		GetComponent<tk2dSprite> ().SetSprite (status.animation + "1");
		// The body uses the small hit box during the countdown; PlayerStart switches it to the
		// full hit_radius.
		SetHitSize (status.hit_radius_small);
		foot.PositionSpecified (new Vector2 (0, status.foot_offset_y));
		smoke.transform.localPosition = new Vector3 (status.smoke_offset.x, status.smoke_offset.y, smoke.transform.localPosition.z);

		OldPosition = transform.position;
		startX = transform.position.x;

		// カウントダウン
		startSignal.Pop ();
	}

	void FixedUpdate () {
		// チュートリアル中とやられた後、リザルト中は止まる
		rigidbody.isKinematic = tutorial.showFlg || PlayerState == PLAYER_ST.STATE_DEAD || PlayerState == PLAYER_ST.STATE_RESULT;
		if (rigidbody.isKinematic) {
			return;
		}
		rigidbody.AddForce (gravity, ForceMode.Acceleration);
		if (noDashTime > 0) {
			noDashTime -= Time.deltaTime;
		}
		if (PlayerState != PLAYER_ST.STATE_NORMAL) {
			return;
		}

		// For example, 0.05 units moved since the last step gives a speed of 5.
		speed = (transform.position.x - OldPosition.x) * 100f;
		OldPosition = transform.position;

		// エンドレスは進んだ距離がスコアになる
		if (area == Define.AREA_ENDLESS && Distance < (transform.position.x - startX) / METER) {
			Distance = (transform.position.x - startX) / METER;
		}

		// 穴に落ちた
		if (transform.position.y < FALL_LINE) {
			Dead (false, ResultTips.DEAD_PITFALL);
			return;
		}

		// ボスが先にゴールした
		if (rival.gameObject.activeSelf) {
			GameObject goal = GameObject.FindWithTag (Define.DEFINE_TAG_GOAL);
			// The goal is looked up by tag each step, and the boss wins once its x reaches the
			// goal's x.
			if (goal != null && rival.transform.position.x >= goal.transform.position.x) {
				BossLose ();
			}
		}
	}

	void Update () {
		// 残りの距離(エンドレスは進んだ距離)
		if (courseLength > 0) {
			// With 3 maps the course is 400.05 units, so at x 200.05 the text shows 20m. The value
			// is floored and never below 0. When courseLength is 0, the text shows Distance
			// instead.
			distanceText.text = (int)Mathf.Max (0f, (courseLength - transform.localPosition.x) / METER) + "m";
		} else {
			distanceText.text = (int)Distance + "m";
		}
	}

	public void PlayerStart () {
		PlayerState = PLAYER_ST.STATE_NORMAL;
		// プレイ回数
		PlayerPrefs.SetString (Define.DEFINE_PLAY_COUNT, (int.Parse (PlayerPrefs.GetString (Define.DEFINE_PLAY_COUNT, "0")) + 1).ToString ());
		SetHitSize (status.hit_radius);
		GetComponent<tk2dSpriteAnimator> ().Play (status.animation);
	}

	public void PlayerMove (Vector3 speed, ForceMode force_mode) {
		rigidbody.AddForce (speed, force_mode);
	}

	public float GetSpeed() {
		return speed;
	}

	// コースの長さ(マップの数)
	public void SetReDistance(int parts) {
		// For example, 3 parts give 400.05 units.
		courseLength = parts * MAP_WIDTH;
	}

	public void ShowTutorial(int kind) {
		tutorial.ShowTutorial (kind);
	}

	public void HideTutorial() {
		tutorial.HideTutorial ();
	}

	// ループしているSEを止める
	public void SeStop() {
		AudioManager.Instance.SeStop (AudioManager.SE_INDEX.DRAW_CHALK);
	}

	// クリアしたら残ったチョークがボーナスになる
	public void CheckStockScore() {
		if (result.GetResultType () == Result.RESULT_TYPE.GAME_CLEAR) {
			// Leftover chalk is truncated, so 37.8 becomes a bonus of 37; any other result gives
			// 0.
			result.mStockScore = (int)linedraw.chalk;
		} else {
			result.mStockScore = 0;
		}
	}

	// やられた (showAnime:やられアニメを出す tip:リザルトのTips 0ならそのまま)
	public void Dead(bool showAnime, int tip) {
		// Only the first death counts, and a death after the goal is ignored.
		if (PlayerState != PLAYER_ST.STATE_NORMAL) {
			return;
		}
		// DEAD_NONE keeps whatever tip was already set.
		if (tip != ResultTips.DEAD_NONE) {
			result.mResultTips.State = tip;
		}
		PlayerState = PLAYER_ST.STATE_DEAD;
		SeStop ();
		AudioManager.Instance.SePlay (AudioManager.SE_INDEX.GAMEOVER);
		if (showAnime) {
			// The animation copies the player's position and scale, then the player is hidden in
			// its place.
			DeadAnime anime = (DeadAnime)Instantiate (deadAnime, transform.position, Quaternion.identity);
			anime.SetSize (transform.localScale);
			Hide ();
		}
		// After DEAD_WAIT (1.5 s), DeadResult moves to STATE_RESULT and shows game over.
		StartCoroutine ("DeadResult");
	}

	IEnumerator DeadResult() {
		yield return new WaitForSeconds (DEAD_WAIT);
		PlayerState = PLAYER_ST.STATE_RESULT;
		result.StartResult (Result.RESULT_TYPE.GAME_OVER);
	}

	// 矢に当たった
	public void Arrow() {
		Dead (true, ResultTips.DEAD_ARROW);
	}

	void OnTriggerEnter(Collider collider) {
		HitObject (collider.gameObject);
	}

	void OnCollisionEnter(Collision collision) {
		HitObject (collision.gameObject);
	}

	// 砂漠の砂(トリガーの床)の中ではゆっくり沈む
	void OnTriggerStay(Collider collider) {
		// Outside STATE_NORMAL, the body is stopped every frame it stays in a trigger.
		if (PlayerState != PLAYER_ST.STATE_NORMAL) {
			rigidbody.velocity = Vector3.zero;
			return;
		}
		if (collider.tag != "Floor") {
			return;
		}
		Vector3 velocity = rigidbody.velocity;
		// Any fall inside a Floor trigger is set to exactly −0.1, even a slower one; upward speed
		// is left alone.
		if (velocity.y < 0) {
			velocity.y = -0.1f;
			rigidbody.velocity = velocity;
		}
	}

	void HitObject(GameObject ob) {
		if (PlayerState != PLAYER_ST.STATE_NORMAL) {
			return;
		}
		// Tags not listed here do nothing, and the tutorial check below still runs for them.
		switch (ob.tag) {
		case Define.DEFINE_TAG_GOAL:
			Goal ();
			break;
		case Define.DEFINE_TAG_STAR:
			GetStar (ob, STAR_SCORE, AudioManager.SE_INDEX.GET_STAR);
			break;
		case Define.DEFINE_TAG_BIGSTAR:
			GetStar (ob, BIGSTAR_SCORE, AudioManager.SE_INDEX.GET_STAR_BIG);
			break;
		case Define.DEFINE_TAG_NEEDLE:
			Dead (true, ResultTips.DEAD_NEEDLE);
			break;
		case Define.DEFINE_TAG_BIGROCK:
			Dead (true, ResultTips.DEAD_BIGROCK);
			break;
		case Define.DEFINE_TAG_ICICLE:
			Dead (true, ResultTips.DEAD_ICICLE);
			break;
		case Define.DEFINE_TAG_ERASER:
			Dead (true, ResultTips.DEAD_ERASER);
			break;
		case Define.DEFINE_TAG_LAVA:
			Dead (true, ResultTips.DEAD_LAVA);
			break;
		}

		// チュートリアルの場所
		TutorialPoint point = ob.GetComponent<TutorialPoint> ();
		if (point != null) {
			// The point is deactivated so its tutorial shows only once.
			ob.SetActive (false);
			ShowTutorial (point.kind);
		}
	}

	void GetStar(GameObject star, int point, AudioManager.SE_INDEX se) {
		score.score += point;
		// The star is deactivated so it can't be collected twice.
		star.SetActive (false);
		AudioManager.Instance.SePlay (se);
	}

	// ゴール
	void Goal() {
		// The state is set first so later hits are ignored. Area 2, stage 5 saves the key
		// DEFINE_CLEAR_2_5.
		PlayerState = PLAYER_ST.STATE_RESULT;
		SeStop ();
		AudioManager.Instance.SePlay (AudioManager.SE_INDEX.GOAL);
		if (rival.gameObject.activeSelf) {
			rival.BossLose ();
		}
		PlayerPrefs.SetInt ("DEFINE_CLEAR_" + area + "_" + stage, 1);
		PlayerPrefs.Save ();
		result.StartResult (Result.RESULT_TYPE.GAME_CLEAR);
	}

	// ボスに負けた
	void BossLose() {
		PlayerState = PLAYER_ST.STATE_RESULT;
		result.mResultTips.State = ResultTips.DEAD_RIVAL;
		SeStop ();
		rival.BossWin ();
		BossLoseAnime anime = (BossLoseAnime)Instantiate (bossLoseAnime, transform.position, transform.rotation);
		anime.SetSize (transform.localScale);
		// The coroutine runs on the spawned animation, not on the player.
		anime.StartCoroutine ("SC");
		Hide ();
		// The result appears after BOSS_LOSE_WAIT, 1 s.
		result.StartResult (Result.RESULT_TYPE.BOSS_LOSE, BOSS_LOSE_WAIT);
	}

	void Hide() {
		// Only the sprite and smoke are turned off; the collider stays, but hits are already
		// ignored outside STATE_NORMAL.
		renderer.enabled = false;
		smoke.StartParticle (false);
	}

	void SetHitSize(Vector2 size) {
		BoxCollider box = GetComponent<BoxCollider> ();
		box.size = new Vector3 (size.x, size.y, box.size.z);
	}
}
