using UnityEngine;

//-----------------------------------
//-------マップを歩くキャラ
//-------
//-----------------------------------
public class SelectChara : MonoBehaviour
{
	// 今いる地点の番号
	public int index;
	// キャラのアニメーション
	public tk2dSpriteAnimator spriteAnimator;
	// 歩く残り時間
	private float moveTime;
	private string animName;

	// 選択中のキャラを表示
	public void Init()
	{
		animName = CharaStatus.StatusTable[PlayerPrefs.GetInt("SELECT_CHARA_DATA", 0)].animation;
		moveTime = 0f;
		Stand();
	}

	// _time秒の間歩くアニメーション
	public void SetMoveTime(float _time)
	{
		moveTime = _time;
		if (moveTime > 0f)
		{
			spriteAnimator.Play(animName);
		}
		else
		{
			Stand();
		}
	}

	void Update()
	{
		if (moveTime > 0f)
		{
			moveTime -= Time.deltaTime;
			if (moveTime <= 0f)
			{
				Stand();
			}
		}
	}

	// 立ち止まる
	private void Stand()
	{
		spriteAnimator.Stop();
		spriteAnimator.Sprite.SetSprite(animName + "1");
	}
}
