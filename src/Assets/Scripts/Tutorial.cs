/*
 * Shows tutorial overlays over a dimming fade sprite. ShowTutorial instantiates one prefab from
 * tutorialList under this object and turns the fade on. FixedUpdate then raises the fade alpha to
 * 0.7. After HideTutorial destroys the instance, FixedUpdate lowers the alpha to 0 and deactivates
 * the fade.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {
	public const int KIND_CHALK = 0;
	public const int KIND_ALLOW = 1;
	public const int KIND_STAR = 2;
	public const int KIND_STAR2 = 3;

	public Player player;
	[SerializeField]
	public GameObject[] tutorialList;
	public TutorialText tutorialText;
	GameObject nowTutorial;
	public bool showFlg = false;

	[SerializeField]
	public tk2dSprite fade;

	Color fadeColor;

	// Use this for initialization
	void Start () {
		fadeColor = fade.color;
		fadeColor.a = 0f;
		fade.color = fadeColor;
		fade.gameObject.SetActive (false);
		tutorialText.gameObject.SetActive (false);
	}
	
	void FixedUpdate () {
		if (showFlg) {
			// Alpha moves 0.1 per physics step, so a fade from 0 reaches the 0.7 cap after about
			// seven steps.
			if (fadeColor.a < 0.7f) {
				fadeColor.a += 0.1f;
			} else {
				fadeColor.a = 0.7f;
			}
		} else {
			if (fadeColor.a > 0f) {
				fadeColor.a -= 0.1f;
			} else {
				fadeColor.a = 0f;
				fade.gameObject.SetActive (false);
			}
		}
		fade.color = fadeColor;
	}

	/// <summary>
	/// kind indexes tutorialList, so the KIND_ constants must follow the prefab order. The instance
	/// becomes a child of this object, so its own script can find this component through its
	/// parent.
	/// </summary>
	public void ShowTutorial(int kind=KIND_CHALK) {
		showFlg = true;
		nowTutorial = Instantiate (tutorialList [kind]) as GameObject;
		nowTutorial.transform.parent = transform;
		nowTutorial.transform.localPosition = new Vector3 (0, 0, -30);
		fade.gameObject.SetActive (true);
		// Resetting alpha to 0 makes every show fade in from clear.
		fadeColor.a = 0f;
		fade.color = fadeColor;

	}

	public void HideTutorial() {
		showFlg = false;
		Destroy (nowTutorial);
	}

	/// <summary>
	/// Coroutine that hides every list entry and shrinks the tutorial text while sliding it down
	/// over 0.7 s. After one second it hides the text only if the KIND_STAR2 entry is active at
	/// that moment.
	/// </summary>
	IEnumerator Fase1() {
		showFlg = false;
		for (int i = 0; i < tutorialList.Length; i++) {
			tutorialList [i].SetActive (false);
		}
		iTween.MoveTo(tutorialText.gameObject, iTween.Hash("y", -200f, "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(tutorialText.gameObject, iTween.Hash("x", 0,"y",0,"time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateAdd(tutorialText.gameObject, iTween.Hash("x", 0,"y",0,"time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		if(tutorialList[KIND_STAR2].activeSelf) {
			tutorialText.gameObject.SetActive(false);
		}
	}
}
