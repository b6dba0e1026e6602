using UnityEngine;

namespace ChalkDashExample
{
	public static partial class Scenes
	{
		// The result panel inside GameScene (Result with ResultStar, ResultTips, ReviewDialog, marks, fireworks).
		public static Result ResultPanel(Player player, Fade fade)
		{
			var result = Make<Result>("Result");
			result.player = player;
			result.fade = fade;
			return result;
		}
	}
}
