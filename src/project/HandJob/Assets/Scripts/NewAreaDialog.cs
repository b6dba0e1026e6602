using UnityEngine;

//-----------------------------------
//-------新エリア解放ダイアログ
//-------
//-----------------------------------
public class NewAreaDialog : MonoBehaviour
{
	public void Init()
	{
	}

	public void Pop(int _area)
	{
	}
}
