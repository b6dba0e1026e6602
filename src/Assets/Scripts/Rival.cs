/*
 * Drives a rival runner with physics. FixedUpdate adds a custom gravity every step. Once
 * PlayerStart switches to the normal state, it also tilts the body along its climb and pushes it
 * forward whenever its measured speed drops to the default. BossLose switches to a falling state
 * that keeps running for half a second, then brakes, stops the smoke and turns the sprite and
 * smoke toward fixed angles.
 */
using UnityEngine;

public class Rival : MonoBehaviour {
	
	public const int STATE_START = 0;
	public const int STATE_NORMAL = 1;
	public const int STATE_RESULT = 2;
	public const int STATE_BOSS_WIN = 3;
	public const int STATE_BOSS_LOSE = 4;

	/// <summary>
	/// Starts at 0 (STATE_START), so until PlayerStart is called FixedUpdate applies only gravity.
	/// </summary>
	int PlayerState;
	
	public string rivalspname = "hoge";

	Vector3 OldPosition;

	[SerializeField] int CharacterTypeNum = 6;

	tk2dSpriteAnimator spriteAnimator;

	public Smoke smoke;
	[SerializeField]
	private float speed = 0f;
	private float mFallTime = 0f;
	[SerializeField]
	private CapsuleCollider mCapsuleCollider;
	[SerializeField]
	private BoxCollider mBoxCollider;
	private Vector3 gravity;

	float DefaultSpeed = 95f;

	void Start () {
		OldPosition = transform.position;
		spriteAnimator = gameObject.GetComponent<tk2dSpriteAnimator>();

		gravity = new Vector3 (0f, -80f, 0f);
		string spriteName = GetComponent<tk2dSprite>().CurrentSprite.name;
		// Drops the last character of the current sprite name, so a sprite named abc1 gives abc.
		rivalspname = spriteName.Substring(0,spriteName.Length-1);
	}
		
	void FixedUpdate() {	
		rigidbody.AddForce(gravity, ForceMode.Acceleration);
		if (PlayerState == STATE_NORMAL) {
			// Tilt grows with the upward share of the velocity: x 3 and y 1 give 60 × 1/4 = 15
			// degrees. Level or falling motion with positive x resets a positive tilt to 0.
			if (rigidbody.velocity.x > 0.3f && rigidbody.velocity.y > 0) {
				float velSum = rigidbody.velocity.x + rigidbody.velocity.y;
				float angle = 60f * (rigidbody.velocity.y / velSum);
				transform.rotation = Quaternion.Euler (0, 0, angle);
			} else if (rigidbody.velocity.x > 0) {
				if( transform.eulerAngles.z > 0 ){
					transform.localRotation = Quaternion.Euler (0, 0, 0);
				}
			}
			// Speed is the x distance moved since the last step times 100. A step of 0.9 units
			// gives 90, which is at or under 95, so a forward force is added.
			speed = (transform.position.x - OldPosition.x) * 100f;
			if ( speed <= DefaultSpeed ) {
				PlayerMove(new Vector3(DefaultSpeed,0,0) ,   ForceMode.Force);
			}

			OldPosition = transform.position;
		} else if (PlayerState == STATE_BOSS_LOSE) {
			// Time.deltaTime inside FixedUpdate returns the fixed step, so the 0.5 s set in
			// BossLose counts down in physics steps.
			mFallTime -= Time.deltaTime;

			if (mFallTime > 0f) {
				speed = (transform.position.x - OldPosition.x) * 100f;
				if ( speed <= DefaultSpeed ) {
					PlayerMove(new Vector3(DefaultSpeed, 0 ,  0) ,   ForceMode.Force);
				}

				OldPosition = transform.position;
			} else {
				// Once the countdown ends, velocity shrinks by 30% every step and the smoke is
				// stopped.
				rigidbody.velocity *= 0.7f;
				smoke.StartParticle(false);
			}

			// Eases the body toward 270 degrees and the smoke toward 90. Lerp clamps the factor 30
			// × step time to at most 1.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler (0, 0, 270), 30f * Time.deltaTime);
			smoke.transform.rotation = Quaternion.Lerp(smoke.transform.rotation, Quaternion.Euler (0, 0, 90), 30f * Time.deltaTime);
		}
	}
	
	public void PlayerMove (Vector3 speed, ForceMode force_mode) {
		rigidbody.AddForce (speed,force_mode);
	}

	public void PlayerMoveRe (Vector3 speed) {
		rigidbody.velocity = speed;
	}

	public void PlayerStart () {
		PlayerState = STATE_NORMAL;
		// Launches the rival with an instant velocity change up and forward, and switches on the
		// running logic in FixedUpdate.
		PlayerMove ( new Vector3 (30, 60, 0), ForceMode.VelocityChange);
	}

	public void BossWin() {
		PlayerState = STATE_BOSS_WIN;
	}

	public void BossLose() {
		PlayerState = STATE_BOSS_LOSE;

		// プレイヤーから離れすぎていたら補正する
		Vector3 playerPos = GameObject.FindWithTag("Player").transform.position;
		// A rival more than 20 units behind the player is placed exactly 20 behind, at a fixed
		// height that is higher in the snow area. Example: player x 100 and rival x 70 moves the
		// rival to x 80.
		if (transform.position.x < playerPos.x - 20) {
			playerPos.x -= 20;
			if (PlayerPrefs.GetInt ("SELECT_AREA") == Define.AREA_SNOW) {
				playerPos.y = 26;
			} else {
				playerPos.y = 17.5f;
			}
			Debug.Log("playerPos y " + playerPos.y);
			transform.position = playerPos;
		}

		mFallTime = 0.5f;
		spriteAnimator.Stop();
		// Swaps the capsule collider for the box collider while it falls.
		mCapsuleCollider.enabled = false;
		mBoxCollider.enabled = true;
	}

	public void SetSmall() {
		// Halves the object's scale and sets the sprite scale before playing the small dash
		// animation.
		gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		spriteAnimator.Sprite.scale = Vector3.one * 0.12f;
		spriteAnimator.Play("boss_dash_small");
	}

	public float GetSpeed() {
		return speed;
	}


	/// <summary>
	/// Outside the normal state, any trigger contact zeroes the whole velocity. In the normal
	/// state, contact with a Floor-tagged trigger caps the downward speed at 0.1, so the rival
	/// sinks slowly instead of falling.
	/// </summary>
	void OnTriggerStayDesertSand(Collider collider)
	{
		//xでの移動を無効にする
		if (PlayerState != STATE_NORMAL)
		{
			transform.rigidbody.velocity = Vector3.zero;
			return;
		}

		if (collider.tag != "Floor")
			return;

		Rigidbody body = GetComponent<Rigidbody>();

		Vector3 velocity = body.velocity;
		if(velocity.y < 0)
		{
			velocity.y = (-0.1f);
			body.velocity = velocity;
		}


	}

	void OnTriggerStay(Collider collider)
	{
		OnTriggerStayDesertSand(collider);
	}
}
