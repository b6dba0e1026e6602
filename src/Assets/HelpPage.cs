/*
 * Shows or hides one help page and slides its tab object along local y with iTween over 0.3
 * seconds, to 0 when shown and to -4 when hidden; the page starts hidden.
 */
using UnityEngine;

public class HelpPage : MonoBehaviour {

	public GameObject pageObject;
	public GameObject tabObject;

	void Start(){
		pageObject.SetActive(false);
	}

	public void Show(){
		pageObject.SetActive(true);
		Up();
	}
	public void Hide(){
		pageObject.SetActive(false);
		Down();
	}

	private void Up(){
		iTween.MoveTo(tabObject,
		              iTween.Hash(
		"y", 0,
		"time", 0.3f,
		"islocal", true	,
		"easetype", iTween.EaseType.easeOutQuad));
	}

	private void Down(){
		iTween.MoveTo(tabObject,
		              iTween.Hash(
		"y", -4,
		"time", 0.3f,
		"islocal", true	,
		"easetype", iTween.EaseType.easeOutQuad));
	}
}
