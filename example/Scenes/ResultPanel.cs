/*
 * Builds GameScene's result panel and returns its Result component with the fields it reads filled
 * in. Every part is built under a root that has no parent yet. Then the "Result" object is made
 * under the main camera, the root is moved under it, and Result is added and wired through public
 * fields or by name with Set. Rows, buttons and the distance bonus start off to the side or at
 * zero scale, and the tween controllers that bring them in are handed over disabled.
 */
using UnityEngine;

namespace ChalkDashExample
{
	public static partial class Scenes
	{
		// The result panel inside GameScene (Result with ResultStar, ResultTips, ReviewDialog, marks, fireworks).
		// Its parts are made before the object of Result, so that their Start runs before Result.Start hides the panel.
		public static Result ResultPanel(Player player, Fade fade)
		{
			// Every part hangs under this root, so moving it under the panel later carries them
			// all at once.
			var root = Make("ResultParts");
			var back = SpriteCtl("ResultBack", root, "result_back");

			// Titles (the clear title pops in from nothing).
			var clearTitle = Sprite("GameClearTitle", root, "result_title_clear").gameObject;
			clearTitle.transform.localPosition = new Vector3(0, 20, 0);
			// X and y at zero make the title invisible while z stays 1.
			clearTitle.transform.localScale = new Vector3(0, 0, 1);
			// A child of the clear title, so it follows the title's position and scale.
			var clearEffect = Make<ParticleSystem>("ClearTitleEffect", clearTitle);
			var overTitle = Sprite("GameOverTitle", root, "result_title_gameover").gameObject;
			overTitle.transform.localPosition = new Vector3(0, 20, 0);
			var bossTitle = Sprite("BossLoseTitle", root, "result_title_bosslose").gameObject;
			bossTitle.transform.localPosition = new Vector3(0, 20, 0);

			// Empty parents grouping what each outcome shows; Result gets them as mGameOverAnchor,
			// mGameClearAnchor and mGameClearBonusAnchor.
			var overAnchor = Make("GameOverAnchor", root);
			var clearAnchor = Make("GameClearAnchor", root);
			var bonusAnchor = Make("GameClearBonusAnchor", root);
			Sprite("BonusClearFrame", bonusAnchor, "result_bonus_clear");
			var next = Sprite("NextButton", clearAnchor, "bt_next").gameObject;

			// Stars: the empty frames (faded in with the back) and the stars won.
			var resultStar = Make<ResultStar>("ResultStar", root, 0, 10);
			var stars = new GameObject[3];
			var frames = new tk2dSpriteController[3];
			for (int i = 0; i < 3; i++)
			{
				frames[i] = SpriteCtl("StarFrame" + (i + 1), resultStar.gameObject, "result_star_off");
				// i * 8 - 8 gives x -8, 0 and 8 for the three frames.
				frames[i].transform.localPosition = new Vector3(i * 8 - 8, 0, 0);
				// Each star won is a child of its frame; starList gets these stars, while star1 to
				// star3 get the frames.
				stars[i] = Sprite("Star" + (i + 1), frames[i].gameObject, "result_star_on").gameObject;
			}
			Set(resultStar, "starList", stars);

			// Numbers: rows wait 130 to the right and slide in one by one.
			var listNormal = Make("NumListNormal", root);
			// Normal rows sit at y 3, 0 and -3; the endless list below spaces its five rows 3
			// apart from 6 down to -6.
			var rowScore = Row(listNormal, "ResultScore", 3, "result_score", out TextMesh scoreText);
			var rowGet = Row(listNormal, "ResultGetPoint", 0, "result_get_point", out TextMesh getText);
			var rowHave = Row(listNormal, "ResultHavePoint", -3, "result_have_point", out TextMesh haveText);
			// Made at 20, 0 under the score row, so it slides in with that row.
			var mark = Make<HighScoreMark>("HighScoreMark", rowScore.gameObject, 20, 0);
			mark.mark = Sprite("HighScore", mark.gameObject, "result_highscore").gameObject;

			var listEndless = Make("NumListEndless", root);
			var rowDist = Row(listEndless, "EndlessDistance", 6, "result_distance", out TextMesh distText);
			var rowEScore = Row(listEndless, "EndlessScore", 3, "result_score", out TextMesh eScoreText);
			var rowTotal = Row(listEndless, "EndlessTotal", 0, "result_total", out TextMesh totalText);
			var rowEGet = Row(listEndless, "EndlessGetPoint", -3, "result_get_point", out TextMesh eGetText);
			var rowEHave = Row(listEndless, "EndlessHavePoint", -6, "result_have_point", out TextMesh eHaveText);
			var eMark = Make<HighScoreMark>("EndlessHighScoreMark", rowTotal.gameObject, 20, 0);
			eMark.mark = Sprite("EndlessHighScore", eMark.gameObject, "result_highscore").gameObject;
			var bonus = Sprite("DistanceBonus", rowTotal.gameObject, "result_distance_bonus").gameObject;
			// Zero scale hides the bonus sprite under the total row until it is scaled up.
			bonus.transform.localScale = Vector3.zero;
			var scoreEffects = new[] { Make<ParticleSystem>("ScoreEffect1", rowTotal.gameObject), Make<ParticleSystem>("ScoreEffect2", rowTotal.gameObject) };

			// Tips (game over), fireworks (clear), review request.
			var tips = Make<ResultTips>("ResultTips", overAnchor, 0, -10);
			tips.frame = Sprite("TipsFrame", tips.gameObject, "tips_frame");
			tips.text = Text("TipsText", tips.frame.gameObject);
			var fireworks = Make<FireworksEffectsManager>("FireworksEffectsManager", root);
			fireworks.fireworks = new[] { Make<ParticleSystem>("Fireworks1", fireworks.gameObject), Make<ParticleSystem>("Fireworks2", fireworks.gameObject), Make<ParticleSystem>("Fireworks3", fireworks.gameObject) };
			var review = Make<ReviewDialog>("ReviewDialog", root);
			review.frame = Make("ReviewFrame", review.gameObject);
			Text("ReviewText", review.frame, "レビューをお願いします");
			Sprite("ReviewButton", review.frame, "bt_review");
			Sprite("LaterButton", review.frame, "bt_later");

			// Buttons (they send their message to "Result"); share buttons wait off to the right.
			var buttons = Make("ResultButtons", root, 0, -18);
			// Zero scale hides all three buttons at once; mResultButtonAnimation is the tween on
			// this same object.
			buttons.transform.localScale = Vector3.zero;
			Sprite("RetryButton", buttons, "bt_retry");
			Sprite("CharaSelectButton", buttons, "bt_chara_select");
			Sprite("StageSelectButton", buttons, "bt_stage_select");
			var twitter = Sprite("TwitterButton", root, "bt_twitter").gameObject;
			// Both share buttons sit at 130, -25, the same waiting x as the number rows.
			twitter.transform.localPosition = new Vector3(130, -25, 0);
			var line = Sprite("LineButton", root, "bt_line").gameObject;
			line.transform.localPosition = new Vector3(130, -25, 0);

			// The panel goes with the camera.
			var panel = Make("Result", Camera.main != null ? Camera.main.gameObject : null);
			// Under the camera this is 20 along its local z axis; with no main camera, null is
			// given as the parent instead.
			panel.transform.localPosition = new Vector3(0, 0, 20);
			root.transform.parent = panel.transform;
			root.transform.localPosition = Vector3.zero;
			var result = panel.AddComponent<Result>();
			result.player = player;
			result.fade = fade;
			result.mResultTips = tips;
			result.reviewDialog = review;
			result.highScoreMark = mark;
			result.endlessHighScoreMark = eMark;
			result.mTwitterBt = twitter;
			result.mLineBt = line;
			result.score_text = scoreText;
			result.get_point_text = getText;
			result.have_point_text = haveText;
			Set(result, "endless_score_text", eScoreText);
			Set(result, "endless_get_point_text", eGetText);
			Set(result, "endless_have_point_text", eHaveText);
			Set(result, "endless_advanced_distance_text", distText);
			Set(result, "endless_total_point_text", totalText);
			Set(result, "mGameOverAnchor", overAnchor);
			Set(result, "mGameClearAnchor", clearAnchor);
			Set(result, "mGameClearBonusAnchor", bonusAnchor);
			Set(result, "mNextButton", next);
			Set(result, "mGameOverTitle", overTitle);
			Set(result, "mGameClearTitle", clearTitle);
			Set(result, "mBossLoseTitle", bossTitle);
			Set(result, "mNumListNormal", listNormal);
			Set(result, "mNumListEndless", listEndless);
			Set(result, "mResultButtonAnimation", TweenCtl(buttons));
			// Tween arrays follow the rows from top to bottom: three for the normal list, five for
			// the endless one.
			Set(result, "mNumListAnimation", new[] { TweenCtl(rowScore.gameObject), TweenCtl(rowGet.gameObject), TweenCtl(rowHave.gameObject) });
			Set(result, "mEndlessNumListAnimation", new[] { TweenCtl(rowDist.gameObject), TweenCtl(rowEScore.gameObject), TweenCtl(rowTotal.gameObject), TweenCtl(rowEGet.gameObject), TweenCtl(rowEHave.gameObject) });
			Set(result, "COUNT_UP_DELAY", 0.5f);
			Set(result, "BACK_FADE_TIME", 0.5f);
			Set(result, "mResultBack", back);
			// star1 to star3 get the empty frame controllers, not the won stars.
			Set(result, "star1", frames[0]);
			Set(result, "star2", frames[1]);
			Set(result, "star3", frames[2]);
			Set(result, "mScoreEffect", scoreEffects);
			Set(result, "mBonusSprite", bonus);
			Set(result, "mFireworksEffectsManager", fireworks);
			Set(result, "mClearTitleEffect", clearEffect);
			Set(result, "resultStar", resultStar);
			// The normal rows also go over as plain objects next to their tweens.
			Set(result, "normalTitleScore", rowScore.gameObject);
			Set(result, "normalGetPoint", rowGet.gameObject);
			Set(result, "normalTitleHavePoint", rowHave.gameObject);
			return result;
		}

		// A sprite with its tk2dSpriteController.
		static tk2dSpriteController SpriteCtl(string name, GameObject parent, string spriteName)
		{
			// The controller is added to the same object as the sprite.
			return Sprite(name, parent, spriteName).gameObject.AddComponent<tk2dSpriteController>();
		}

		// A row of the number list: its title sprite and its number, waiting 130 to the right.
		static Transform Row(GameObject list, string name, float y, string title, out TextMesh number)
		{
			// The row is the title sprite itself, so the number made under it moves with the
			// title.
			var row = Sprite(name + "Row", list, title).transform;
			row.localPosition = new Vector3(130, y, 0);
			number = Text(name + "Text", row.gameObject);
			// The number sits 10 to the right of the title within the row; the out parameter hands
			// it back for Result's text fields.
			number.transform.localPosition = new Vector3(10, 0, 0);
			return row;
		}

		// An iTweenController left disabled, as in the scene: it plays when Result enables it.
		static iTweenController TweenCtl(GameObject go)
		{
			// Adding the component while the object is inactive, and disabling it before
			// reactivation, keeps its OnEnable and Start from running now; Unity runs them once
			// enabled is set true.
			go.SetActive(false);
			var c = go.AddComponent<iTweenController>();
			c.enabled = false;
			go.SetActive(true);
			return c;
		}
	}
}
