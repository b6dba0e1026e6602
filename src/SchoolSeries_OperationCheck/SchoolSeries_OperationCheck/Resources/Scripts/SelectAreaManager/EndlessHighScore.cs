/*
 * Shows the saved endless high score on a frame that starts invisible. Show and Hide only set a
 * flag. FixedUpdate fades the frame and the text by 0.1 alpha per step, clamped to 0 and 1, so a
 * full fade takes about 10 steps.
 */
using UnityEngine;

public class EndlessHighScore : MonoBehaviour {

	public tk2dSprite frame;
	public TextMesh highScore;

	private Color color;
	private bool showFlg;

	void Start () {

		color = frame.color;

		color.a = 0;

		highScore.text = PlayerPrefs.GetInt("ENDLESS_HIGHSCORE", 0) + "" ;
		frame.color = color;

		highScore.color = color;

	}
	
	void FixedUpdate () {

		if (showFlg) {
			if (color.a < 1) {
				color.a += 0.1f;
			}else{
				color.a = 1.0f;
			}
		}else{
			if (color.a > 0) {
				color.a -= 0.1f;
			}else{
				color.a = 0.0f;
			}
		}

		frame.color = color;
		highScore.color = color;

	}

	public void Show () {
		showFlg = true;
	}

	public void Hide () {
		showFlg = false;
	}

}
