using UnityEngine;

/// <summary>
/// デバッグ用マネージャ
/// </summary>
public class DebugManager : MonoBehaviour {

	/// <summary>
	/// Start and Update are empty, so this component does nothing at runtime.
	/// </summary>
	void Start () {
	
	}
	
	void Update () {
	
	}
}
