/*
 * Shows a frames-per-second counter on a TextMesh and updates it once per second.
 */
using UnityEngine;

public class FPS : MonoBehaviour {

    public TextMesh fps;

    private int frameCount;
    private float nextTime;
    
    void Start () {
        if (Define.DebugFlg)
		{
            Destroy(gameObject);    // 破棄
        }
        // The first count window ends one second after Start.
        nextTime=Time.time+1;
	}
	
	void Update () {
        frameCount++;
        if (Time.time >= nextTime){
            fps.text = "FPS:" + frameCount;
            frameCount=0;
            // Advancing by exactly one keeps windows on whole-second steps. For example, 58 frames
            // in a window shows "FPS:58".
            nextTime++;
        }
        
	}
}
