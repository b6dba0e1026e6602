/*
 * At Start, fills the TextMesh on the same GameObject with the English string if
 * Define.IsEnglishLanguage() is true, otherwise with the Japanese string.
 */
using UnityEngine;


public class LocalizationText : MonoBehaviour {

	public string Japanese = string.Empty;
	public string English = string.Empty;

	private TextMesh text_mesh = null;

	// Use this for initialization
	void Start () {
		this.text_mesh = base.gameObject.GetComponent<TextMesh>();
		this.text_mesh.text = Define.IsEnglishLanguage() ? this.English : this.Japanese;
	}
}
