/*
 * Runs one drill tutorial step. Drawing is paused on start, and once 0.6 seconds have passed,
 * releasing a tap resumes drawing and hides the tutorial through the parent's player.
 */
using UnityEngine;

public class TutorialDrill : MonoBehaviour {
	
	#region 変数

	private Tutorial tutorial;
	private float noneTime = 0.6f;
	
	#endregion


	//	ゲーム開始
	void Start () {
		tutorial = transform.parent.GetComponent<Tutorial>();
		
		//	ラインの生成をストップ
		tutorial.player.linedraw.DrawStop();
	}
	
	//	毎フレーム実行
	void Update () {

		//	止まっている時間
		if (noneTime > 0)
			noneTime -= Time.deltaTime;

		//	タップボタンが離れたら
		if (Input.GetMouseButtonUp(0) && noneTime <= 0) {
			tutorial.player.linedraw.DrawStart();
			tutorial.player.HideTutorial();
		}

	}


}
