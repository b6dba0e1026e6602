using UnityEngine;

namespace ChalkDashExample
{
	public static partial class Scenes
	{
		// Scene "GameScene".
		static void GameScene()
		{
			Audio();
			MainCamera();
			MakeFade();
		}
	}
}
