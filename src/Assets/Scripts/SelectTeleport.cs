using UnityEngine;
using System.Collections;

//-----------------------------------
//-------テレポート演出
//-------
//-----------------------------------
public class SelectTeleport : MonoBehaviour
{
	// 出発地点のエフェクト
	public GameObject fromTeleport;
	// 到着地点のエフェクト
	public GameObject toTeleport;

	public void EffectStart()
	{
		StartCoroutine("Fase1");
	}

	private IEnumerator Fase1()
	{
		// 出発地点で消える
		fromTeleport.SetActive(true);
		toTeleport.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		// 到着地点に現れる
		toTeleport.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		fromTeleport.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		toTeleport.SetActive(false);
	}
}
