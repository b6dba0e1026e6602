/*
 * Hides the mark at Start. Show turns it on, pops it up from zero scale over 0.5 s with an
 * overshoot, and plays the high score sound.
 */
using UnityEngine;

//-----------------------------------
//-------ハイスコアマーク
//-------
//-----------------------------------
public class HighScoreMark : MonoBehaviour
{
	// マーク
	public GameObject mark;

	void Start()
	{
		mark.SetActive(false);
	}

	// ハイスコア更新時に表示
	public void Show()
	{
		mark.SetActive(true);
		iTween.ScaleFrom(mark, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.HIGH_SCORE);
	}
}
