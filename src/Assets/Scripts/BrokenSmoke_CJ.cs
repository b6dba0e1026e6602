/*
 * Runs a break-smoke particle system: it sizes the emitter from a block sprite's scale, fades its
 * start color, and starts or stops playback only when it is not already in that state.
 */
using UnityEngine;

public class BrokenSmoke_CJ : MonoBehaviour {
	
	private ParticleSystem particle;

	public bool TriangleFlg;

	void Start()
	{
		particle = this.gameObject.GetComponent<ParticleSystem>();

		if (!TriangleFlg) {

			this.transform.localScale = new Vector3 (0.0f, 1.0f, 0f);
		}
	}
	
	void Update()
	{
		
	}
	
	public void ParticleSize( float x, float y )
	{
		//三角ブロック以外
		if (!TriangleFlg) {
			// A sprite scale of 0.01 gives 0.01*100*3-2 = 1.
			x = x * 100.0f * 3 - 2;
			y = y * 100.0f * 3 - 2;
			this.transform.localScale = new Vector3 (x, 1.0f, y);
		}
	}
	
	public void ParticleAlpha( float a )
	{
		//0.472以下なら
		if( a <= 0.472f )
		{
			particle.startColor = new Color( 1.0f, 1.0f, 1.0f, a - 0.05f );
		}
	}
	
	public void StartParticle( bool flg )
	{

		if( flg )
		{
			//	パーティクルが再生されていなかったら
			if( particle.isPlaying == false )
			{
				particle.Play();
			}
		}
		//	パーティクルが再生されていたら
		else if( particle.isStopped == false )
		{
			particle.Stop();
		}	
	}
}
