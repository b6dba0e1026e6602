using UnityEngine;

//-----------------------------------
//-------スコア
//-------
//-----------------------------------
public class Score : MonoBehaviour
{
	public int score;
}
