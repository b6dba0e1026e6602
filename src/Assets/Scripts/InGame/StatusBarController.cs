using UnityEngine;

//-----------------------------------
//-------ステータスバー
//-------
//-----------------------------------
public class StatusBarController : MonoBehaviour
{
	// 伸び縮みするバー
	public tk2dSprite bar;
	// バーが一杯になる値
	public int maxValue = 15;

	// ステータスの値をバーの長さで表示
	public void DateSet(int _value)
	{
		bar.scale = new Vector3((float)_value / maxValue, 1f, 1f);
	}
}
