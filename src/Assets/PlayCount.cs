/*
 * Shows the stored play count, read as a string from PlayerPrefs with "0" as the default, and adds
 * the 回 suffix only when the system language is Japanese.
 */
using UnityEngine;

public class PlayCount : MonoBehaviour {

    //プレイ回数ラベル
    public TextMesh play_title_text;
    //プレイ回数
    public TextMesh play_count_text;

	//日本語or英語を判断して表示を変える
    string language;

	void Start () {
		language = Application.systemLanguage.ToString();
		if(language == "Japanese") {
			play_count_text.text = PlayerPrefs.GetString("DEFINE_PLAY_COUNT", "0")+"回";

        }
        else {
			play_count_text.text = PlayerPrefs.GetString("DEFINE_PLAY_COUNT", "0")+string.Empty;
        }
	}

	// Update is called once per frame
	void Update () {
	
	}
}
