using UnityEngine;

/// <summary>
/// These are only string constants. The text values are what any caller records, so editing one
/// changes the recorded name, not just the identifier.
/// </summary>
public class GoogleAnalytics : MonoBehaviour {

	//--------------------------------------------------
	// カテゴリー
	//--------------------------------------------------

	public const string CATEGORY_APP 				= "アプリ";
	public const string CATEGORY_EVENT				= "アクティブ";

	//--------------------------------------------------
	// アクション
	//--------------------------------------------------


	public const string ACTION_BEHAVIOR 			= "動作";
	/// <summary>
	/// The identifier spelling ACITON is part of the public name; callers refer to it exactly as
	/// written.
	/// </summary>
	public const string ACITON_BUTTON				= "ボタン";
	public const string ACITON_SCORE				= "スコア";

	//--------------------------------------------------
	// ラベル
	//--------------------------------------------------

	///-------------- 動作 --------------///
	/// <summary> 起動 </summary>
	public const string LABEL_START_UP				= "起動";

	///-------------- ボタン --------------///
	/// <summary> リトライ（ポーズ） </summary>
	public const string LABEL_RETRY_PAUSE			= "リトライ（ポーズ）";
	/// <summary> リトライ（ゲームオーバー） </summary>
	public const string LABEL_RETRY_GAMEOVER		= "リトライ（ゲームオーバー）";
	/// <summary> ワールドランキング </summary>
	public const string LABEL_WORLD_RANKING 		= "ワールドランキング";
	/// <summary> ヘルプ </summary>
	public const string LABEL_HELP 					= "ヘルプ";


	///-------------- スコア --------------///
	/// <summary> メインゲーム </summary>
	public const string LABEL_MAIN_GAME				= "メインゲーム";
}
