/*
 * Plays every listed particle system for 1 s, then stops them. After 2 more seconds, letting
 * emitted particles fade, it destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class StageOpenEffect : MonoBehaviour {
    [SerializeField]
    public ParticleSystem[] particleList;

    void Start () {
        StartCoroutine("Fase1");
    }

    private IEnumerator Fase1()
    {
        for( int i = 0 ; i < particleList.Length; i++ ){
            particleList[i].Play();
        }
        yield return new WaitForSeconds(1f);
        for( int i = 0 ; i < particleList.Length; i++ ){
            particleList[i].Stop();
        }
        yield return new WaitForSeconds(2f);
        Destroy(this.gameObject);
    }
}
