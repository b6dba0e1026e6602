/*
 * Runs the goal tutorial step. Drawing is paused on start. Once a 0.6-second guard has passed, a
 * tap release resumes drawing, hides the tutorial and spins the tutorial text away.
 */
using UnityEngine;
using System.Collections;

public class TutorialGoal : MonoBehaviour {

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
			StartCoroutine("Fase1");
			tutorial.player.linedraw.DrawStart();
			tutorial.player.HideTutorial();
		}
		
	}

	/// <summary>
	/// Over 0.7 seconds the text moves up 50, shrinks to zero and turns twice. The 1-second wait
	/// lets those tweens finish before the text object is deactivated.
	/// </summary>
	IEnumerator Fase1(){
		iTween.MoveTo(tutorial.tutorialText.gameObject, iTween.Hash("y", 50.0f, "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(tutorial.tutorialText.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateAdd (tutorial.tutorialText.gameObject, iTween.Hash("z", 720, "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1.0f);
		tutorial.tutorialText.gameObject.SetActive(false);
	}  

}
