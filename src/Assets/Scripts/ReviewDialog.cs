/*
 * Asks for a store review at rising milestones of Show calls, keeping the call count in
 * PlayerPrefs. Once the player chooses to review, APP_REVIEW stays 1 and Show returns false from
 * then on. Choosing later only hides the frame, so later milestones still show it.
 */
using UnityEngine;

public class ReviewDialog : MonoBehaviour
{
	public GameObject frame;

	void Start ()
	{
		frame.SetActive (false);
	}

	public bool Show() {
		// 既にレビュー済みの場合は何もしない
		if (PlayerPrefs.GetInt ("APP_REVIEW", 0) == 1) {
			return false;
		}

		// The counter grows on every call that gets here, even when nothing shows. The 3rd and 6th
		// calls show the dialog, the 4th and 5th do not, and after the 500th it never appears
		// again.
		int laterNum = PlayerPrefs.GetInt ("REVIEW_LATER_NUM", 0) + 1;
		PlayerPrefs.SetInt ("REVIEW_LATER_NUM", laterNum);
		if (laterNum == 3 || laterNum == 6 || laterNum == 10 || laterNum == 20 || laterNum == 40 || laterNum == 100 || laterNum == 200 || laterNum == 300 || laterNum == 400 || laterNum == 500) {
			frame.SetActive (true);
			return true;
		}
		return false;
	}

	public void Hide() {
		frame.SetActive (false);
	}

	public void ClickReview() {
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false, 0f, 1f, 1f);
		Hide ();
		PlayerPrefs.SetInt ("APP_REVIEW", 1);
		Application.OpenURL("market://details?id=com.example.chalkdashdx");
	}

	public void ClickLater() {
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false, 0f, 1f, 1f);
		Hide ();
	}

}
