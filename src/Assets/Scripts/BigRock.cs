/*
 * Drops a rock once the player is within 20 units to its left. The script sits on a child of the
 * rock body, whose own parent holds MapParts. Landing on a Line, Floor or Block other than one
 * named BreakBlock freezes the rock and fades it.
 */
using UnityEngine;

public class BigRock : MonoBehaviour {

	private GameObject PlayerOb;

	public bool StopFlg;

	private GameObject ParentOb;

	private bool SeFlg;

	// Use this for initialization
	void Start () 
	{
		//プレイヤー取得
		PlayerOb = this.transform.parent.parent.GetComponent<MapParts>().player.gameObject;
		ParentOb = this.transform.parent.gameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!StopFlg) 
		{
			//プレイヤーが近くに来たら
			if (PlayerOb.transform.position.x > ParentOb.transform.position.x - 20.0f) 
			{
				ParentOb.rigidbody.useGravity = true;
				// This downward impulse is added every frame while the rock has not landed, so it
				// keeps speeding up; the sound plays only once.
				ParentOb.rigidbody.AddForce(Vector3.down * 8.0f, ForceMode.Impulse);

				if( !SeFlg )
				{
					SeFlg = true;
					
					//SE:大岩落下
					AudioManager.Instance.SePlay (AudioManager.SE_INDEX.BIG_ROCK, false, 0.0f, 1f, 1f );
				}
			}
		}
		else
		{
			ParentOb.GetComponent<tk2dSprite>().color *= 0.98f;
		}
	}
	
	void OnTriggerEnter( Collider collider ) 
	{
		if (!StopFlg) 
		{
			if (collider.gameObject.tag == "Line" || collider.gameObject.tag == "Floor" || collider.gameObject.tag == "Block") 
			{

				if( collider.name != "BreakBlock" )
				{
					ParentOb.rigidbody.useGravity = false;
					
					StopFlg = true;
					ParentOb.rigidbody.velocity = Vector3.zero;
					ParentOb.GetComponent<BoxCollider>().enabled = false;
				}


			}
		}
		
	}
}
