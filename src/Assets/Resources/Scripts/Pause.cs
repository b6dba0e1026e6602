/*
 * Runs the pause panel. StartPause toggles the panel, PauseFlg, Time.timeScale and a centred
 * banner ad together. Each Click handler plays a button sound. The scene-changing handlers also
 * clear the flag, restore timeScale to 1, hide the banner and fade to their scene.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	public Fade fade;
	public bool PauseFlg;
	public GameObject retryBt;

	// Use this for initialization
	void Start () {
		// Time.timeScale carries over between scene loads, so it is reset here. The panel starts
		// hidden until StartPause(true).
		Time.timeScale = 1;
		gameObject.SetActive(false);
		PauseFlg = false;
		int AreaNum = PlayerPrefs.GetInt("SELECT_AREA");
		// Retry is not offered in the bonus area.
		if(AreaNum == Define.AREA_BONUS)
			retryBt.SetActive(false);
	}
	
	public void StartPause(bool flg)
	{
		if(flg)
		{
			this.gameObject.SetActive(true);
			PauseFlg = true;
			// timeScale 0 stops physics, FixedUpdate and scaled-time waits until StartPause(false)
			// sets it back to 1.
			Time.timeScale = 0;
			AdManager.Instance.ShowiMobileBanner (true, AdManager.BANNER_POS.CENTER);
		}
		else
		{
			AdManager.Instance.ShowiMobileBanner (false, AdManager.BANNER_POS.CENTER);
			this.gameObject.SetActive(false);
			PauseFlg = false;
			Time.timeScale = 1;
		}
	}

	void ClickRetryBt()
	{
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false, 0f, 1f);
		PauseFlg = false;
		// timeScale is restored first so the fade and the next scene run at normal speed.
		Time.timeScale = 1;
		fade.StartFade ("GameScene");
		AdManager.Instance.ShowiMobileBanner (false, AdManager.BANNER_POS.CENTER);
	}
	
	void ClickTitleBt()
	{
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false, 0f, 1f);
		PauseFlg = false;
		Time.timeScale = 1;
		fade.StartFade ("Title");
		AdManager.Instance.ShowiMobileBanner (false, AdManager.BANNER_POS.CENTER);
	}
	
	void ClickRestartBt()
	{
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT_CANCEL, false, 0f, 1f);
		// Resume goes through StartPause(false), which also hides the panel and the banner.
		StartPause(false);
	}
	
	void ClickSelectBt()
	{
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false, 0f, 1f);
		PauseFlg = false;
		Time.timeScale = 1;
		fade.StartFade ("CharaSelect");
		AdManager.Instance.ShowiMobileBanner (false, AdManager.BANNER_POS.CENTER);
	}
	
	void ClickStageBt()
	{
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false, 0f, 1f);
		PauseFlg = false;
		Time.timeScale = 1;
		fade.StartFade ("StageSelect");
		AdManager.Instance.ShowiMobileBanner (false, AdManager.BANNER_POS.CENTER);
	}
}
