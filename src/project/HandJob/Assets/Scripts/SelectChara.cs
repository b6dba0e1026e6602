using UnityEngine;

//-----------------------------------
//-------マップを歩くキャラ
//-------
//-----------------------------------
public class SelectChara : MonoBehaviour
{
	public int index;

	public void Init()
	{
	}

	public void SetMoveTime(float _time)
	{
	}
}
