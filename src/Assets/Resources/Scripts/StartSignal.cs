/*
 * Runs the race-start countdown. Pop starts two coroutines in parallel. Fase1 shows the start
 * animation and releases the player and rival at 3.2 s. Sound plays three count beeps and a final
 * beep 0.9 s apart, then destroys this object at 4.6 s. Once Fase1 sets alphaFlg at 4.0 s,
 * FixedUpdate fades out and enlarges the number sprite.
 */
using UnityEngine;
using System.Collections;

public class StartSignal : MonoBehaviour {
	bool alphaFlg;
	Color color;
	public tk2dSpriteAnimator numberSprite;
	float scale = 1;
	public Player player;
	public Rival rival;

	void Start () {
		// The original colour is cached so the fade can change its alpha and write it back each
		// step.
		color = numberSprite.Sprite.color;
		numberSprite.gameObject.SetActive(false);
		AdManager.Instance.ShowiMobileBanner (true, AdManager.BANNER_POS.CENTER);
	}

	void FixedUpdate()
	{
		// Starting from alpha 1, about 20 steps bring alpha to 0 while the scale grows to about 2.
		if(alphaFlg && color.a >= 0)
		{
			color.a -= 0.05f;
			scale += 0.05f;
			numberSprite.Sprite.color = color;
			numberSprite.transform.localScale = new Vector3(scale, scale, 1);
		}
	}

	public void Pop()
	{
		StartCoroutine("Fase1");
		StartCoroutine("Sound");
	}

	IEnumerator Fase1()
	{
		yield return new WaitForSeconds(1);

		numberSprite.gameObject.SetActive(true);
		if(Define.IsEnglishLanguage()) {
			numberSprite.Play("start_english");
		}
		else {
		numberSprite.Play("start");
		}
		yield return new WaitForSeconds(2.2f);
		AdManager.Instance.ShowiMobileBanner (false, AdManager.BANNER_POS.CENTER);
		// Both racers start together, 3.2 s after Pop.
		player.PlayerStart();
		rival.PlayerStart();
		yield return new WaitForSeconds(0.8f);
		alphaFlg = true;

		int area = PlayerPrefs.GetInt("SELECT_AREA");
		int stage = PlayerPrefs.GetInt("SELECT_STAGE");
		// In area 1, stage 1, the tutorial text is shown once the start signal has faded.
		if(area == 1 && stage == 1) {
			player.tutorial.tutorialText.gameObject.SetActive(true);
			player.tutorial.tutorialText.Show();
		}
	}

	IEnumerator Sound()
	{
		yield return new WaitForSeconds(0.9f);

		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.START_COUNT, false, 0f, 1f);

		yield return new WaitForSeconds(0.9f);
		
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.START_COUNT, false, 0f, 1f);
		
		yield return new WaitForSeconds(0.9f);
		
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.START_COUNT, false, 0f, 1f);

		yield return new WaitForSeconds(0.9f);
		
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.START_COUNT_END, false, 0f, 1f);

		yield return new WaitForSeconds(1.0f);

		Destroy(gameObject);
	}
}
