/*
 * Swings the board back and forth with a ping-pong loop that adds -20 degrees of z rotation over
 * one second.
 */
using UnityEngine;

public class EndlessBoard : MonoBehaviour {



	void Start () {

		iTween.RotateAdd(gameObject, iTween.Hash("z", -20, "time", 1.0f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));

	}

}
