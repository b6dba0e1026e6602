/*
 * Runs a help popup. Pop grows the frame from zero scale, shows the first help page, hides the
 * rest and hides the banner ad. Close plays a cancel sound, shows the banner again and starts the
 * Fase2 coroutine, which shrinks the frame, waits, hides every page and then deactivates the
 * frame. The ClickPage methods jump to a fixed page, and ClickNextPage steps forward and wraps
 * around.
 */
using UnityEngine;
using System.Collections;

public class HelpScene : MonoBehaviour {

	private int helpIndex = 0;
	public HelpPage[] helpPage;

	public GameObject frame;
	public bool showFlg = false;
	public bool titleFlg = true;


	void Start(){
		frame.transform.localScale = new Vector3(0, 0, 1);
	}

	private void ChangeHelpPage(int index){
		for(int i = 0 ; i < helpPage.Length ; i ++){
			if(i == index){
				helpPage[i].Show();
			}
			else{
				helpPage[i].Hide();
			}
		}
	}

	public void Pop(){
		// Stops a Fase2 left pending by an earlier Close, so it cannot deactivate the frame after
		// this reopen.
		StopCoroutine("Fase2");
		showFlg = true;
		helpIndex = 0;
		frame.SetActive(true);
		ChangeHelpPage(helpIndex);

		iTween.ScaleTo(frame,
		              iTween.Hash(
		              "x", 1.0f, "y",1.0f, "time",0.2f,
		              "easetype", iTween.EaseType.linear));

		AdManager.Instance.ShowiMobileBanner(false,AdManager.BANNER_POS.CENTER);	
	}

	public void Close(){
		showFlg = false;

		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT_CANCEL,false,0f,1.0f,1.0f);

		StartCoroutine("Fase2");

		if(titleFlg){
			AdManager.Instance.ShowiMobileBanner(true,AdManager.BANNER_POS.CENTER);	
		}
		else{
			AdManager.Instance.ShowiMobileBanner(true,AdManager.BANNER_POS.LEFT);	
		}
	}

	private IEnumerator Fase2(){
		iTween.ScaleTo(frame,
		              iTween.Hash(
		              "x", 0, "y", 0, "time",0.2f,
		              "easetype", iTween.EaseType.linear));

		// Waits 0.1 s longer than the 0.2 s shrink, so the frame is fully scaled down before it is
		// disabled.
		yield return new WaitForSeconds(0.3f);

		for(int i = 0 ; i < helpPage.Length ; i ++){
			helpPage[i].Hide();
		}
		frame.SetActive(false);
	}

	private void ClickPage0(){
		helpIndex = 0;
		ChangeHelpPage(helpIndex);
	}
	private void ClickPage1(){
		helpIndex = 1;
		ChangeHelpPage(helpIndex);
	}
	private void ClickPage2(){
		helpIndex = 2;
		ChangeHelpPage(helpIndex);
	}
	private void ClickPage3(){
		helpIndex = 3;
		ChangeHelpPage(helpIndex);
	}

	/// <summary>
	/// With four pages, index 3 wraps back to 0; any lower index just goes up by one.
	/// </summary>
	private void ClickNextPage(){
		if(helpPage.Length -1 > helpIndex ){
			helpIndex++;
		}
		else{
			helpIndex = 0;
		}
		ChangeHelpPage(helpIndex);
	}


}
