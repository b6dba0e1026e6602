/*
 * Tracks ground contact for a player or rival foot and drives that character's smoke. Touching any
 * trigger other than a character or a Magnet sets LandFlg and a 0.2 s timer, which Update counts
 * down before clearing the flag.
 */
using UnityEngine;

public class FootCollider : MonoBehaviour {

	public bool PLAYER_FLG = true;
	public bool LandFlg = false;
	public Player player;
	public Rival rival;
	float LandTime = 0;
	float LAND_TIME = 0.2f;

	void Update()
	{
		if(PLAYER_FLG)
		{
			// Smoke plays only while the character is grounded and moving faster than 30;
			// otherwise it is stopped.
			if(player.GetSpeed() > 30)
			{
				player.smoke.StartParticle(LandFlg);
			}
			else
			{
				player.smoke.StartParticle(false);
			}
		}
		else
		{
			if(rival.GetSpeed() > 30)
			{
				rival.smoke.StartParticle(LandFlg);
			}
			else
			{
				rival.smoke.StartParticle(false);
			}
		}

		if(LandFlg)
		{
			// LandFlg lasts 0.2 s after the last contact, so short gaps between ground colliders
			// still count as landed.
			if(LandTime > 0)
			{
				LandTime -= Time.deltaTime;
			}
			else
			{
				LandFlg = false;
			}
		}
	}

	void OnTriggerStay(Collider collider)
	{
		if(collider.name != "Player" && collider.name != "Rival" && collider.tag != "Magnet")
		{
			LandFlg = true;
			LandTime = LAND_TIME;
		}
	}

	public bool GetLandFlg()
	{
		return LandFlg;
	}

	public void PositionSpecified(Vector2 vec)
	{
		transform.localPosition = new Vector3 (vec.x, vec.y, transform.localPosition.z);
	}
}
