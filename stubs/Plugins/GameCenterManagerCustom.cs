// Stand-in for the game's leaderboard service (Game Center on iPhone, Google Play Games on Android). The service
// is not rebuilt: sign-in always succeeds and the best score of each board is kept here. Not the original code.
// It lives on an object kept across scenes, so a reset engine starts with a fresh one.
using System.Collections.Generic;
using UnityEngine;

public class GameCenterManagerCustom : MonoBehaviour
{
	static GameCenterManagerCustom _instance;

	public static GameCenterManagerCustom instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("GameCenterManagerCustom");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<GameCenterManagerCustom>();
			}
			return _instance;
		}
	}

	bool connected;
	readonly Dictionary<int, long> best = new Dictionary<int, long>();

	public bool IsConnect() { return connected; }

	public void Connect()
	{
		connected = true;
		Debug.Log("GameCenter: signed in");
	}

	public void SubmitLeaderBoard(int board, long score)
	{
		if (!best.ContainsKey(board) || score > best[board]) best[board] = score;
		Debug.Log("GameCenter: score " + score + " submitted to leaderboard " + board + " (best " + best[board] + ")");
	}

	public void ShowLeaderBoard(int board)
	{
		Debug.Log("GameCenter: leaderboard " + board + " shown, best " + (best.ContainsKey(board) ? best[board].ToString() : "none"));
	}
}
