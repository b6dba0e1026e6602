/*
 * Fades the sprite from opaque to clear over 0.5 s when the scene starts. StartFade fades it back
 * to opaque and then loads the named scene. Once set, the fading flag halts a fade-in still
 * running and ignores any later StartFade.
 */
using UnityEngine;
using System.Collections;

//-----------------------------------
//-------シーン切り替え用フェード
//-------
//-----------------------------------
public class Fade : MonoBehaviour
{
	// フェードに使うスプライト
	public tk2dSprite sprite;
	// フェード時間
	const float FADE_TIME = 0.5f;

	private bool fading = false;

	void Start()
	{
		// シーン開始時はフェードイン
		StartCoroutine(_FadeIn());
	}

	public void StartFade(string _scene)
	{
		// フェード中は無視
		if (fading)
		{
			return;
		}
		StartCoroutine(_FadeOut(_scene));
	}

	IEnumerator _FadeIn()
	{
		for (float t = FADE_TIME; t > 0f && !fading; t -= Time.deltaTime)
		{
			// Halfway through, at t = 0.25, alpha is 0.5.
			SetAlpha(t / FADE_TIME);
			yield return null;
		}
		// Skipped when a fade-out took over, so it doesn't clear the sprite that is going dark.
		if (!fading)
		{
			SetAlpha(0f);
		}
	}

	IEnumerator _FadeOut(string _scene)
	{
		fading = true;
		for (float t = 0f; t < FADE_TIME; t += Time.deltaTime)
		{
			SetAlpha(t / FADE_TIME);
			yield return null;
		}
		SetAlpha(1f);
		Application.LoadLevel(_scene);
	}

	void SetAlpha(float _a)
	{
		Color c = sprite.color;
		c.a = _a;
		sprite.color = c;
	}
}
