/*
 * Plays the unlock particle effect and the character unlock sound; no saved data changes.
 */
using UnityEngine;

//-----------------------------------
//-------キャラ解放演出
//-------
//-----------------------------------
public class CharacterUnlock : MonoBehaviour
{
	// 解放エフェクト
	public ParticleSystem effect;

	public void UNLOCK()
	{
		effect.Play();
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.CHARA_OPEN);
	}
}
