/*
 * On each enable, stops the object's tweens, sets its scale to zero and grows it back to scale. It
 * takes time seconds after delay, with a slight easeOutBack overshoot.
 */
using UnityEngine;

//-----------------------------------
//-------有効になったときにiTweenを再生する
//-------
//-----------------------------------
public class iTweenController : MonoBehaviour
{
	// ポップインの拡大
	public Vector3 scale = Vector3.one;
	public float time = 0.5f;
	public float delay = 0f;

	void OnEnable()
	{
		iTween.Stop(gameObject);
		transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject, iTween.Hash(
			iTween.PARAM_LIST.IS_LOCAL, true,
			iTween.PARAM_LIST.X, scale.x,
			iTween.PARAM_LIST.Y, scale.y,
			iTween.PARAM_LIST.Z, scale.z,
			iTween.PARAM_LIST.TIME, time,
			iTween.PARAM_LIST.DELAY, delay,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
		));
	}
}
