using UnityEngine;

//-----------------------------------
//-------エリア内のステージ選択
//-------
//-----------------------------------
public class SelectArea : MonoBehaviour
{
	// このエリアの番号
	public int selectArea;
	public SelectChara selectChara;
	public StageSelect stageSelect;
	// ステージ1〜8の地点
	public StageCheck[] stageCheck;

	public void Init()
	{
		for (int i = 0; i < stageCheck.Length; i++)
		{
			stageCheck[i].Init();
		}
		// 前回選んだステージにキャラを置く
		int stage = 0;
		if (PlayerPrefs.GetInt("SELECT_AREA", 1) == selectArea)
		{
			stage = PlayerPrefs.GetInt("SELECT_STAGE", 1) - 1;
		}
		selectChara.index = stage;
		Vector3 pos = stageCheck[stage].transform.position;
		selectChara.transform.position = new Vector3(pos.x - 1f, pos.y + 3f, selectChara.transform.position.z);
		selectChara.Init();
	}

	// ステージ_indexまで地点を通って歩く
	public void MoveChara(int _index)
	{
		int distance = _index - selectChara.index;
		int step = distance > 0 ? 1 : -1;
		Vector3[] path = new Vector3[System.Math.Abs(distance)];
		for (int i = 0; i < path.Length; i++)
		{
			Vector3 pos = stageCheck[selectChara.index + step * (i + 1)].transform.position;
			path[i] = new Vector3(pos.x - 1f, pos.y + 3f, selectChara.transform.position.z);
		}
		float time = path.Length * 0.2f;
		iTween.MoveTo(selectChara.gameObject, iTween.Hash("path", path,
		                                                  "time", time,
		                                                  "easetype", iTween.EaseType.linear));
		selectChara.SetMoveTime(time);
		stageSelect.SetNoResponseTime(time);
		selectChara.index = _index;
		// 着いたらステージ情報を表示
		stageSelect.areaData.SetData(selectArea, _index + 1, time);
	}

	public void SaveSelect()
	{
		PlayerPrefs.SetInt("SELECT_AREA", selectArea);
		PlayerPrefs.SetInt("SELECT_STAGE", selectChara.index + 1);
	}

	// ステージボタン
	private void SelectStage(int _index)
	{
		if (stageSelect.GetNoResponseTime() > 0f || stageSelect.load_flg) return;
		// 前のステージをクリアしていなければ選べない
		if (_index != 0 && PlayerPrefs.GetInt("DEFINE_CLEAR_" + selectArea + "_" + _index, 0) == 0) return;
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false);
		if (selectChara.index == _index)
		{
			// 今いるステージを開始
			SaveSelect();
			stageSelect.ClickStage();
			stageSelect.State = StageSelect.STATE.LOAD;
		}
		else
		{
			MoveChara(_index);
			SaveSelect();
		}
	}

	private void ClickStage1() { SelectStage(0); }
	private void ClickStage2() { SelectStage(1); }
	private void ClickStage3() { SelectStage(2); }
	private void ClickStage4() { SelectStage(3); }
	private void ClickStage5() { SelectStage(4); }
	private void ClickStage6() { SelectStage(5); }
	private void ClickStage7() { SelectStage(6); }
	private void ClickStage8() { SelectStage(7); }

	// 戻るボタン：ワールドマップに戻る
	private void ClickReturn()
	{
		if (stageSelect.GetNoResponseTime() > 0f || stageSelect.load_flg) return;
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BT, false);
		stageSelect.ChangeWorld();
	}
}
