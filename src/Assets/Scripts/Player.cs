using UnityEngine;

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

	public enum PLAYER_STATE {
		NONE,
		NORMAL,
		RESULT,
		DEAD,
	}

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

	float speed = 0f;

	public void PlayerStart () {
		PlayerState = PLAYER_ST.STATE_NORMAL;
	}

	public void PlayerMove (Vector3 speed, ForceMode force_mode) {
		rigidbody.AddForce (new Vector3 (speed.x, speed.y, speed.z), force_mode);
	}

	public float GetSpeed() {
		return speed;
	}

	public void SetReDistance(int parts) {
	}

	public void ShowTutorial(int kind) {
		tutorial.ShowTutorial (kind);
	}

	public void HideTutorial() {
		tutorial.HideTutorial ();
	}

	public void SeStop() {
	}

	public void CheckStockScore() {
	}

	public void Dead(bool flg, int tip) {
	}

	public void Arrow() {
	}
}
