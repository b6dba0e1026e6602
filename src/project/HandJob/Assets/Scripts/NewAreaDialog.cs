using UnityEngine;
using System.Collections;

//-----------------------------------
//-------新エリア解放ダイアログ
//-------
//-----------------------------------
public class NewAreaDialog : MonoBehaviour
{
	public GameObject frame;
	public GameObject frameBack;
	// 開いたエリアの番号
	public TextMesh areaText;

	bool closeFlg;

	public void Init()
	{
		frame.SetActive(false);
		frameBack.SetActive(false);
	}

	// _area：最終ステージをクリアしたエリア、次のエリアが開く
	public void Pop(int _area)
	{
		areaText.text = "" + (_area + 1);
		StartCoroutine("Fase1");
	}

	IEnumerator Fase1()
	{
		frame.SetActive(true);
		frameBack.SetActive(true);

		iTween.ScaleTo(frame, iTween.Hash("x", 0, "y", 0, "time", 0.0f));
		iTween.ScaleTo(frame, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(0.5f);

		closeFlg = true;
	}

	public void Close()
	{
		if (closeFlg)
		{
			closeFlg = false;
			StartCoroutine("Fase2");
		}
	}

	IEnumerator Fase2()
	{
		iTween.ScaleTo(frame, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(0.3f);

		frame.SetActive(false);
		frameBack.SetActive(false);
	}
}
