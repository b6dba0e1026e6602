/*
 * Floats a bubble upward while turning it back toward zero tilt. It is removed when it is 300 or
 * more units from the player, or after a Needle hit or SetBubbleDestroy, once it has swelled past
 * 1.3 in x scale.
 */
using UnityEngine;

public class BubbleSc : MonoBehaviour {

	private const float PLAYER_DISTANCE  = 300.0f;

	private Vector3 BubbleMove;
	private Vector3 StartAngle;
	private Vector3 AnglarMove;

	private GameObject PlayerOb;

	private bool destroyFlg;

	// Use this for initialization
	void Start () 
	{
		BubbleMove.x = 0.0f;
		BubbleMove.y = 0.05f;	//浮かび上がる速度
		BubbleMove.z = 0.0f;
		AnglarMove.x = AnglarMove.y = 0.0f;
		AnglarMove.z = 0.1f;	//回転落下するときの回転スピード
		
		StartAngle = this.transform.eulerAngles;

		PlayerOb = this.transform.parent.GetComponent<MapParts>().player.gameObject;

		//親を離す
		this.gameObject.transform.parent = null;
	}
	
	void FixedUpdate () 
	{
		//生成されたときは上に上る
		this.rigidbody.AddForce(BubbleMove, ForceMode.Impulse);
		
		//回転させる
		//0～180はー、 180～360はプラス
		if( this.transform.eulerAngles.z > 0.0f && this.transform.eulerAngles.z < 180.0f )
		{
			this.rigidbody.angularVelocity += -AnglarMove;
		}
		else if( this.transform.eulerAngles.z > 180.0f )
		{
			if( this.transform.eulerAngles.z < 360.0f )
			{
				this.rigidbody.angularVelocity += AnglarMove;
			}
		}

		if (Vector3.Distance (this.transform.position, PlayerOb.transform.position) >= PLAYER_DISTANCE) {
			Destroy (this.gameObject);
		}

		if (destroyFlg) 
		{
			//大きくなる
			if( this.transform.localScale.x <= 1.3f )
			{
				Vector3 scale = this.transform.localScale;
				scale.x += 0.1f;
				scale.y += 0.1f;

				this.transform.localScale = scale;
			}
			else
			{
				Destroy( this.gameObject );
			}
		}

	}
	
	void OnCollisionEnter( Collision collision )
	{

		if (collision.gameObject.tag == "Needle" && !destroyFlg) 
		{
			SetBubbleDestroy();

			//SE:風船
			AudioManager.Instance.SePlay (AudioManager.SE_INDEX.BALLOON_BREAK, false, 0.0f, 1f, 1f );
		}
	}


	public void SetBubbleDestroy()
	{
		destroyFlg = true;
	}
}
