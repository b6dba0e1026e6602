/*
 * Shows and hides a quit dialog with a randomly chosen ad image, whose matching URL opens when the
 * ad is tapped, plus cancel and quit buttons. Show toggles the anchor only when the requested
 * state differs. A shared pushInterval timer, counted down each frame in Update, blocks toggles
 * within 0.1 seconds of the previous one.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppQuitDialog : SingletonCustom<AppQuitDialog> {

	[Header("ダイアログアンカー")]
	[SerializeField]
	GameObject	dialogAnchor;

	#region 広告
	[SerializeField]
	[Header("広告画像")]
	RawImage adImage;
	[SerializeField]
	private string[] adUrl = new string[]{
		"market://details?id=com.example.games.droperaser&hl=ja",
		"market://details?id=com.example.games.eraserparty&hl=ja",
		"market://details?id=com.example.games.golfondesk&hl=jp",
		"market://details?id=com.example.games.tabletennisondesk&hl=jp",
		"market://details?id=com.example.games.baseballondesk&hl=ja",
		"market://details?id=com.example.games.soccerondesk&hl=ja",
		"market://details?id=com.example.games.worldspin&hl=ja",
		"https://ec.nintendo.com/JP/ja/titles/70010000012581"
	};
	private int showAdNo;
	private string showAdUrl;

	private bool isShow;

	[SerializeField]
	private Texture[] adTex;
	#endregion 広告

	#region ボタン
	[SerializeField]
	[Header("ボタン")]
	private Button[] btnTex;
	[SerializeField]
	[Header("ボタンテキスト")]
	private Text[] btnText;

	#endregion ボタン

	/// <summary>
	/// Starts at 0.1, so Show calls in roughly the first 0.1 seconds are ignored as well.
	/// </summary>
	private float pushInterval = 0.1f;

	public override void Resume()
	{
		base.Resume ();

		DontDestroyOnLoad (this);
	}
	void Update(){
		pushInterval -= Time.deltaTime;
		// Escape only hides the dialog; it never opens it.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Show (false);
		}
	}

	public void Show(bool _show){
		 
		if (pushInterval > 0f)
			return;

		if (isShow != _show) {
            
			dialogAnchor.SetActive (_show);

			isShow = _show;

			// 広告(ランダム)
			showAdNo = Random.Range (0, adTex.Length);
			// The index is drawn from adTex, so adUrl needs at least as many entries; a new ad is
			// picked on both show and hide.
			adImage.texture = adTex [showAdNo];
			showAdUrl = adUrl [showAdNo];
            
			pushInterval = 0.1f;
		}
	}

	/// <summary>
	/// ダイアログが非表示になったとき
	/// </summary>
	void OnDisable(){
		Hide ();
	}

	public void Hide(){
		Show (false);
	}

	// 広告ボタン
	public void ClickAdBtn(){
		Debug.Log ("ClickAdBtn");
		Application.OpenURL (showAdUrl);
	}
	// キャンセルボタン
	public void ClickCancelBtn(){
		Debug.Log ("ClickCancelBtn");
		Hide ();
	}
	// アプリ終了
	public void ClickAppQuitBtn(){
		Debug.Log ("ClickAppQuitBtn");
		Application.Quit ();
	}
}
