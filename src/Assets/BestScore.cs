using UnityEngine;

/// <summary>
/// ベストスコアを表示するクラス
/// </summary>
public class BestScore : MonoBehaviour {

    //ベストスコア文字
    public TextMesh best_title_text;
	//ベストスコア数値
	public TextMesh best_score_text;

	Bezier myBezier = null;//ベジェクラスのインスタンス
	/// <summary>
	/// Interpolation value paired with myBezier; move_end flags when that Bezier move has finished.
	/// </summary>
	private float t;// 補間値

	public GameObject HomePosition = null;
	//ベジェ移動の再生終了フラグ
	bool move_end;

	//日本語or英語を判断して表示を変える（現在は無効）
	string language;
}
