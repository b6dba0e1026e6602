using UnityEngine;

//-----------------------------------
//-------テレポート演出
//-------
//-----------------------------------
public class SelectTeleport : MonoBehaviour
{
	public GameObject fromTeleport;
	public GameObject toTeleport;

	public void EffectStart()
	{
	}
}
