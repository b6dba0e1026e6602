using UnityEngine;

//-----------------------------------
//-------ステータスバー
//-------
//-----------------------------------
public class StatusBarController : MonoBehaviour
{
	public void DateSet(int _value)
	{
	}
}
