using UnityEngine;

//-----------------------------------
//-------キャラ選択シーン
//-------
//-----------------------------------
public class SelectBase : MonoBehaviour
{
	public Fade fade;

	void ClickGoGameScene()
	{
		fade.StartFade("StageSelect");
	}

	void ClickUnlockBt()
	{
	}
}
