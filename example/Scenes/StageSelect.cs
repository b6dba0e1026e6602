using UnityEngine;

namespace ChalkDashExample
{
	public static partial class Scenes
	{
		// Scene "StageSelect".
		static void StageSelect()
		{
			Audio();
			MainCamera();
			MakeFade();
		}
	}
}
