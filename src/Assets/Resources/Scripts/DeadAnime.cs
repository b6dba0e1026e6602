/*
 * Picks the sprite the same way as the boss version, then launches the object upward, spins it 10
 * degrees per physics step and destroys it after five seconds.
 */
using UnityEngine;
using System.Collections;

public class DeadAnime : MonoBehaviour {
	tk2dSprite Sprite;

	// Use this for initialization
	void Start () {
		int charaNo = PlayerPrefs.GetInt("SELECT_CHARA_DATA");
		Sprite = gameObject.GetComponent<tk2dSprite>();
		string name = string.Empty;
		try{
			name = CharaStatus.StatusTable[charaNo].animation + "1";
		}catch{
			if(name == string.Empty)name = "player_dash1";
		}
		Sprite.spriteId =  Sprite.GetSpriteIdByName(name);
		// VelocityChange adds 70 units/s upward at once, regardless of mass.
		rigidbody.AddForce(Vector3.up*70,ForceMode.VelocityChange);
		StartCoroutine("SC");
	}
	
	void FixedUpdate () {
		transform.Rotate(0,0,10);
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
