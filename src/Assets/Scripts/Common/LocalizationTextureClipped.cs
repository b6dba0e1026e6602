/*
 * At Start, when English is selected, switches the attached tk2dClippedSprite to the sprite named
 * by its texture name plus "_english".
 */
using UnityEngine;

public class LocalizationTextureClipped : MonoBehaviour {

	
	private tk2dClippedSprite sprite = null;
	
	// Use this for initialization
	void Start () {
		this.sprite = base.gameObject.GetComponent<tk2dClippedSprite>();
		if (Define.IsEnglishLanguage())
		{
			this.sprite.SetSprite(this.sprite.GetTextureName() + "_english");
		}
	}
}
