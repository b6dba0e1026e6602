/*
 * Fades a breakable block out and then deactivates it once a player, big rock or icicle hits it
 * and BreakPlayer allows breaking. The smoke effect is sized and faded alongside it.
 */
using UnityEngine;

public class BreakBlock : MonoBehaviour {

	public bool DeleteFlg;
	public float LifeSpeed;
	private float Life = 10;
	private bool StartDelete;
	public bool DestroyFlag = true;
	public bool BreakPlayer;
	public BrokenSmoke_CJ smoke;
	public tk2dSprite sprite;

	// Use this for initialization
	void Start () 
	{
		if( smoke == null )
		{
			smoke = transform.FindChild( "breakEffect" ).GetComponent<BrokenSmoke_CJ>();
		}
	}

	void FixedUpdate () 
	{
	
		// Life falls by LifeSpeed each step and sets alpha as Life/10; at 0.3 from 10 it reaches
		// -0.2 on the 34th step.
		Life -= LifeSpeed;
		
		// StartDelete makes this setup run once; while DestroyFlag is false, a set DeleteFlg never
		// starts the fade.
		if( DeleteFlg && DestroyFlag && StartDelete == false )
		{
			collider.enabled = false;
			
			LifeSpeed = 0.3f;
			
			if( smoke != null )
			{
				smoke.ParticleSize( sprite.scale.x, sprite.scale.y );
				smoke.StartParticle( true );
			}
			
			StartDelete = true;
		}


		sprite.color = new Color( 1.0f, 1.0f, 1.0f, Life / 10.0f );
		if( smoke != null )
		{
			smoke.ParticleAlpha( Life / 10.0f );
		}
		
		if( Life <= 0.0f )
		{
			// The block is deactivated, not destroyed, so it stays in the scene.
			this.gameObject.SetActive( false );
		}

	}
	
	void OnCollisionEnter(Collision collision) 
	{
		if( BreakPlayer )
		{
			if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "BigRock" 
			    || collision.gameObject.tag == "Icicle") 
			{
				
				if (DeleteFlg == false) 
				{
					DeleteFlg = true;
					
					//SE:ブロック破壊
					AudioManager.Instance.SePlay (AudioManager.SE_INDEX.BLOCK_BREAK, false, 0.0f, 1f, 1f );
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider collider) 
	{
		
		if( BreakPlayer )
		{
			if (collider.gameObject.tag == "BigRock"  || collider.gameObject.tag == "Icicle") 
			{
				
				if (DeleteFlg == false) 
				{
					DeleteFlg = true;
					
					//SE:ブロック破壊
					AudioManager.Instance.SePlay (AudioManager.SE_INDEX.BLOCK_BREAK, false, 0.0f, 1f, 1f );
				}
			}
		}
	}

}
