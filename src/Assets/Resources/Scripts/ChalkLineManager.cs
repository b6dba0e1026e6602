/*
 * Turns pointer drags into chalk line segments with box colliders, spending a limited stock of
 * chalk as each one is drawn. Update reads the pointer only while drawing is allowed, chalk is
 * left, time runs and the player is in the normal state. It cuts each drag into segments, and
 * AddLine builds each one, lowers the stock and gauge, and keeps the chalk sound looping until
 * LineEnd stops it. Player reads chalk for the clear bonus.
 */
using UnityEngine;
using System.Collections.Generic;

//-----------------------------------
//-------チョークの線の管理
//-------
//-----------------------------------
public class ChalkLineManager : MonoBehaviour
{
	// チョークの最大量
	public const float CHALK_MAX = 100f;
	// 長さ1で使うチョークの量
	const float CHALK_USE = 0.2f;
	// 線1本の長さ
	const float LINE_LENGTH_MIN = 0.5f;
	const float LINE_LENGTH_MAX = 3f;
	// 線の太さ
	const float LINE_THICKNESS = 1f;

	public Player player;
	// チョークゲージ
	public tk2dSprite gauge;
	// 残りのチョーク
	public float chalk = CHALK_MAX;

	List<GameObject> lineList = new List<GameObject>();
	bool drawFlg = true;
	bool touchFlg = false;
	Vector3 oldPos;
	float useRate;

	void Start()
	{
		// 節約上手なキャラほどチョークが減らない
		useRate = CHALK_USE * (1f - CharaStatus.StatusTable[PlayerPrefs.GetInt(Define.SELECT_CHARA_DATA)].economical * 0.05f);
	}

	void Update()
	{
		// 走っている間だけ引ける
		if (!drawFlg || chalk <= 0f || Time.timeScale == 0f || player.PlayerState != Player.PLAYER_ST.STATE_NORMAL)
		{
			// A drag cut off here stays ended, so drawing again needs a fresh press.
			LineEnd();
			return;
		}

		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		pos.z = 0f;

		if (Input.GetMouseButtonDown(0))
		{
			touchFlg = true;
			oldPos = pos;
		}
		else if (touchFlg && Input.GetMouseButton(0))
		{
			// 指の動いた分だけ線を引く
			float length = (pos - oldPos).magnitude;
			// A 7-unit drag gives segments of 3, 3 and 1. A leftover under 0.5 leaves oldPos in
			// place, so it adds to the next frame's movement.
			while (length >= LINE_LENGTH_MIN && chalk > 0f)
			{
				Vector3 next = oldPos + (pos - oldPos) * (Mathf.Min(length, LINE_LENGTH_MAX) / length);
				AddLine(oldPos, next);
				oldPos = next;
				length = (pos - oldPos).magnitude;
			}
		}

		if (Input.GetMouseButtonUp(0))
		{
			LineEnd();
		}
	}

	void AddLine(Vector3 from, Vector3 to)
	{
		Vector3 vec = to - from;
		GameObject line = new GameObject("Line");
		line.tag = Define.DEFINE_TAG_LINE;
		line.transform.parent = transform;
		line.transform.position = (from + to) / 2f;
		line.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(vec.y, vec.x) * Mathf.Rad2Deg);
		BoxCollider box = line.AddComponent<BoxCollider>();
		// The depth of 10 lets the segment catch the player whatever its z.
		box.size = new Vector3(vec.magnitude, LINE_THICKNESS, 10f);
		tk2dSprite sprite = line.AddComponent<tk2dSprite>();
		sprite.SetSprite("chalk_line");
		sprite.scale = new Vector3(vec.magnitude, 1f, 1f);
		lineList.Add(line);

		// チョークを使う
		chalk = Mathf.Max(0f, chalk - vec.magnitude * useRate);
		gauge.scale = new Vector3(chalk / CHALK_MAX, 1f, 1f);
		// Starting the sound only when it is not already playing keeps one loop going through a
		// continuous drag.
		if (!AudioManager.Instance.IsSePlaying(AudioManager.SE_INDEX.DRAW_CHALK))
		{
			AudioManager.Instance.SePlay(AudioManager.SE_INDEX.DRAW_CHALK, true);
		}
	}

	void LineEnd()
	{
		if (touchFlg)
		{
			touchFlg = false;
			AudioManager.Instance.SeStop(AudioManager.SE_INDEX.DRAW_CHALK);
		}
	}

	public void DrawStop()
	{
		drawFlg = false;
		LineEnd();
	}

	public void DrawStart()
	{
		drawFlg = true;
	}

	// 引いた線を全部消す
	public void AllDelete()
	{
		// This removes every segment but does not refill the chalk.
		for (int i = 0; i < lineList.Count; i++)
		{
			Destroy(lineList[i]);
		}
		lineList.Clear();
	}

	// 黒板消しボタン
	public void ChalkAllDelete()
	{
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.ERASER);
		AllDelete();
	}
}
