/*
 * Lets other code set the shown sprite by name and read or change only the alpha of the tk2d
 * sprite on the same object. The sprite is looked up on first use and then cached.
 */
using UnityEngine;

//-----------------------------------
//-------tk2dスプライトの名前とアルファの操作
//-------
//-----------------------------------
public class tk2dSpriteController : MonoBehaviour
{
	private tk2dBaseSprite mSprite;

	private tk2dBaseSprite Sprite
	{
		get
		{
			if (mSprite == null)
			{
				mSprite = GetComponent<tk2dBaseSprite>();
			}
			return mSprite;
		}
	}

	// 表示中のスプライト名
	public string TextureName
	{
		set { Sprite.SetSprite(value); }
	}

	// スプライトのアルファ
	public float ColorA
	{
		get { return Sprite.color.a; }
		set
		{
			Color c = Sprite.color;
			c.a = value;
			Sprite.color = c;
		}
	}
}
