/*
 * Runs one chalk tutorial step. On start it pauses line drawing and loops the arrow bobbing
 * upward. Once 0.6 seconds have passed, releasing a tap resumes drawing and hides the tutorial.
 */
using UnityEngine;

public class TutorialChalk : MonoBehaviour {
	
	#region 変数

	private Tutorial tutorial;
	[SerializeField] public GameObject arrow ;
	private float noneTime = 0.6f;

	#endregion


	//	ゲーム開始
	void Start () {
		tutorial = transform.parent.GetComponent<Tutorial>();

		//	ラインの生成をストップ
		tutorial.player.linedraw.DrawStop();

		iTween.MoveTo(arrow, iTween.Hash("y", 5.0f, "time", 1.0f, "islocal", true, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.easeOutQuad));
		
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
