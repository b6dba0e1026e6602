//-----------------------------------------------------------------------------
//! @file   : Define.cs
//! @brief  : 定数定義クラス
//! @date   : 2013/12/09
//-----------------------------------------------------------------------------

using UnityEngine;

/// <summary>
/// Gathers game-wide values in one place: area and stage numbers, object tag names, save-data key
/// names and a few static settings. Everything shown is static or const, so callers use Define.X
/// without any instance. Const values are copied into the calling code when it is compiled. The
/// static fields such as DebugFlg and Language can be changed at run time and are read where they
/// are used, for example by DebugObject in its Start.
/// </summary>
public class Define : MonoBehaviour
{

	//開発時にオブジェクトを表示させるための定義
	//↓↓↓↓ 開発中のみfalse ↓↓↓↓↓↓↓
	public static bool DebugRivalView = false;
	//↑↑↑↑↑
	public static bool DebugFlg = false;
	public const int POINT_MOVIE_AD = 100;
	//Area定数
	public const int AREA_FOREST = 1;
	/// <summary>
	/// Area ids run from 1 to 12 with no gaps; code and saved data that hold these as plain ints
	/// depend on the numbers staying the same.
	/// </summary>
	public const int AREA_RIVER = 2;
	public const int AREA_SNOW = 3;
	public const int AREA_CAVE = 4;
	public const int AREA_TOWN = 5;
	public const int AREA_Forest2 = 6;
	public const int AREA_Desert = 7;
	public const int AREA_SKY = 8;
	public const int AREA_MIDDLE = 9;
	public const int AREA_VOLCANO = 10;
	public const int AREA_ENDLESS = 11;
	public const int AREA_BONUS = 12;

	//レベル定数
	public const int STAGE_1 = 1;
	/// <summary>
	/// Stage numbers run from 1 to 8 and, like the area ids, equal their own suffix.
	/// </summary>
	public const int STAGE_2 = 2;
	public const int STAGE_3 = 3;
	public const int STAGE_4 = 4;
	public const int STAGE_5 = 5;
	public const int STAGE_6 = 6;
	public const int STAGE_7 = 7;
	public const int STAGE_8 = 8;

	//オブジェクトTag定数
	public const string DEFINE_TAG_LINE = "Line";//線
	/// <summary>
	/// Each tag string must match a tag defined in the Unity project exactly, including case, or
	/// tag lookups and comparisons on it will fail.
	/// </summary>
	public const string DEFINE_TAG_GOAL = "Goal";
	public const string DEFINE_TAG_BLOCK = "Block";//Catleブロック
	public const string DEFINE_TAG_STAR = "Star";
	public const string DEFINE_TAG_SPEED_UP = "SpeedUp";//ダッシュスター
	public const string DEFINE_TAG_BREAK_POINT = "BreakPoint";//ブレーキ
	public const string DEFINE_TAG_NEEDLE = "Needle";//トゲトゲ
	public const string DEFINE_TAG_CANNON = "Cannon";//鉛筆キャノン
	public const string DEFINE_TAG_JUMP_BOX = "JumpBox";//ジャンプ台
	public const string DEFINE_TAG_CHALK = "Chalk";//チョーク
	public const string DEFINE_TAG_MAGNET = "Magnet";//未使用
	public const string DEFINE_TAG_BIGSTAR = "BigStar";//大スター
	public const string DEFINE_TAG_CANNON_BIG = "CannonBig";//キャノン終点
	public const string DEFINE_TAG_RED_LINE = "RedLine";
	public const string DEFINE_TAG_GREEN_LINE = "GreenLine";
	public const string DEFINE_TAG_BLUE_LINE = "BlueLine";
	public const string DEFINE_TAG_YELLOW_LINE = "YellowLine";
	public const string DEFINE_TAG_TRAMPOLINE = "Trampoline";
	public const string DEFINE_TAG_BUBBLE = "Bubble";
	public const string DEFINE_TAG_AIRPLANE = "Airplane";
	public const string DEFINE_TAG_SMALL = "Small";
	public const string DEFINE_TAG_GLASS = "Glass";
	public const string DEFINE_TAG_PARACHUTE = "Parachute";
	public const string DEFINE_TAG_ERASER = "Eraser";
	public const string DEFINE_TAG_ARROW = "Arrow";
	public const string DEFINE_TAG_DRILL = "Drill";//未使用
	public const string DEFINE_TAG_BIGROCK = "BigRock";//隕石
	public const string DEFINE_TAG_ICEBLOCK = "IceBlock";//氷床
	public const string DEFINE_TAG_ICICLE = "Icicle";//氷柱
	public const string DEFINE_TAG_SNOWBALL = "SnowBall";//雪玉
	public const string DEFINE_TAG_RIVAL = "Rival";
	public const string DEFINE_TAG_PLAYER = "Player";
	public const string DEFINE_TAG_PLAYER_MAGNET_AREA = "PlayerMagnetArea";
	public const string DEFINE_TAG_PLAYER_GLASS_AREA = "GlassArea";
	public const string DEFINE_TAG_CORN = "Corn";
	public const string DEFINE_TAG_PLAYER_DRILL = "PlayerDrill";	//未使用
	public const string DEFINE_TAG_TUTORIAL = "Tutorial";	//未使用
	public const string DEFINE_TAG_FLOOR = "Floor";//マグマ判定付きのブロック
	/// <summary>
	/// This value is all upper case, unlike the other tags, so the project tag must be spelled the
	/// same way.
	/// </summary>
	public const string DEFINE_TAG_LAVA = "LAVA";//マグマ

	//言語設定を手動設定する
	public const bool LANGUAGE_TEST_FLG = false;
	public const string LANGUAGE_TEST = "English";
	/// <summary>
	/// Empty means not yet resolved; IsEnglishLanguage fills it on first use, and a value put here
	/// before that call is used as is instead of the system language.
	/// </summary>
	public static string Language = string.Empty;

	//サウンド設定
	public const int SOUND_ON = 0;
	/// <summary>
	/// A stored 0 means sound is on and 1 means off.
	/// </summary>
	public const int SOUND_OFF = 1;
	//SaveData.SaveData.Write();に保存するキー値
	public const string DEFINE_SOUND_SETTINGS = "DEFINE_SOUND_SETTINGS";
	//SaveData.SaveData.Write();に保存するキー値
	public const string DEFINE_PLAY_COUNT = "DEFINE_PLAY_COUNT";
	//SaveData.SaveData.Write();に保存するキー値(最長記録階層数)
	public const string DEFINE_LONGEST_RECORD = "DEFINE_LONGEST_RECORD";
	//SaveData.SaveData.Write();に保存するキー値(ボーナスステージ滞在時間)
	public const string DEFINE_BONUS_PLAY_TIME = "DEFINE_BONUS_PLAY_TIME";
	//ボーナスステージ最終プレイ日保存キー
	public const string DEFINE_BONUS_LAST = "DEFINE_BONUS_LAST";
	//キャラ情報のデータファイル名
	public const string SELECT_CHARA_DATA = "SELECT_CHARA_DATA";
	//せきがえ永続データ
	public const string FADE_BACK_DATA = "FADE_BACK_DATA";
	//最大スコア
	public const int MAX_SCOARE = 999999;
	
	//動画広告
	public const string MOVIE_AD_FLG = "MOVIE_AD_FLG";
	/// <summary>
	/// Key strings such as these name values in save data; changing one leaves data stored under
	/// the old name unread.
	/// </summary>
	public const string MOVIE_AD_SAVE_TIME = "MOVIE_AD_SAVE_TIME";
	//動画広告再生足切り秒数
	public const double MOVIE_TIME_SPAN = 60.0;
	//2013/11/19 プレイヤー追加
	public const string CHARA_UNLOCK_2 = "CHARA_UNLOCK_2";
	/// <summary>
	/// With CHARA_UNLOCK_2 above, the series gives one key for each number 2 to 14 plus EX1 to EX4,
	/// 17 keys in all.
	/// </summary>
	public const string CHARA_UNLOCK_3 = "CHARA_UNLOCK_3";
	public const string CHARA_UNLOCK_4 = "CHARA_UNLOCK_4";
	public const string CHARA_UNLOCK_5 = "CHARA_UNLOCK_5";
	public const string CHARA_UNLOCK_6 = "CHARA_UNLOCK_6";
	public const string CHARA_UNLOCK_7 = "CHARA_UNLOCK_7";
	public const string CHARA_UNLOCK_8 = "CHARA_UNLOCK_8";
	public const string CHARA_UNLOCK_9 = "CHARA_UNLOCK_9";
	public const string CHARA_UNLOCK_10 = "CHARA_UNLOCK_10";
	public const string CHARA_UNLOCK_11 = "CHARA_UNLOCK_11";
	public const string CHARA_UNLOCK_12 = "CHARA_UNLOCK_12";
	public const string CHARA_UNLOCK_13 = "CHARA_UNLOCK_13";
	public const string CHARA_UNLOCK_14 = "CHARA_UNLOCK_14";
	public const string CHARA_UNLOCK_EX1 = "CHARA_UNLOCK_EX1";
	public const string CHARA_UNLOCK_EX2 = "CHARA_UNLOCK_EX2";
	public const string CHARA_UNLOCK_EX3 = "CHARA_UNLOCK_EX3";
	public const string CHARA_UNLOCK_EX4 = "CHARA_UNLOCK_EX4";
	
	public const string UPDATE_VER103 = "UPDATE_VER103";

	//2014/02/21 ワールド機能追加
	public const string WORLD_SAVEPATH = "NowWorld";
	public const string WORLD_DEAULT = "DefWorld";
	public const string WORLD_ANOTHER = "AnoWorld";
	public const string SELECT_AREA = "SELECT_AREA";
	public const string SELECT_STAGE = "SELECT_STAGE";
	//どちらのワールドを選択しているか
	public const string SELECT_STAGE_WORLD_FLG = "SELECT_STAGE_WORLD_FLG";
	public const string APP_REVIEW = "APP_REVIEW";
	//AppReview後にのちにご協力お願いしますを押した回数
	public const string REVIEW_LATER_NUM = "REVIEW_LATER_NUM";

	//Parachuteのオブジェクトにくっつくようにする
	public const string BEFORE_CLOUD = "BEFORE_CLOUD";

	//空のどれを使用するか保存
	public const string SKY_KIND = "SKY_KIND";

	//右上のポイント呼び出し
	public const string GAME_PLAY_POINT = "GAME_PLAY_POINT";

	//ステータス上昇保存用
	public const string STATUS_US_SPEED = "STATUS_US_SPEED";
	public const string STATUS_US_PPOW = "STATUS_US_PPOW";
	public const string STATUS_US_WEIGHT = "STATUS_US_WEIGHT";

	//エンドレスハイスコア
	public const string ENDLESS_HIGHSCORE = "ENDLESS_HIGHSCORE";

	//Zucksに必要な定数
	public const string ZUCKS_PROGRAM_ID = "YOUR_ZUCKS_PROGRAM_ID";
	public const string ZUCKS_SECURITY_KEY = "YOUR_ZUCKS_SECURITY_KEY";

	/// <summary>
	/// Returns false only when Language is exactly "Japanese"; every other value, including an
	/// unrecognised system language, counts as English. The value is resolved once and cached, so a
	/// French system gives "French" and true, and later changes to the system language are not
	/// seen.
	/// </summary>
	public static bool IsEnglishLanguage()
	{
		//今の言語設定を設定してもいいが使ってない
		//今回は作ったままの状態にしておいて日本語か英語の二択になる
		//登録したアカウントの国と言語を連動するため
		//使うとき言語を登録する必要がある
		if(Language == string.Empty) {
			Language = Application.systemLanguage.ToString();
		}
			
		// String != is an ordinal, case-sensitive comparison, so a manually set "japanese" would
		// return true.
		return ("Japanese" != Language);
	}
	
	/// <summary>
	/// Asks Application.HasProLicense on every access rather than storing the answer.
	/// </summary>
	public static bool UnityProFlg {
		get {
			return Application.HasProLicense();
		}
	}
}
