//-----------------------------------------------------------------------------
//! @file   : DebugObject.cs
//! @brief  : デバッグオブジェクトの管理
//! @date   : 2013/08/22
//-----------------------------------------------------------------------------
using UnityEngine;

public class DebugObject : MonoBehaviour
{
	void Start ()
	{
		// The flag is checked once in Start, so the whole GameObject is destroyed unless
		// Define.DebugFlg is already true by then.
		if (Define.DebugFlg == false) {
			Destroy (gameObject);
		}
	}
}
