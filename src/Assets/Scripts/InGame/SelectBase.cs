/*
 * Handles the character select buttons. One fades out to stage select; the other unlocks the
 * selected character by spending play points or by meeting a star total. An unlock saves the
 * character's key in PlayerPrefs and tells its frame to show it as unlocked.
 */
using UnityEngine;

//-----------------------------------
//-------キャラ選択シーン
//-------
//-----------------------------------
public class SelectBase : MonoBehaviour
{
	public Fade fade;
	public CharaFrameController frameController;

	// キャラ番号ごとの解放キー(CharaFrameと同じ並び)
	private static readonly string[] UNLOCK_KEY = {
		Define.CHARA_UNLOCK_EX4, Define.CHARA_UNLOCK_EX3, Define.CHARA_UNLOCK_EX2, Define.CHARA_UNLOCK_EX1,
		"",
		Define.CHARA_UNLOCK_2, Define.CHARA_UNLOCK_3, Define.CHARA_UNLOCK_4, Define.CHARA_UNLOCK_5,
		Define.CHARA_UNLOCK_6, Define.CHARA_UNLOCK_7, Define.CHARA_UNLOCK_8, Define.CHARA_UNLOCK_9,
		Define.CHARA_UNLOCK_10, Define.CHARA_UNLOCK_11, Define.CHARA_UNLOCK_12, Define.CHARA_UNLOCK_13,
		Define.CHARA_UNLOCK_14,
	};

	//---------------------------
	/** 選んだキャラでステージ選択へ
	 */
	//---------------------------
	void ClickGoGameScene()
	{
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.CHARA_SELECT);
		fade.StartFade("StageSelect");
	}

	//---------------------------
	/** 選択中のキャラを解放
	 */
	//---------------------------
	void ClickUnlockBt()
	{
		CharaFrame frame = frameController.selectflame;
		// 解放ボタンが出ていない(近日公開)なら何もしない
		if (!frame.UnlockBt.activeSelf)
		{
			return;
		}
		CharaStatus.CHARA_STATUS status = CharaStatus.StatusTable[frame.CharaNo];
		if (status.star <= 0)
		{
			// ポイントで解放(ポイントは減る)
			int point = PlayerPrefs.GetInt(Define.GAME_PLAY_POINT, 0);
			// If there are too few points, nothing is spent or saved. With 120 points and a cost
			// of 100, the player is left with 20.
			if (point < status.point)
			{
				return;
			}
			PlayerPrefs.SetInt(Define.GAME_PLAY_POINT, point - status.point);
		}
		else
		{
			// 星の合計で解放
			DefineStageClear.CheckStarAll();
			if (PlayerPrefs.GetInt(DefineStageClear.DEFINE_STAR_ALL, 0) < status.star)
			{
				return;
			}
		}
		// The key is taken from UNLOCK_KEY at the character's number, so that table must keep the
		// CharaNo order.
		PlayerPrefs.SetInt(UNLOCK_KEY[frame.CharaNo], 1);
		PlayerPrefs.Save();
		frame.UnlockChara();
	}
}
