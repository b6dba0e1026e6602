using UnityEngine;

namespace ChalkDashExample
{
	public static partial class Scenes
	{
		// Scene "CharaSelect".
		static void CharaSelect()
		{
			Audio();
			MainCamera();
			MakeFade();
		}
	}
}
