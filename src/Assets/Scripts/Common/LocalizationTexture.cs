/*
 * At Start, switches the attached tk2dSprite to the sprite named by its texture name plus
 * "_english" when English is selected.
 */
using UnityEngine;

public class LocalizationTexture : MonoBehaviour {

	private tk2dSprite sprite = null;

	// Use this for initialization
	void Start () {
		this.sprite = base.gameObject.GetComponent<tk2dSprite>();
		if (Define.IsEnglishLanguage())
		{
			this.sprite.SetSprite(this.sprite.GetTextureName() + "_english");
		}
	}
}
