using UnityEngine;

namespace ChalkDashExample
{
	public static partial class Scenes
	{
		// Scene "SchoolSeries": the buttons send ClickLinkButton0..5 and ClickReturnBtn to "SchoolSeries".
		static void SchoolSeries()
		{
			Audio();
			MainCamera();
			// made inactive so that OnEnable sees its fields set, as a loaded scene's object does
			var go = Make("SchoolSeries");
			go.SetActive(false);
			var scene = go.AddComponent<Scene_SchoolSeries>();
			scene.fade = MakeFade();
			Set(scene, "linesObj", Sprite("Lines", go, "lines").gameObject);
			// パネル i: the app that ClickLinkButton i opens
			string[] apps = { "droperaser", "rulerbattle", "golfondesk", "tabletennisondesk", "chalkdashdx", "pleaselendtome" };
			var panels = new tk2dSpriteController[apps.Length];
			for (int i = 0; i < apps.Length; i++)
				panels[i] = Sprite("AppPanel" + i, go, "app_" + apps[i]).gameObject.AddComponent<tk2dSpriteController>();
			Set(scene, "appPanel", panels);
			Sprite("ReturnBtn", go, "return_bt");
			go.SetActive(true);
		}
	}
}
