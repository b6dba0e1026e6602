/*
 * Runs the scene that shows panels for related apps. Each time it is enabled, it calls AdManager's
 * FelloActive with false, pops in the speech bubble and fades and flips in the app panels one
 * after another. Four seconds later it lets Update shake a random panel every few seconds. Link
 * buttons open one app's store page and play a click sound, and the return button fades back to
 * Title.
 */
using UnityEngine;
using System.Collections;

public class Scene_SchoolSeries : MonoBehaviour
{
	/// <summary>
	/// The enum values index appUrl, so the enum order must match the array order.
	/// </summary>
	public enum APP_TYPE
	{
		RULER_BATTLE,		//	定規バトル
		GOLF_ON_DESK,		//	ゴルフon deast
		TABLETENNIS_ON_DESK,//	卓球on deask
		CHALK_DASH_DX,		//	チョークダッシュDX
		PLEASE_LENDTOM,		//	PLEASE LENDTOM
		DROP_ERASER,
	};

	#region 変数

	[SerializeField][Header("広告パネル")]
	tk2dSpriteController[] appPanel;
	private float vibrationInterval;
	private int vibrationNo;
	private bool isApperPanel;

	public	Fade				fade	;
	[SerializeField][Header("吹き出し")]
	private	GameObject			linesObj;
	readonly	float					VIBRATION_INTERVAL	=	5.0f;			//	広告パネルが振動するインターバル秒

	private string urlString;
	/// <summary>
	/// Holds one store link per APP_TYPE, in the same order. Each link ends with a language
	/// parameter that OpenURL may rewrite.
	/// </summary>
	private readonly string[] appUrl = {
		"market://details?id=jp.co.dravito.lormerio.rulerbattle&hl=jp"	,
		"market://details?id=jp.co.dravito.lormerio.golfondesk&hl=jp"	,
		"market://details?id=jp.co.dravito.lormerio.tabletennisondesk&hl=jp"	,
		"market://details?id=com.lormerio.chalkdashdx&hl=jp"	,
		"market://details?id=jp.co.dravito.lormerio.pleaselendtome&hl=ja",
		"market://details?id=jp.co.dravito.lormerio.droperaser&hl=ja",
	};

	#endregion


	//	ゲーム開始
	void OnEnable(){

		AdManager.Instance.FelloActive(false);

		// Stopping running tweens before resetting the scale makes each re-enable restart the
		// pop-in instead of stacking on a running loop.
		iTween.Stop(linesObj);	//	吹き出しの処理止める
		linesObj.transform.localScale = new Vector3(0.0f , 0.0f , 1.0f);
		iTween.ScaleTo(linesObj , iTween.Hash(
			iTween.PARAM_LIST.IS_LOCAL	,	true	,
			iTween.PARAM_LIST.X			,	1.0f	,
			iTween.PARAM_LIST.Y			,	1.0f	,
			iTween.PARAM_LIST.TIME		,	1.0f	,
			iTween.PARAM_LIST.DELAY		,	0.25f	));
		// The 1.25 seconds are the 0.25-second delay plus the 1-second pop. The loop between scale
		// 1 and 1.1 therefore starts as the bubble reaches full size.
		StartCoroutine(_LinesObjScaling(1.25f));

		for(int i = 0;i < appPanel.Length;i++){
			
			iTween.Stop(appPanel[i].gameObject);
			// Each panel starts transparent with its x and y angles zeroed, ready for the
			// staggered fade and flip.
			appPanel[i].ColorA = 0.0f;
			appPanel[i].transform.localEulerAngles = new Vector3(0.0f , 0.0f , appPanel[i].transform.localEulerAngles.z);

			// The delay staggers by panel index: panel 0 starts at 0.25 seconds and panel 3 at
			// 0.55 seconds.
			iTween.ColorTo(appPanel[i].gameObject , iTween.Hash(
				iTween.PARAM_LIST.COLOR	,	new Color(1.0f , 1.0f , 1.0f , 1.0f),
				iTween.PARAM_LIST.TIME	,	1.0f	,
				iTween.PARAM_LIST.EASE_TYPE	,	iTween.EaseType.easeOutBack,
				iTween.PARAM_LIST.DELAY	,	0.25f	+	0.1f * i	));

			iTween.RotateFrom(appPanel[i].gameObject , iTween.Hash(
				iTween.PARAM_LIST.IS_LOCAL	,	true	,
				iTween.PARAM_LIST.Y			,	appPanel[i].transform.localRotation.y	+	180.0f	,
				iTween.PARAM_LIST.TIME		,	1.0f	,
				iTween.PARAM_LIST.EASE_TYPE	,	iTween.EaseType.easeOutBack	,
				iTween.PARAM_LIST.DELAY		,	0.25f	+	0.1f * i	));
		}
		// Shaking waits 4 seconds. The entrance tweens end by then, since each ends at 1.25
		// seconds plus 0.1 second per panel index.
		StartCoroutine(_OnApperPanel(4.0f));
	}

	IEnumerator _LinesObjScaling(float _delay){

		yield return new WaitForSeconds(_delay);

		iTween.ScaleTo(linesObj , iTween.Hash(
			iTween.PARAM_LIST.IS_LOCAL	,	true	,
			iTween.PARAM_LIST.X			,	1.1f	,
			iTween.PARAM_LIST.Y			,	1.1f	,
			iTween.PARAM_LIST.TIME		,	1.0f	,
			iTween.PARAM_LIST.EASE_TYPE	,	iTween.EaseType.easeInOutSine	,
			iTween.PARAM_LIST.LOOP_TYPE	,	iTween.LoopType.pingPong));
	}

	IEnumerator _OnApperPanel(float _delay){

		yield return new WaitForSeconds(_delay);

		isApperPanel = true;
	}

	//	毎フレーム実行
	void Update(){
		
		//	広告アプリバイブレーション
		if (isApperPanel) {
			// vibrationInterval starts at 0, so the first shake comes on the first frame after
			// isApperPanel is set. Each later gap is random, between 5 and 7.5 seconds.
			if (vibrationInterval <= 0) {
				vibrationNo = Random.Range(0 , appPanel.Length);
				iTween.Stop(appPanel[vibrationNo].gameObject);
				// Zeroing the z angle clears any tilt left by a shake that iTween.Stop cut short
				// before the new shake starts.
				appPanel[vibrationNo].transform.localEulerAngles = new Vector3(appPanel[vibrationNo].transform.localEulerAngles.x , appPanel[vibrationNo].transform.localEulerAngles.y , 0.0f);
				iTween.ShakeRotation(appPanel[vibrationNo].gameObject , iTween.Hash(
					iTween.PARAM_LIST.IS_LOCAL	,	true	,
					iTween.PARAM_LIST.Z			,	5.0f	,
					iTween.PARAM_LIST.TIME		,	1.0f	));
				vibrationInterval = Random.Range(VIBRATION_INTERVAL , VIBRATION_INTERVAL * 1.5f);
			}else
				vibrationInterval -= Time.deltaTime;

		}
	}

	/// <summary>
	/// Button 0 maps to DROP_ERASER, and buttons 1 to 5 map to the first five APP_TYPE values in
	/// order.
	/// </summary>
	void ClickLinkButton0(){
		OpenURL(APP_TYPE.DROP_ERASER);
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
	}

	void ClickLinkButton1(){
		OpenURL(APP_TYPE.RULER_BATTLE);
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
    }

	void ClickLinkButton2(){
		OpenURL(APP_TYPE.GOLF_ON_DESK);
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
    }

	void ClickLinkButton3(){
		OpenURL(APP_TYPE.TABLETENNIS_ON_DESK);
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
    }

	void ClickLinkButton4(){
		OpenURL(APP_TYPE.CHALK_DASH_DX);
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
    }

	void ClickLinkButton5(){
		OpenURL(APP_TYPE.PLEASE_LENDTOM);
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
    }

	void OpenURL(APP_TYPE _app){

		// _app must be a defined APP_TYPE because it is used directly as an array index.
		urlString	=	appUrl[(int)_app];

		if(Define.IsEnglishLanguage()){
			// Both the hl=jp and hl=ja forms are replaced, because the entries use either one.
			urlString	=	urlString.Replace("hl=jp" , "hl=en").Replace("hl=ja" , "hl=en");
		}
		
		Application.OpenURL(urlString);
	}

    void ClickReturnBtn(){

		fade.StartFade("Title");

        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT);
    }
}
