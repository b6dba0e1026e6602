/*
 * Drives an arrow that waits until the player is within 90 units on x, then winds up and fires
 * with speed building to the left. A player drill hit or, in flight, a Line hit stops it and fades
 * it; touching the player calls the player's Arrow handler and removes it.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

	private Vector3 Vec3Move;

	private GameObject PlayerOb;
	public int		StopState;
	public GameObject TrailOb;
	private int Count;

	private bool playerDeadFlg;
	private bool arrowDeadFlg;

	// Use this for initialization
	void Start () 
	{
		int _SelectArea = PlayerPrefs.GetInt( "SELECT_AREA" );
		
		if( _SelectArea == Define.AREA_CAVE)
		{
			// Destroy takes effect at frame end, so the rest of Start still runs and still needs a
			// parent holding MapParts.
			Destroy (this.gameObject);
		}



		Vec3Move.x = 0.0f;
		Vec3Move.y = -0.1f;
		Vec3Move.z = 0.0f;
		
		//プレイヤー取得
		PlayerOb = this.transform.parent.GetComponent<MapParts>().player.gameObject;
	}
	
	void FixedUpdate () 
	{

		switch (StopState) 
		{
		
			//撃つ前
			case 0:
			
			//プレイヤーが近くに来たら
			if (this.transform.position.x < PlayerOb.transform.position.x + 90.0f) 
			{
				Vec3Move.x = 0.2f;
				StopState = 1;
				Count = 40;
			}
			
			break;
			
			//撃つ前のリセット
			case 1:
			
			// Count starts at 40 and must reach -1, so the windup lasts 41 steps, each adding
			// (0.2, -0.1) of velocity.
			Count--;
			
			if (Count < 0) 
			{
				Vec3Move.y = 0.0f;
				TrailOb.SetActive(true);
				StopState = 2;
				
				//SE:矢が発射
				AudioManager.Instance.SePlay (AudioManager.SE_INDEX.ARROW, false, 0.0f, 1f, 1f );
			}
			
			rigidbody.AddForce(Vec3Move, ForceMode.VelocityChange);
			
			break;
			
			//発射準備OK
			case 2:
			
			// Lowering x by 0.08 each step makes the added velocity 0.12, 0.04, then -0.04 and
			// ever more negative, so the arrow turns and speeds up leftward.
			Vec3Move.x -= 0.08f;
			
			rigidbody.AddForce(Vec3Move, ForceMode.VelocityChange);
			
			break;
			
			case 3:
			
			GetComponent<tk2dSprite>().color *= 0.98f;
			
			break;
		
		}


		if( playerDeadFlg && !arrowDeadFlg )
		{
			StopState = 3;
			PlayerOb.GetComponent<Player>().Arrow();
			Destroy( this.gameObject );
		}
	}
	
	private void OnTriggerEnter( Collider collider ) 
	{
		//タックル待機中にドリルで壊された場合
		if (StopState != 3 && collider.gameObject.tag == "PlayerDrill") 
		{
			StopState = 3;
			rigidbody.velocity = Vector3.zero;
			GetComponent<BoxCollider>().enabled = false;
			arrowDeadFlg = true;
		} else if (StopState == 2 && collider.gameObject.tag == "Line") 
		{
			
			StopState = 3;
			rigidbody.velocity = Vector3.zero;
			GetComponent<BoxCollider>().enabled = false;
			arrowDeadFlg = true;
			
		} 

		//プレイヤーの攻撃なら
		if (collider.gameObject.tag == "Player") {

			playerDeadFlg = true;

		}

	}
}
