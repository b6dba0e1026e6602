/*
 * Drives one area marker on the world map. Init sets the button color and the clear flag from
 * saved clear data. FixedUpdate pulses the alpha of the marker for the current area. Direction
 * plays the unlock sequence that reveals the marker and moves the character to it. ClearTriangle
 * copies btColor from here every fixed step.
 */
using UnityEngine;
using System.Collections;

public class AreaCheck : MonoBehaviour {


	#region 変数

	[SerializeField]
	private SelectWorld selectWorld;

	[SerializeField]
	private int selectArea;	//	この看板が指すエリアの番号
	
	[SerializeField]
	private GameObject clearFlag;
	[SerializeField]
	private tk2dSprite bt;

	/// <summary>
	/// isEndless, isBonus and isNormal compare for equality, so each marker counts as exactly one
	/// kind.
	/// </summary>
	[System.FlagsAttribute]
	[System.SerializableAttribute]
	public enum StageFlag
	{
		NormalStage		=	0,	//	STAGE
		EndlessStage	=	1,	//	ENDLESS
		BonusStage		=	2,	//	BONUS
	};

	public StageFlag		stageFlag		;


	public Color btColor;

	private bool colorChangeFlg;

	#endregion


	//	endlessステージか否か
	public	bool	isEndless{
		get{
			return stageFlag		==	StageFlag.EndlessStage;
		}
	}

	//	bonusステージか否か
	public	bool	isBonus{
		get{
			return stageFlag		==	StageFlag.BonusStage;
		}
	}

	//	normalステージか否か
	public	bool	isNormal{
		get{
			return stageFlag		==	StageFlag.NormalStage;
		}
	}

	/// <summary>
	/// Only normal markers are checked. If the area's last stage (key
	/// DEFINE_CLEAR_area_Define.STAGE_8) is uncleared, the flag is hidden and the button turns
	/// white. The button is also hidden unless the previous area's last stage is cleared, and area
	/// 1 is exempt from that check. Cleared areas get the flag and an orange button. Endless and
	/// bonus markers keep the sprite's own color.
	/// </summary>
	public void Init () {

		btColor = bt.color;

		//	通常ステージならば判定へ
		if(stageFlag		==	StageFlag.NormalStage){
			//	selectareaの最終ステージがクリアされているか
			if (PlayerPrefs.GetInt ("DEFINE_CLEAR_" + selectArea + "_" + Define.STAGE_8, 0) == 0) {
				//	クリア旗非表示
				if (clearFlag != null)			clearFlag.SetActive(false);
	
				//	地点ボタンの色を白に
				btColor = new Color(1.0f , 1.0f , 1.0f , 1.0f);
	
				//	クリアしている最大エリアを取得
				int oldArea = selectArea - 1;
				//	旧エリア最終ステージがクリアされていなければ
				if (PlayerPrefs.GetInt ("DEFINE_CLEAR_" + oldArea + "_" + Define.STAGE_8, 0) == 0 && selectArea != 1) {
					//	ボタンを非表示		
					bt.gameObject.SetActive(false);
				}
	
			} else {
				//	クリア旗表示
				if (clearFlag != null)			clearFlag.SetActive(true);
	
				//	地点ボタンの色をオレンジに
				btColor = new Color(1.0f , 0.8f , 0.4f , 1.0f);
			}
		}
		//	色変更
		bt.color = btColor;

	}

	/// <summary>
	/// The character index is zero-based, so area 3 is current at index 2 outside endless mode; in
	/// endless mode only the endless marker is current. The current marker's alpha moves between
	/// 0.5 and 1 in steps of 0.02, about 25 fixed steps each way. Every other marker stays opaque.
	/// </summary>
	void FixedUpdate(){
	
		//	現在地点の場合黄身がかったり白くしたり
		if ((selectWorld.selectChara.index == selectArea - 1 && !selectWorld.isEndless) || (selectWorld.isEndless && isEndless)) {
		
			if (colorChangeFlg) {				
				if (btColor.a < 1.0f)
					btColor.a += 0.02f;
				else
					colorChangeFlg = !colorChangeFlg;
			}else{
				if (btColor.a > 0.5f)
					btColor.a -= 0.02f;
				else
					colorChangeFlg = !colorChangeFlg;
			}
		}else{
			btColor.a = 1.0f;
		}

		//	地点ボタンの色変更
		bt.color = btColor;

	}

	//	現在の最大ステージをクリアし、次のエリアの最初のMAPが開いた際の演出
	public	void	Direction(){

		// DEBUG
		Debug.Log("ステージ解放");

		// Only normal markers play the unlock sequence.
		if(!isNormal)		return	;


		StartCoroutine("Fase1");
	}
	/// <summary>
	/// Hides the flag and button and calls SetNoResponseTime(5.0f). After 1 second it spawns the
	/// warp effect under this marker and shows the button at 1.7 seconds. At 3.2 seconds it moves
	/// the character here, saves the selection and calls AddNoResponseTime(2.0f).
	/// </summary>
	IEnumerator Fase1(){
		//	クリア旗非表示
		clearFlag.SetActive(false);
		
		//	地点ボタン非表示
		bt.gameObject.SetActive(false);

		//  MEMO:isInteractableで非表示にするとEffectがボタンのタッチイベントに反応してしまうのでワークアラウンドでレスポンスがだめくらいの時間を与えている.
		//  パーティクルがfalseになるまで
		selectWorld.stageSelect.SetNoResponseTime(5.0f);
		
		//	ワープエフェクト生成
		yield return new WaitForSeconds(1.0f);
		GameObject open_effect = (GameObject)Instantiate(selectWorld.stageSelect.stageOpenEffect.gameObject, new Vector3(), new Quaternion());
		open_effect.transform.parent = transform;
		open_effect.transform.localPosition = Vector3.zero;
		yield return new WaitForSeconds(0.7f);
		
		//	地点ボタン表示
		bt.gameObject.SetActive(true);
		
		//	待ち時間
		yield return new WaitForSeconds(1.5f);


		//	キャラを移動させる
		selectWorld.MoveChara(selectArea - 1);
		//	データをプレイヤープレフスに格納
		selectWorld.SaveSelect();
		
		//	5秒しかタッチできない状態を中止する
		selectWorld.stageSelect.AddNoResponseTime(2.0f);
	}

}
