using UnityEngine;

namespace ChalkDashExample
{
	public static partial class Scenes
	{
		// Scene "SchoolSeries".
		static void SchoolSeries()
		{
			Audio();
			MainCamera();
			MakeFade();
		}
	}
}
