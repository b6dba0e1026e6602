/*
 * Controls a tutorial caption that starts transparent and inactive. While it is active,
 * FixedUpdate pulses its alpha, and Show pops it in by scaling it from zero.
 */
using UnityEngine;

public class TutorialText : MonoBehaviour {

	//	変数宣言
	public tk2dSprite text;
	private Color color;
	private float pingpongTime = 0;



	//	ゲーム開始
	void Start () {
	
		pingpongTime = 0;
	
		color = text.color;
		color.a = 0; 
		text.color = color;
		
		gameObject.SetActive(false);

	}
	
	//	毎フレーム処理
	void FixedUpdate() {

		//	poingpong
		pingpongTime += Time.deltaTime;
		// PingPong over 0.5 keeps alpha between 1 and 0.5. At 1.2x speed, one fade down and back
		// takes about 0.83 seconds.
		color.a = 1 - Mathf.PingPong(pingpongTime * 1.2f, 0.5f); 
		text.color = color;
		
	}

	//	テキストを表示する
	public	void Show() {

		//	拡大縮小
		iTween.ScaleFrom(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		
	}

}
