using UnityEngine;

//-----------------------------------
//-------エリア内のステージ選択
//-------
//-----------------------------------
public class SelectArea : MonoBehaviour
{
	public int selectArea;
	public SelectChara selectChara;
	public StageSelect stageSelect;
	public StageCheck[] stageCheck;

	public void Init()
	{
	}

	public void MoveChara(int _index)
	{
	}

	public void SaveSelect()
	{
	}
}
