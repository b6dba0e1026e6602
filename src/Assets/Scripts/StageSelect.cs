/*
 * Drives the stage select screen, which shows either a world view or an area view. Start plays the
 * title music, slides the scene in, restores the last view from PlayerPrefs and replays any
 * pending unlock effects through ClearDirection. ChangeArea and ChangeWorld slide between the two
 * views. A shared noResponseTime countdown blocks input during those slides, and WorldController
 * reads it too. Leaving the scene through ClickStage, ClickReturn in the world view or ClickUpdate
 * slides the scene out, starts a fade and sets load_flg, so later clicks are ignored.
 */
using UnityEngine;

public class StageSelect : MonoBehaviour {

	//状態
	public const int STATE_WORLD = 0;
	public const int STATE_AREA  = 1;
	public int State = STATE_WORLD;
	public static class STATE { public const int LOAD = 2; }
	public WorldController WorldControllerSC;

	//フェード実行用
	public Fade fade;
	//フェード実行フラグ
	public bool load_flg = false;

	//現在のアクティブなステージ
	public SelectWorld selectWorld;
	//切り替わるエリアの親オブジェクト
	public GameObject areaObject;
	public AreaData areaData;

	public StageOpenEffect stageOpenEffect;

	public GameObject selectScene;
	/// <summary>
	/// Seconds left during which input is refused; Update counts it down, and GetNoResponseTime
	/// reads it.
	/// </summary>
	private float noResponseTime;

	public EndlessHighScore endlessHighScore;

	public GameObject DefWorld;
	public GameObject AnoWorld;

	public GameObject RetrunButton;


	void Start(){
		//星数のチェック
		DefineStageClear.CheckStarScore();

		//BGMを再生
		if(!AudioManager.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.TITLE)){
            AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE, true, 0f, 1.0f, 1.0f);
		}
		//シーンが下から出てくる
		iTween.MoveFrom(selectScene,
		                iTween.Hash(
		                "x",200.0f, "time",0.7f,"islocal",true	,
			"easetype", iTween.EaseType.easeOutQuad));
		
		//選択中のワールド情報を初期化
		selectWorld.Init();
		//起動時に参照するフラグによって切り替え
		if(PlayerPrefs.GetInt("SELECT_STAGE_WORLD_FLG", 1) != 0){
			// The key defaults to 1, so a first visit opens the world view with every area hidden.
			State = STATE_WORLD;
			RetrunButton.SetActive(true);
			selectWorld.gameObject.SetActive(true);
			for(int i = 0 ; i < selectWorld.areaList.Length ; i ++ ){
				selectWorld.areaList[i].gameObject.SetActive(false);
			}
			areaData.gameObject.SetActive(false);
		}else{
			State = STATE_AREA;
			RetrunButton.SetActive(false);
			selectWorld.gameObject.SetActive(false);
			// SELECT_AREA is 1-based, so area 1 maps to areaList[0]; areaData.SetData gets the
			// 1-based value unchanged.
			selectWorld.areaList[PlayerPrefs.GetInt("SELECT_AREA", 1) -1].gameObject.SetActive(true);
			areaData.gameObject.SetActive(true);
			areaData.SetData(PlayerPrefs.GetInt("SELECT_AREA", 1), PlayerPrefs.GetInt("SELECT_STAGE", 0),0f);

		}

		// PlayerPrefsに記録されている順番通りにステージの開放演出を行う処理を呼ぶ
		ClearDirection();

		AdManager.Instance.ShowiMobileBanner(true,AdManager.BANNER_POS.RIGHT);	
	}

	/// <summary>
	/// Scans areas 10 down to 1 and, in each area, stages 8 down to 1, comparing each DEFINE_CLEAR
	/// value with its _WORK copy; clear greater than work means an effect has not been shown yet.
	/// Only the highest such stage in an area is handled, because the break then moves on to the
	/// next lower area. Stage 8 stands for the whole area. For stages 1 to 7, stageCheck is indexed
	/// by the stage number itself.
	/// </summary>
	private void ClearDirection(){

		// PlayerPrefsを使ってステージの開放演出
		for(int area = 10; area > 0; --area)
		{
			for(int stage = 8; stage > 0; --stage)
			{
				int clear = PlayerPrefs.GetInt("DEFINE_CLEAR_" + area + "_" + stage, 0);
				int work   = PlayerPrefs.GetInt("DEFINE_CLEAR_" + area + "_" + stage + "_WORK", 0);

				if(clear > work)
				{
					if(stage != 8)  // ステージの演出
					{
						// The effect plays only if that stage object is active, but _WORK is
						// updated either way, so a skipped effect is not retried.
						if(selectWorld.areaList[area -1].stageCheck[stage].gameObject.activeInHierarchy){
							selectWorld.areaList[area -1].stageCheck[stage].Direction();
						}

						PlayerPrefs.SetInt("DEFINE_CLEAR_" + area + "_" + stage + "_WORK", clear);
						break;
					}
					else 		   // エリアの演出
					{
						// Stage 8 of area 10 ends the whole scan at once and leaves its _WORK key
						// unchanged.
						if(area == 10){
							return;
						}
						else{
							// After area 5 is done, the world list also slides to the other world
							// page.
							if(area == 5){
								WorldControllerSC.RightArrowButton();
							}
							selectWorld.gameObject.SetActive(true);
							selectWorld.Init();
							State = STATE_WORLD;
							RetrunButton.SetActive(true);
							areaData.gameObject.SetActive(false);
							// Switches to the world view and plays the path effect at
							// AreaPath[area], one past the areaList index that the stage effects
							// use, along with the new-area dialog.
							selectWorld.AreaPath[area].Direction();
							selectWorld.newAreaDialog.Pop(area);
							PlayerPrefs.SetInt("DEFINE_CLEAR_" + area + "_" + stage + "_WORK", clear);
						}
						break;
					}
				}
			}
		}
	}

	void Update () {
		//画面遷移中の入力拒否
		if(noResponseTime > 0.0f)
		{
			noResponseTime -= Time.deltaTime;
		}
		else
		{
			// Clamps at zero, so the counter never stays negative once the block is over.
			noResponseTime = 0.0f;
		}

		//画面遷移時入力判定
		if( Input.GetKeyUp(KeyCode.Escape)==true){
			if(!load_flg){
				// The cancel sound plays even when the key press is then ignored because input is
				// blocked; both views react the same way, calling ShowBead only on Android.
				AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT_CANCEL,false,0f,1.0f,1.0f);	
				if(GetNoResponseTime() > 0.0f){
					return;
				}
				if(State == STATE_WORLD){
					if(Application.platform == RuntimePlatform.Android){
						AdManager.Instance.ShowBead();
					}
				}else{
					if(Application.platform == RuntimePlatform.Android){
						AdManager.Instance.ShowBead();
					}
				}
			}
		}
	}
	
	//ステージタップ時の演出処理
	public void ClickStage() {
		// load_flg stays set for the rest of this scene, so only the first of ClickStage,
		// ClickReturn and ClickUpdate starts a fade.
		if(!load_flg){
			//移動演出を行う
			iTween.MoveTo(selectScene,
			        		iTween.Hash(
			 	            "x",-200.0f, "time",0.7f,"islocal",true	,
			 	            "easetype", iTween.EaseType.easeOutQuad));
			//フェードアウト処理
			fade.StartFade("GameScene");
			//遷移フラグを立てる
			load_flg = true;

			AdManager.Instance.ShowiMobileBanner(false,AdManager.BANNER_POS.CENTER);	
		}
	}

	//戻るボタンを押した時の処理
	public void ClickReturn(){
		// Input is also refused while WorldController is sliding between world pages.
		if(GetNoResponseTime() > 0.0f || WorldControllerSC.IsSlide){
			return;
		}
		if(!load_flg){
			if(State == STATE_WORLD){
				AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT,false,0f,1.0f,1.0f);	
				//移動演出を行う
				iTween.MoveTo(selectScene,
				              iTween.Hash(
				              "x",-200.0f, "time",0.7f,"islocal",true	,
				              "easetype", iTween.EaseType.easeOutQuad));
				//遷移先のシーン名を入力し、フェードを開始する処理
				fade.StartFade("CharaSelect");
				//画面遷移のフラグON
				load_flg = true;

				AdManager.Instance.ShowiMobileBanner(false,AdManager.BANNER_POS.CENTER);	
			}
			else {
				// The area view goes back to the world view at once, with no slide, and saves flag
				// 1 so the next Start opens the world view.
				AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT,false,0f,1.0f,1.0f);	
				//ステージセレクト画面に戻る
				for(int i = 0 ; i < selectWorld.areaList.Length ; i ++ ){
					selectWorld.areaList[i].gameObject.SetActive(false);
				}
				areaData.gameObject.SetActive(false);
				State = STATE_WORLD;
				selectWorld.gameObject.SetActive(true);

				PlayerPrefs.SetInt("SELECT_STAGE_WORLD_FLG",1);
			}
		}
	}

	//エリアを変更する際に呼ぶ関数
	public void ChangeWorld() {
		// Slides the world in from local x 133.4 to 0 while the area container moves out to
		// -133.4, both over 0.55 s. Input is blocked for 0.65 s, and ChangeWorldInvoke runs at 0.6
		// s, after both tweens have ended.
		RetrunButton.SetActive(true);
		State = STATE_WORLD;

		//キャラクター説明文の初期化処理
		selectWorld.selectChara.Init();

		// エリア⇒ワールドに戻った時に記録する
		PlayerPrefs.SetInt("SELECT_STAGE_WORLD_FLG", 1);

		selectWorld.gameObject.SetActive(true);
		areaData.gameObject.SetActive(false);

		// WorldController's arrow buttons write NowWorld; when the other page is current, the
		// default world page is hidden.
		if(PlayerPrefs.GetString("NowWorld", "NULL") == "AnoWorld"){
			DefWorld.SetActive(false);
		}

		//ワールドを初期化，表示
		selectWorld.transform.localPosition = new Vector3(133.4f, 0, 0);
		iTween.MoveTo(selectWorld.gameObject,
		              iTween.Hash(
		"x",0,
		"time",0.55f,
		"islocal",true	,
		"easetype", iTween.EaseType.easeOutQuad));
		//エリアを初期位置に戻す，演出の後，非表示
		iTween.MoveTo(areaObject,
		              iTween.Hash(
		"x",-133.4,
		"time",0.55f,
		"islocal",true	,
		"easetype", iTween.EaseType.easeOutQuad));
		SetNoResponseTime(0.65f);
		Invoke("ChangeWorldInvoke", 0.6f);
	}
	
	//ワールドを変更する際に呼ぶ関数
	public void ChangeArea(int index) {
		// index is 0-based into areaList, and areaData receives index + 1, the same 1-based form
		// Start reads from SELECT_AREA. This is the reverse of ChangeWorld, with ChangeAreaInvoke
		// disabling the world after the slide.
		RetrunButton.SetActive(false);
		State = STATE_AREA;

		// エリアの初期値設定。エリア選択⇒ワールド⇒エリア選択…とした場合に保存する。
		PlayerPrefs.SetInt("SELECT_STAGE_WORLD_FLG",0);	

		areaData.gameObject.SetActive(true);
		areaData.SetData(index + 1, PlayerPrefs.GetInt("SELECT_STAGE", 0),0f);

		selectWorld.areaList[index].gameObject.SetActive(true);
		selectWorld.areaList[index].Init();
		selectWorld.SkipMove();


		//エリアを初期化，表示
		areaObject.transform.localPosition = new Vector3(133.4f, 0, 0);
		iTween.MoveTo(areaObject,
		              iTween.Hash(
		"x",0,
		"time",0.55f,
		"islocal",true	,
		"easetype", iTween.EaseType.easeOutQuad));
		//ワールドを初期位置に戻す，演出の後，非表示
		iTween.MoveTo(selectWorld.gameObject,
		              iTween.Hash(
		"x",-133.4,
		"time",0.55f,
		"islocal",true	,
		"easetype", iTween.EaseType.easeOutQuad));
		SetNoResponseTime(0.65f);
		Invoke("ChangeAreaInvoke", 0.6f);
	}

	public void ChangeWorldInvoke() {
		//エリアの元の位置に，汎用的に再設定
		areaObject.transform.localPosition = Vector3.zero;
		for(int i = 0 ; i < selectWorld.areaList.Length ; i ++ ){
			selectWorld.areaList[i].gameObject.SetActive(false);
		}
	}

	public void ChangeAreaInvoke() {
		//エリアの元の位置に，汎用的に再設定
		selectWorld.transform.localPosition = Vector3.zero;
		selectWorld.gameObject.SetActive(false);
	}


	public void ClickUpdate(){
		if(!load_flg){
			AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT,false,0f,1.0f,1.0f);	
			//移動演出を行う
			iTween.MoveTo(selectScene,
			        		iTween.Hash(
			 	            "x",-200.0f, "time",0.7f,"islocal",true	,
			 	            "easetype", iTween.EaseType.easeOutQuad));
			//遷移先のシーン名を入力し、フェードを開始する処理
			fade.StartFade("StageSelect");
			//画面遷移のフラグON
			load_flg = true;

			AdManager.Instance.ShowiMobileBanner(false,AdManager.BANNER_POS.CENTER);	
		}
	}

	/// <summary>
	/// Set replaces whatever block time is left, while Add extends it; Update counts either one
	/// down.
	/// </summary>
	public void SetNoResponseTime(float time){
		noResponseTime = time;
	}
	public void AddNoResponseTime(float time){
		noResponseTime += time;
	}
	public float GetNoResponseTime(){
		return noResponseTime;
	}
}
