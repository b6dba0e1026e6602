/*
 * Drifts a sprite slowly right until the player touches it, then speeds it up and brings back a
 * hidden particle object. If it meets an Airplane-tagged object while still idle, it fades out and
 * destroys itself instead.
 */
using UnityEngine;

public class Airplane : MonoBehaviour {

	private Vector3 Move;
	private	int	State;
	
	public ParticleSystem particleOb;
	private Vector3 ParticleStPos;
	private Vector3 ParticleDirPos;

	private bool airplaneFlg;

	private tk2dSprite sprite;
	
	// Use this for initialization
	void Start () 
	{
		sprite = this.gameObject.GetComponent<tk2dSprite>();
		Move.x = 500;
		Move.y = Move.z = 0;
		State = 0;
		
		//文字
		ParticleStPos = particleOb.transform.localPosition;
		ParticleDirPos.x = ParticleDirPos.z = 0.0f;
		ParticleDirPos.y = 10000.0f;
		// Parks the particles 10000 units up, out of view, until the player touch restores the
		// saved position.
		particleOb.transform.localPosition = ParticleDirPos;
	}
	
	void FixedUpdate () 
	{

		if (airplaneFlg) {
			
			Color color = sprite.color;
			
			// Alpha is checked before it is lowered, so a fully opaque sprite needs about ten 0.1
			// steps before the check passes.
			if( color.a <= 0.0f )
			{
				Destroy( this.gameObject );
			}
			
			color.a -= 0.1f;
			
			sprite.color = color;
			
		} else {
			
			switch( State )
			{

			case 0:
				
				// Idle movement is 0.2 units a physics step; once the player has touched it, state
				// 1 moves 4.3.
				Move.x = 0.2f;
				
				this.transform.position+= Move;
				
				break;
				
			case 1:

				Move.x = 4.3f;

				this.transform.position+= Move;
				
				break;
				
			}

		}
	}

	void OnTriggerEnter( Collider collider )
	{
		if( collider.gameObject.tag == "Player" )
		{
			State = 1;
			
			
			particleOb.transform.localPosition = ParticleStPos;
			
		}

		if (collider.gameObject.tag == "Airplane" && State == 0 ) {

			airplaneFlg = true;
		}
	}
}
