/*
 * Trigger zone that acts on any object tagged Rival as it enters. If ResetVelocity is set, it
 * replaces the rival's velocity with Move; otherwise it adds Move as an instant velocity change.
 */
using UnityEngine;

public class RivalAction : MonoBehaviour {
	public Vector2 Move;
	public bool ResetVelocity;
	private int count;
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag == "Rival"){
			var rival = collider.GetComponent<Rival>();

			if (ResetVelocity) {
				rival.PlayerMoveRe(Move);
			} else {
				rival.PlayerMove(Move,ForceMode.VelocityChange);
			}
		}
	}
}
