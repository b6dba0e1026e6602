/*
 * Copies score into the text every frame; Player adds star points to it.
 */
using UnityEngine;

//-----------------------------------
//-------スコア
//-------
//-----------------------------------
public class Score : MonoBehaviour
{
	public int score;
	// スコア表示
	public TextMesh text;

	void Update()
	{
		text.text = score.ToString();
	}
}
