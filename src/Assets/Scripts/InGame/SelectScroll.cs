/*
 * Extends VerticalScroll so the list snaps to the world Y set by ResetPosition. This happens once
 * the list is released and its position stays the same for two frames in a row.
 */
using UnityEngine;

//-----------------------------------
//-------キャラ一覧のスクロール
//-------
//-----------------------------------
public class SelectScroll : VerticalScroll
{
	// 選択中キャラの位置(ワールドY)
	private float resetY;
	private bool resetFlg = false;
	// 前回の位置
	private Vector3 lastPosition;
	private int stopCount = 0;

	new public void Update()
	{
		base.Update();

		// 離して止まったら(2回続けて動かない)選択中のキャラに合わせる
		Vector3 pos = scroll.transform.position;
		// Any press or movement resets the count to 0.
		stopCount = (!clickDownFlg && pos == lastPosition) ? stopCount + 1 : 0;
		if (resetFlg && stopCount >= 2 && pos.y != resetY)
		{
			scroll.transform.position = new Vector3(pos.x, resetY, pos.z);
			// 位置を読み直す
			Start();
		}
		lastPosition = scroll.transform.position;
	}

	//---------------------------
	/** 選択したキャラの位置(一覧のローカルY)に合わせる
	 */
	//---------------------------
	public void ResetPosition(float _y)
	{
		Transform t = scroll.transform;
		// The gap between world and local Y is treated as a plain offset: world 5, local 2 and _y
		// 3 give resetY 6.
		resetY = t.position.y - t.localPosition.y + _y;
		resetFlg = true;
	}
}
