/*
 * Animates a river. On each physics step, every river piece scrolls left by 0.7 and jumps back to
 * local x 0 once it reaches -266.733. Meanwhile the whole object bobs up by 0.05 per step until it
 * reaches the ceiling, then down by 0.1 per step until it reaches 13.
 */
using UnityEngine;

public class RiverDirection : MonoBehaviour {

	private bool riverFlg = false;

	[SerializeField]
	private GameObject[] mRiverObj = null;
	private Vector3 vec;
	private readonly float WIDTH = 266.733f;
	private readonly float RIVER_Y_MIN = 13.0f;
	private float RIVER_Y_MAX = 14.45759f;
	private readonly float RIVER_Y_MIN_COUNT = 0.1f;
	private readonly float RIVER_Y_MAX_COUNT = 0.05f;
	private readonly string EIVER_NAME = "river";
	private readonly float VEC_X = -0.7f;

	void Start() {
		vec = new Vector3(VEC_X, 0.0f, 0.0f);
		riverFlg = true;
	}

	void FixedUpdate() {
		for(int i = 0 ; i< mRiverObj.Length ; i++){
			if(mRiverObj[i].transform.localPosition.x <= -WIDTH){
				mRiverObj[i].transform.localPosition = Vector3.zero;
			}
			vec = mRiverObj[i].transform.localPosition;
			vec.x += VEC_X;
			mRiverObj[i].transform.localPosition = vec;
		}	 

		//川の上下移動
		Vector3 pos = transform.position;
		if(riverFlg)
		{
			pos.y += RIVER_Y_MAX_COUNT;
			transform.position = pos;
			if(pos.y >= RIVER_Y_MAX) {
				riverFlg = false;
			}
		}
		else
		{
			pos.y -= RIVER_Y_MIN_COUNT;
			transform.position = pos;
			if(pos.y <= RIVER_Y_MIN) {
				// A new ceiling between 14 and 15 is picked for every rise, so the height of each
				// swell varies.
				RIVER_Y_MAX = Random.Range(14.0f, 15.0f);
				riverFlg = true;
			}
		}
	}
}
