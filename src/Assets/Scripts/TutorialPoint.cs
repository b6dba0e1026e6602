/*
 * Deactivates its object on start unless the saved selection is area 1, stage 1.
 */
using UnityEngine;

public class TutorialPoint : MonoBehaviour {

	public int kind;
	
	void Start () {

		int area = PlayerPrefs.GetInt("SELECT_AREA");
		int stage = PlayerPrefs.GetInt("SELECT_STAGE");

		if (area != 1 || stage != 1) {
			gameObject.SetActive(false);
		}

	}
}
