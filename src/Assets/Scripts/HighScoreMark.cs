using UnityEngine;

//-----------------------------------
//-------ハイスコアマーク
//-------
//-----------------------------------
public class HighScoreMark : MonoBehaviour
{
	// マーク
	public GameObject mark;

	void Awake()
	{
		mark.SetActive(false);
	}

	public void Show()
	{
		mark.SetActive(true);
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.HIGH_SCORE);
	}
}
