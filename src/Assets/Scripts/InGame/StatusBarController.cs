/*
 * Shows a status value as the bar's x scale, where 15 fills it; a value of 6 gives 0.4.
 */
using UnityEngine;

//-----------------------------------
//-------ステータスバー
//-------
//-----------------------------------
public class StatusBarController : MonoBehaviour
{
	// 伸び縮みするバー
	public tk2dSprite bar;

	// ステータスの値をバーの長さで表示 (15 で一杯)
	public void DateSet(int _value)
	{
		bar.scale = new Vector3((float)_value / 15, 1f, 1f);
	}
}
