using UnityEngine;

//-----------------------------------
//-------新エリア解放ダイアログ(開き方と閉じ方はボーナスダイアログと同じ)
//-------
//-----------------------------------
public class NewAreaDialog : BonusDialog
{
	// 開いたエリアの番号
	public TextMesh areaText;

	// _area：最終ステージをクリアしたエリア、次のエリアが開く
	public void Pop(int _area)
	{
		areaText.text = "" + (_area + 1);
		StartCoroutine("Fase1");
	}
}
