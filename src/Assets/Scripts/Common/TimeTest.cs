using UnityEngine;
using System;


/// <summary>
/// 時間を取得するだけのテスト
/// </summary>
public class TimeTest : MonoBehaviour {

	/// <summary> テスト用なので、単純にTextMeshだけ </summary>
	public TextMesh text;

	// Use this for initialization
	void Start () {
		this.text.text = "Access...";

		// The year check below separates a failed fetch from a real time.
		System.DateTime now = DateTimeNist.Now;

		//年が2000未満だったらエラー
		if (now.Year < 2000)
		{
			// Any year before 2000 is shown as an error instead of as a time.
			this.text.text = "Error!!";
		}
		else
		{
			this.text.text = now.ToString("yyyy/MM/dd HH:mm:ss");
		}
	}
}
