using UnityEngine;

//-----------------------------------
//-------チョークの線の管理
//-------
//-----------------------------------
public class ChalkLineManager : MonoBehaviour
{
	public void DrawStop()
	{
	}

	public void DrawStart()
	{
	}

	public void AllDelete()
	{
	}

	public void ChalkAllDelete()
	{
	}
}
