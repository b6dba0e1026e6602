/*
 * Positions the character list at the saved selection and tracks whether the current press became
 * a drag. It also applies the selected character's stats and arrow states. CharaFrame calls
 * FlameSelect when it reaches the selection point, and reads DragFlg to ignore button taps that
 * were scroll gestures.
 */
using UnityEngine;
using System.Collections;

public class CharaFrameController : MonoBehaviour {
	// タッチ
	private const int TOUCH_NONE = 0;
	private const int TOUCH_DOWN = 1;
	private const int TOUCH_DRAG = 2;
public CharaFrame selectflame;
public float thisposition;
public StatusBarController[] status;
public SelectScroll scrollObj;
/// <summary>
/// Per-character list heights, indexed by character number. Start adds the object's starting local
/// y to each entry, so later moves use absolute values.
/// </summary>
public float[] SelectPosition;
public TextMesh skillname;

public tk2dSprite arrow_up;
public tk2dSprite arrow_down;

private Vector2 TouchDownPos;// 押した位置
private bool TouchFlg;
public bool DragFlg;

	public Color normalColor;
	public Color redColor;

void Start () {
	TouchDownPos = new Vector2(0,0);
	int selectchara = PlayerPrefs.GetInt("SELECT_CHARA_DATA");
	float positionY = gameObject.transform.localPosition.y;
	// Example: a starting local y of 5 turns SelectPosition {0, 40} into {5, 45}, and a saved
	// selection of 1 then places the list at y 45. A missing SELECT_CHARA_DATA key reads as 0.
	for(int i=0; i < SelectPosition.Length; i++) SelectPosition[i] += positionY;
	gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, SelectPosition[selectchara], gameObject.transform.localPosition.z);

		//下向き矢印点滅
		Hashtable Param_Hash = new Hashtable();
		Param_Hash.Add("x",0.95F);
		Param_Hash.Add("y",0.95F);
		Param_Hash.Add("time",0.3f);
		Param_Hash.Add("easetype",iTween.EaseType.linear);
		Param_Hash.Add("looptype",iTween.LoopType.pingPong);
		// Both arrows pulse between full size and 0.95 scale over 0.3 seconds, repeating back and
		// forth.
		iTween.ScaleTo(arrow_up.gameObject,Param_Hash);
		//上向き矢印点滅
		Param_Hash = new Hashtable();
		Param_Hash.Add("x",0.95F);
		Param_Hash.Add("y",0.95F);
		Param_Hash.Add("time",0.3f);
		Param_Hash.Add("easetype",iTween.EaseType.linear);
		Param_Hash.Add("looptype",iTween.LoopType.pingPong);
		iTween.ScaleTo(arrow_down.gameObject,Param_Hash);
}

void Update() {
		//---------------------------------
		// スワイプ条件
		//---------------------------------
		Vector2 offsetPos = new Vector2(10, 10);// 誤作動防止

		// 押しっぱなしの場合
		if (TouchFlg) {
			// A press becomes a drag once the pointer leaves a 10-unit box around the press point
			// on either axis. TouchFlg is then cleared, so the test stops until the next press.
			// Example: a press at (100, 200) with the pointer now at (100, 211) exceeds 210 and
			// sets DragFlg.
			if (
				Input.mousePosition.x < ( TouchDownPos.x - offsetPos.x ) ||
				Input.mousePosition.x > ( TouchDownPos.x + offsetPos.x ) ||
				Input.mousePosition.y > ( TouchDownPos.y + offsetPos.y ) ||
				Input.mousePosition.y < ( TouchDownPos.y - offsetPos.y )) {
				DragFlg = true;
				TouchFlg = false;
			}
			
		}

		// 押した場合
		if(Input.GetMouseButtonDown(0)) {
			TouchDownPos = Input.mousePosition;
			TouchFlg = true;
			DragFlg = false;

		}
}

public void FlameSelect(CharaFrame date, int chara){
	// Both branches do the same work, except that this one deselects the existing selection first.
	// The arrows are re-enabled so the end checks below can hide them again.
	if(selectflame){
	int j = 0;
	selectflame.Deselect();
	selectflame = date;
	status[j].DateSet (CharaStatus.StatusTable [chara].speed);	j++;
	status[j].DateSet (CharaStatus.StatusTable [chara].economical);	j++;
	status[j].DateSet (CharaStatus.StatusTable [chara].weight);
	scrollObj.ResetPosition(SelectPosition[chara]);

	arrow_up.gameObject.renderer.enabled=true;
	arrow_up.gameObject.collider.enabled=true;
	arrow_down.renderer.enabled=true;
	arrow_down.collider.enabled=true;
	PlayerPrefs.SetInt("SELECT_CHARA_DATA",chara);
	}
	else{
	int j = 0;
	selectflame = date;
	status[j].DateSet (CharaStatus.StatusTable [chara].speed);	j++;
	status[j].DateSet (CharaStatus.StatusTable [chara].economical);	j++;
		status[j].DateSet (CharaStatus.StatusTable [chara].weight);
	scrollObj.ResetPosition(SelectPosition[chara]);

		arrow_up.gameObject.renderer.enabled=true;
		arrow_up.gameObject.collider.enabled=true;
		arrow_down.renderer.enabled=true;
		arrow_down.collider.enabled=true;
	PlayerPrefs.SetInt("SELECT_CHARA_DATA",chara);

	}

	// The up arrow is hidden at index 0 and turns redColor at index 4; the down arrow is hidden at
	// the last SelectPosition index.
	if(chara==0) {
		arrow_up.gameObject.renderer.enabled=false;
		arrow_up.gameObject.collider.enabled=false;
	}
		if(chara==4) {
			arrow_up.color=redColor;
		}else{
			arrow_up.color=normalColor;
		}
	if(chara+1==SelectPosition.Length) {
		arrow_down.renderer.enabled=false;
		arrow_down.collider.enabled=false;
	}
}

public void ResetPosition(){
	gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, SelectPosition[0],gameObject.transform.localPosition.z);
}

}
