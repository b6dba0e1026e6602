/*
 * Plays every particle system in fireworks together with the fireworks sound.
 */
using UnityEngine;

//-----------------------------------
//-------クリア時の花火
//-------
//-----------------------------------
public class FireworksEffectsManager : MonoBehaviour
{
	public ParticleSystem[] fireworks;

	public void EffectStart()
	{
		for (int i = 0; i < fireworks.Length; i++)
		{
			fireworks[i].Play();
		}
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.FIREWORKS);
	}
}
