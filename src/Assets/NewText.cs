/*
 * Makes the attached TextMesh pulse. Every frame, the alpha of its color rises by 1/12.5 = 0.08
 * until it reaches 1, then falls by 0.08 until it is at most 0.3, then rises again. The new color
 * is written to the material each frame, so the speed depends on the frame rate.
 */
using UnityEngine;

/// <summary>
/// 文字をフェードさせるクラス
/// </summary>
public class NewText : MonoBehaviour {

    //フェード状況管理
	private const int STATE_ALPHA_START = 0;
	private const int STATE_ALPHA_END	= 1;

	private TextMesh text_mesh;
	public Color color;
	private int State = 0;

	void Start () {
		text_mesh = gameObject.GetComponent<TextMesh>();
		text_mesh.renderer.material.color = color;
	}

	void Update () {
		switch(this.State) {
		case STATE_ALPHA_START:
			if(color.a < 1.0f) {
				color.a += 1.0f * (1.0f / 12.5f);
			} else {
				State = STATE_ALPHA_END;
			}
			break;
			//アルファ値をデクリメント処理
		case STATE_ALPHA_END:
			if(color.a > 0.3f) {
				color.a -= 1.0f * (1.0f / 12.5f);
			} else {
				State = STATE_ALPHA_START;
			}
			break;
		}
		text_mesh.renderer.material.color = color;
	}
}
