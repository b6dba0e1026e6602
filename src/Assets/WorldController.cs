/*
 * Slides the world list between two pages, the default one at local x 0 and the other at -133.4.
 * The chosen page is saved as NowWorld in PlayerPrefs, and Start reads it to restore the position
 * without animation. An arrow press is refused while a slide is running or while StageSelect still
 * blocks input. Otherwise it plays a button sound, activates the target page, tweens over 0.55 s
 * and clears IsSlide after the same time through Slidetime.
 */
using UnityEngine;
using System.Collections;

public class WorldController : MonoBehaviour {
	private const float TimeSpace = 0.55f;

	public GameObject Player;

	public SelectWorld SelectWorldSc;
	public StageSelect StageSelectSc;
	public GameObject RightArrow;


	public GameObject DefWorld;
	public GameObject AnotherWorld;

	private string NowWorld;
	public bool IsSlide = false;

	// Use this for initialization
	void Start () {
	
		//プレイヤー情報の最新ワールド取得
		NowWorld = PlayerPrefs.GetString("NowWorld", "NULL");
		
		//ワールドの初期化
		if(NowWorld == "AnoWorld"){
			transform.localPosition = new Vector3(-133.4f,0,0);
		} 
		else if(NowWorld == "DefWorld"){
			// With no saved value the key returns "NULL", neither branch runs, and the position
			// set in the scene stays.
			transform.localPosition = Vector3.zero;
		}
	}
	
	public void LeftArrowButton(){
		if(IsSlide || StageSelectSc.GetNoResponseTime() > 0.0f){
			return;
		}
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT,false,0f,1.0f,1.0f);	

		DefWorld.SetActive(true);

		IsSlide = true;

		//リストをスライド
		iTween.MoveTo(gameObject,
		              iTween.Hash(
		              "x", 0d, "time",TimeSpace,"islocal",true	,
		              "easetype", iTween.EaseType.easeOutQuad));
		//プレイヤー情報の最新ワールド更新
		NowWorld = "DefWorld";
		PlayerPrefs.SetString("NowWorld", NowWorld);

		StartCoroutine("Slidetime");

	}

	public void RightArrowButton(){
		if(IsSlide || StageSelectSc.GetNoResponseTime() > 0.0f){
			return;
		}
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT,false,0f,1.0f,1.0f);	

		AnotherWorld.SetActive(true);
		
		IsSlide = true;
		
		//リストをスライド
		iTween.MoveTo(gameObject,
		              iTween.Hash(
		              "x", -133.4, "time",TimeSpace,"islocal",true	,
		              "easetype", iTween.EaseType.easeOutQuad));
		//プレイヤー情報の最新ワールド更新
		NowWorld = "AnoWorld";
		PlayerPrefs.SetString("NowWorld", NowWorld);
		
		StartCoroutine("Slidetime");
	}


	private IEnumerator Slidetime(){
		yield return new WaitForSeconds(TimeSpace);
		IsSlide = false;
	}

	public void AnotherWorldActive(bool active){
		AnotherWorld.SetActive(active);
	}


}
