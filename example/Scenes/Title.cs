using UnityEngine;

namespace ChalkDashExample
{
	public static partial class Scenes
	{
		// Scene "Title".
		static void Title()
		{
			Audio();
			MainCamera();
			MakeFade();
		}
	}
}
