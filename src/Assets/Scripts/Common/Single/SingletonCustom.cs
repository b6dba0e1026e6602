/*
 * Base for scene singletons: Instance finds and caches the scene's T and logs an error if there is
 * none. Enabling a duplicate destroys it, and disabling or destroying any instance clears the
 * cache, so the next access searches the scene again.
 */
using UnityEngine;


public class SingletonCustom<T> : MonoBehaviour 
	where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				
				if (instance == null)
				{
					Debug.LogError(typeof(T) + "is nothing");
				}
			}
			
			return instance;
		}
	}

	/// <summary> シーンのインスタンスかどうか </summary>
	protected bool CheckInstance()
	{
		if (this == Instance)
		{
			return true;
		}
		
		Destroy(gameObject);
		return false;
	}

	// アクティブ状態が切り替わった際にコール
	public void OnEnable()
	{
		CheckInstance();
		Resume();
	}

	public void OnDisable()
	{
		instance = null;
	}

	
	public void OnDestroy()
	{
		instance = null;
	}


	public virtual void Resume(){}
}
