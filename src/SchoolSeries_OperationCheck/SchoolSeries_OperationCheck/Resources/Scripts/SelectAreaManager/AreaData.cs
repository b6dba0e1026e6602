/*
 * Fills the labels for one stage entry. SetData caches the area, the stage and the saved star
 * count. After the given delay, SetDataInvoke writes the stage number, the saved high score and
 * the star sprite.
 */
using UnityEngine;

public class AreaData : MonoBehaviour {

	public GameObject clearText;
	public TextMesh stageNum;
	public TextMesh highScore;
	public tk2dSprite star;
	
	private int starCount;
	private int areaWork;
	private int stageWork;
	private int indexWork;

	void Start () {
	}
	
	public void SetData(int area, int stage, float delay=0) {

		areaWork = area;
		stageWork = stage;
	
		starCount = PlayerPrefs.GetInt("DEFINE_STAR_" + area + "_" + stage, 0);


		int AREA = area - 1;
		int STAGE = stage - 1;
		// Gives a zero-based position with 8 stages per area; for example, area 2, stage 3 gives
		// 1*8+2 = 10.
		indexWork = AREA * 8 + STAGE;
	
		Invoke("SetDataInvoke", delay);

	}
	public void SetDataInvoke() {	
		stageNum.text = "" + stageWork;
		highScore.text = "" + PlayerPrefs.GetInt("DEFINE_SCORE_" + areaWork + "_" + stageWork, 0);
		star.SetSprite("star_" + starCount);
	}
	public void EffectStart() {
		StartCoroutine("EffectStartEnumerator");
	}
}
