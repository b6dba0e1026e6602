/*
 * Tutorial step that requires a stroke from the collider named start to the collider named end.
 * Start takes the Tutorial from the parent set by ShowTutorial and loops a hand hint. Update
 * raycasts at press and at release. A matching release hides the tutorial through the player, and
 * any release before that clears all drawn lines.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour {

	Tutorial tutorial;
	[SerializeField]
	public GameObject hand;

	bool startTouchFlg = false;
	bool EndTouchFlg = false;

	void Start () {
		tutorial = transform.parent.GetComponent<Tutorial> ();
		iTween.MoveTo(hand, iTween.Hash("x", -0.5f,"y",-22f,"time", 1.2f, "islocal", true, "looptype", iTween.LoopType.loop,  "easetype", iTween.EaseType.easeOutQuad));
	
	}
	
	void Update () {
		// A press on start arms the stroke. A press on any other collider disarms it, and a press
		// that hits nothing leaves the flag as it was.
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit)) {
				GameObject obj = hit.collider.gameObject;
				if (obj.name == "start") {
					startTouchFlg = true;
				} else {
					startTouchFlg = false;
				}
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			// A release that hits nothing keeps startTouchFlg unchanged. Only a release on end
			// after an armed press counts.
			if (Physics.Raycast(ray, out hit)) {
				GameObject obj = hit.collider.gameObject;
				if (obj.name == "end") {
					if (startTouchFlg) {
						tutorial.player.HideTutorial ();
						EndTouchFlg = true;
					}
				} else {
					startTouchFlg = false;
				}
			}
			// Until a correct stroke has been made, every release wipes the lines so the player
			// retries from scratch. Once EndTouchFlg is set, lines are kept.
			if (!EndTouchFlg) {
				tutorial.player.linedraw.AllDelete ();
			}
		}
	}
}
