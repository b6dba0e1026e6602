/*
 * Runs the line tutorial step while a hand animation loops. The tutorial clears only when a press
 * begins on the object named "start" and is released over the object named "end". Until that
 * succeeds, every release deletes everything drawn.
 */
using UnityEngine;

public class TutorialLine : MonoBehaviour {

	#region 変数

	private Tutorial tutorial;
	[SerializeField] public GameObject hand;
	private	bool		startTouchFlg	;	//	スタート地点に触れたか
	private	bool		EndTouchFlg		;	//	エンド地点に触れたか

	#endregion
	

	//	ゲーム開始
	void Start () {
		tutorial = transform.parent.GetComponent<Tutorial>();
		
		iTween.MoveTo(hand, iTween.Hash("x", 32.0f, "y", 6.5f, "time", 1.7f, "islocal", true, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.easeOutQuad));
	}
	
	//	毎フレーム実行
	void Update () {
		//	画面に触れたら
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			// A press that hits no collider leaves startTouchFlg as it was.
			if (Physics.Raycast(ray, out hit)) {
				GameObject obj = hit.collider.gameObject;
				if (obj.name == "start") 
					startTouchFlg = true;
				else
					startTouchFlg = false;
			}
		}
		
		//	押していた指が離れたら
		if (Input.GetMouseButtonUp(0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit)) {
				GameObject obj = hit.collider.gameObject;
				if (obj.name == "end") {
					if (startTouchFlg) {
	                    tutorial.player.HideTutorial();
						EndTouchFlg = true;
					}
				}else
					startTouchFlg = false;
			}
			// EndTouchFlg is never reset, so once the tutorial has succeeded, later releases no
			// longer wipe the drawing.
			if (!EndTouchFlg) {
				//	描画したすべてのものを削除
				tutorial.player.linedraw.AllDelete();
			}
		}
		
	}

}
