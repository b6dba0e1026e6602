using UnityEngine;


public class Language : MonoBehaviour {

	public string Japanese = string.Empty;
	public string English = string.Empty;

	private TextMesh text_mesh = null;

	// Use this for initialization
	void Start () {
	}
}
