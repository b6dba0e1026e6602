/*
 * Shows the selected character's first animation frame as a fixed sprite and eases the object's
 * rotation toward 270 degrees on Z every physics step.
 */
using UnityEngine;
using System.Collections;

public class BossLoseAnime : MonoBehaviour {
	tk2dSprite Sprite;

	// Use this for initialization
	void Start () {
		int charaNo = PlayerPrefs.GetInt("SELECT_CHARA_DATA");
		Sprite = gameObject.GetComponent<tk2dSprite>();
		string name = string.Empty;
		try{
			// A missing or out-of-range table entry throws before name is assigned, so the catch
			// falls back to the default dash sprite.
			name = CharaStatus.StatusTable[charaNo].animation + "1";
		}catch{
			if(name == string.Empty)name = "player_dash1";
		}
		Sprite.spriteId =  Sprite.GetSpriteIdByName(name);
	}
	
	void FixedUpdate () {
		// With a 0.02 s step, t is 0.4, so each step closes about 40% of the remaining angle.
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0,0,270),20*Time.deltaTime);
	}

	public void SetSize(Vector3 vec)
	{
		transform.localScale = vec;
	}
	
	IEnumerator SC()
	{
		yield return new WaitForSeconds(5.0f);
		Destroy(gameObject);
	}
}
