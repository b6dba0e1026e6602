/*
 * Destroys its GameObject Delay scaled seconds after Start, so the wait halts while timeScale is
 * 0.
 */
using UnityEngine;
using System.Collections;

public class EffectDelete : MonoBehaviour {
	public float Delay;

	// Use this for initialization
	void Start () {
		StartCoroutine("End");
	}
	
	IEnumerator End()
	{
		yield return new WaitForSeconds(Delay);
		
		Destroy(gameObject);
	}
}
