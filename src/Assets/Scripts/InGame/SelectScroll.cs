using UnityEngine;

//-----------------------------------
//-------キャラ一覧のスクロール
//-------
//-----------------------------------
public class SelectScroll : VerticalScroll
{
	public void ResetPosition(float _y)
	{
	}
}
