/*
 * Checks the result panel that ends a run: the score count-up, the points earned and stored,
 * saving of best score and stars, tips, share text, the review prompt and the panel's buttons.
 * Every test starts with 100 points in GAME_PLAY_POINT, then ends a run by play, by Clear placing
 * a goal, or by calling StartResult directly. Shown reads a screen line's value by its object
 * name, and SharedText decodes the query of the last logged OpenURL, so share checks depend on the
 * share buttons logging one.
 */
using System;
using System.Linq;
using System.Net;
using ChalkDashExample;
using UnityEngine;
using Xunit;

namespace ChalkDashTests
{
	// The result panel of GameScene, opened by the runner's death or goal.
	public class ResultTests : RunTest
	{
		// 100 points held before each run.
		public ResultTests() { PlayerPrefs.SetInt("GAME_PLAY_POINT", 100); }

		// A goal just ahead; the run ends there with score and chalk left.
		static void Clear(int score, float chalk)
		{
			// Set just before the goal; the final score adds the chalk left, so Clear(41, 0) shows
			// 41.
			Runner.score.score = score;
			Runner.linedraw.chalk = chalk;
			Place("Goal", 10);
			// Ten seconds covers reaching the goal 10 ahead and the panel's count-up.
			EngineHost.RunSeconds(10);
		}

		static string Shown(string name)
		{
			// Screen lines read "Name: value"; null when that object is not on screen, which the
			// tests use to assert hidden elements.
			string line = EngineHost.ScreenLines().FirstOrDefault(l => l.StartsWith(name + ": "));
			return line == null ? null : line.Substring(name.Length + 2);
		}

		static string SharedText()
		{
			string url = Log.Last(l => l.StartsWith("OpenURL "));
			// Everything after the first '?', URL-decoded.
			return WebUtility.UrlDecode(url.Substring(url.IndexOf('?') + 1));
		}

		[Fact]
		public void PitDeath_ShowsGameOverCountedUpWithItsTip()
		{
			Play(1, 2);
			Runner.score.score = 200;	// and 50 for the BigStar before the pit
			// Steps until the panel shows, at most 1000 frames.
			for (int i = 0; i < 1000 && !TheResult.gameObject.activeSelf; i++) EngineHost.RunFrames(1);
			Assert.Equal(Result.RESULT_TYPE.GAME_OVER, TheResult.GetResultType());
			// 125 = 100 + 250 / 10: a game over still earns a tenth of the score.
			Assert.Equal(125, PlayerPrefs.GetInt("GAME_PLAY_POINT"));
			Assert.Equal(0, PlayerPrefs.GetInt("DEFINE_SCORE_1_2"));
			Assert.Equal(0, PlayerPrefs.GetInt("DEFINE_CLEAR_1_2"));

			// Counting up after the title drops in, then the buttons pop in.
			Assert.Equal(Vector3.zero, EngineHost.Find("ResultButtons").transform.localScale);
			Run("wait 3.4");
			// After 3.4 seconds the count is partway, between 1 and 249.
			float shownScore = float.Parse(Shown("ResultScoreText"));
			Assert.InRange(shownScore, 1, 249);
			Run("wait 5");
			Assert.Equal("sprite result_title_gameover", Shown("GameOverTitle"));
			Assert.Equal("250", Shown("ResultScoreText"));
			Assert.Equal("25P", Shown("ResultGetPointText"));
			Assert.Equal("125P", Shown("ResultHavePointText"));
			Assert.Equal(Vector3.one, EngineHost.Find("ResultButtons").transform.localScale);
			// The pit tip is one of two texts, chosen at random, as the next test shows.
			Assert.Contains(Shown("TipsText"), new[] { "線を引いて落ちないようにしよう！", "他のキャラでも挑戦してみよう！" });
			Assert.Null(Shown("NextButton"));
			Assert.Null(Shown("Star1"));
			Assert.True(Logged("Ad: interstitial RESULT"));
			Assert.DoesNotContain(Log, l => l.StartsWith("Error"));

			Run("send Result ClickTwitter");
			Assert.Contains("森エリア2失敗…", SharedText());
		}

		[Fact]
		public void PitTip_IsSometimesTheOtherCharacterTip_OtherDeathsKeepTheirs()
		{
			Play(1, 1);
			ResultTips tips = TheResult.mResultTips;
			// Thirty pops of the pit tip give exactly two text and frame pairs.
			var seen = Enumerable.Range(0, 30).Select(i =>
			{
				tips.State = ResultTips.DEAD_PITFALL;
				tips.Pop();
				return tips.text.text + "/" + tips.frame.CurrentSprite.name;
			}).Distinct().ToList();
			Assert.Equal(2, seen.Count);
			Assert.Contains("線を引いて落ちないようにしよう！/tips_pitfall", seen);
			Assert.Contains("他のキャラでも挑戦してみよう！/tips_chara", seen);
			tips.State = ResultTips.DEAD_NEEDLE;
			tips.Pop();
			Assert.Equal("トゲはチョークで乗り越えよう！", tips.text.text);
			Assert.Equal("tips_needle", tips.frame.CurrentSprite.name);
		}

		[Fact]
		public void Clear_ByPlay_CountsStarsAndChalkBonus_SavesBestScoreAndStars_Fireworks()
		{
			Play(1, 1);
			RunBridgingPits();
			Assert.True(Logged("Play SE_GOAL"));
			Assert.Equal(1, PlayerPrefs.GetInt("DEFINE_CLEAR_1_1"));
			Assert.Equal(Result.RESULT_TYPE.GAME_CLEAR, TheResult.GetResultType());
			// the BigStar of each part before the goal part, and the chalk left
			Assert.Equal(9 * 50, Runner.score.score);
			// The final score adds the chalk left, from 450 + 50 to 450 + 70.
			int score = 9 * 50 + (int)Chalk;
			Assert.InRange(score, 450 + 50, 450 + 70);
			Vector3 end = Runner.transform.position;
			Run("wait 10");
			// The runner does not move after the goal.
			Assert.Equal(end, Runner.transform.position);
			Assert.Equal(score.ToString(), Shown("ResultScoreText"));
			// Points earned are score / 10, with integer division.
			Assert.Equal(score / 10 + "P", Shown("ResultGetPointText"));
			Assert.Equal(100 + score / 10, PlayerPrefs.GetInt("GAME_PLAY_POINT"));
			Assert.Equal(score, PlayerPrefs.GetInt("DEFINE_SCORE_1_1"));
			// 1-1 needs 40 / 56 / 72 for one, two, three stars.
			Assert.Equal(3, PlayerPrefs.GetInt("DEFINE_STAR_1_1"));
			Assert.NotNull(Shown("Star3"));
			Assert.Equal("sprite result_highscore", Shown("HighScore"));
			Assert.True(Logged("Play SE_HIGH_SCORE") && Logged("Play SE_FIREWORKS"));
			Assert.True(EngineHost.Find("Fireworks1").GetComponent<ParticleSystem>().isPlaying);
			Assert.Equal("sprite result_title_clear", Shown("GameClearTitle"));
			Assert.NotNull(Shown("NextButton"));
			Assert.DoesNotContain(Log, l => l.StartsWith("Error"));

			Run("send Result ClickLine");
			Assert.Contains("森エリア1クリア！" + score + "点！", SharedText());
			// Next sets SELECT_STAGE to 2 and loads GameScene again: two loads in the history.
			Run("send Result ClickNextButton", "wait 1");
			Assert.Equal(2, PlayerPrefs.GetInt("SELECT_STAGE"));
			Assert.Equal(1, PlayerPrefs.GetInt("DEFINE_CLEAR_1_1_WORK"));
			Assert.Equal("GameScene", EngineHost.LoadHistory.Last());
			Assert.Equal(2, EngineHost.LoadHistory.Count);
		}

		[Fact]
		public void ClearBelowBest_KeepsBestScoreAndStars_NoMark()
		{
			// A stored best of 80 with 3 stars.
			PlayerPrefs.SetInt("DEFINE_SCORE_1_1", 80);
			PlayerPrefs.SetInt("DEFINE_STAR_1_1", 3);
			Play(1, 1);
			Clear(41, 0);
			Assert.Equal("41", Shown("ResultScoreText"));
			Assert.Equal(80, PlayerPrefs.GetInt("DEFINE_SCORE_1_1"));
			Assert.Equal(3, PlayerPrefs.GetInt("DEFINE_STAR_1_1"));
			// 41 shows one star (40 is needed for one) while the saved 3 stays.
			Assert.NotNull(Shown("Star1"));
			Assert.Null(Shown("Star2"));
			Assert.Null(Shown("HighScore"));
		}

		[Fact]
		public void Endless_CountsDistanceAndTotal_SavesHighScore_SubmitsWhenSignedIn()
		{
			PlayerPrefs.SetInt("ENDLESS_HIGHSCORE", 50);
			// Signed in, so a new endless best is submitted.
			GameCenterManagerCustom.instance.Connect();
			Play(11, 1);
			Runner.score.score = 50;	// and 50 for the BigStar before the pit
			EngineHost.RunSeconds(20);
			Assert.Equal(Result.RESULT_TYPE.ENDLESS, TheResult.GetResultType());
			int distance = (int)Runner.Distance;
			// The endless total is score 100 plus the distance, and points earned are total / 20;
			// a distance of 300.5 gives a total of 400.5, shown as 400P, earning 20P.
			float total = 100 + Runner.Distance;
			Assert.True(distance > 0);
			Assert.Equal(distance + "m", Shown("EndlessDistanceText"));
			Assert.Equal("100", Shown("EndlessScoreText"));
			Assert.Equal((int)total + "P", Shown("EndlessTotalText"));
			Assert.Equal((int)(total / 20f) + "P", Shown("EndlessGetPointText"));
			Assert.Equal((int)(100 + total / 20f), PlayerPrefs.GetInt("GAME_PLAY_POINT"));
			// The stored 50 is beaten, so the total replaces it.
			Assert.Equal((int)total, PlayerPrefs.GetInt("ENDLESS_HIGHSCORE"));
			Assert.Equal("sprite result_highscore", Shown("EndlessHighScore"));
			Assert.True(Logged("GameCenter: score " + (int)total + " submitted to leaderboard 0"));
			Assert.Null(Shown("Star1"));

			Run("send Result ClickTwitter");
			Assert.Contains("エンドレスモード！" + (int)total + "点！", SharedText());
		}

		[Fact]
		public void Endless_BelowBestOrSignedOut_KeepsBestAndSubmitsNothing()
		{
			// 100000 is not beaten, and there is no sign-in, so nothing is submitted.
			PlayerPrefs.SetInt("ENDLESS_HIGHSCORE", 100000);
			Play(11, 1);
			EngineHost.RunSeconds(20);
			Assert.Equal(100000, PlayerPrefs.GetInt("ENDLESS_HIGHSCORE"));
			Assert.Null(Shown("EndlessHighScore"));
			Assert.False(Logged("GameCenter: score"));
		}

		[Fact]
		public void BossWinsTheRace_ShowsBossLoseWithPointsAndNoStars()
		{
			// A line drawn too low in the first pit holds the runner against its far side; the rival jumps on to the goal.
			Play(3, 8);
			Assert.True(TheRival.gameObject.activeSelf);
			Bridge(10);
			// At most 3000 frames, ending once the runner leaves STATE_NORMAL.
			for (int i = 0; i < 3000 && Runner.PlayerState == Player.PLAYER_ST.STATE_NORMAL; i++) EngineHost.RunFrames(1);
			Assert.Equal(Result.RESULT_TYPE.BOSS_LOSE, TheResult.GetResultType());
			Assert.Equal(Rival.STATE_BOSS_WIN, (int)Scenes.Get(TheRival, "PlayerState"));
			Assert.NotNull(EngineHost.Find("BossLoseAnime(Clone)"));
			Run("wait 12");
			Assert.Null(EngineHost.Find("BossLoseAnime(Clone)"));
			Assert.Equal("sprite result_title_bosslose", Shown("BossLoseTitle"));
			Assert.Null(Shown("GameOverTitle"));
			Assert.Equal("50", Shown("ResultScoreText"));
			// 105 = 100 + 50 / 10: losing to the boss still pays a tenth of the score.
			Assert.Equal(105, PlayerPrefs.GetInt("GAME_PLAY_POINT"));
			Assert.Equal(ResultTips.DEAD_RIVAL, TheResult.mResultTips.State);
			Assert.Null(Shown("TipsText"));	// the tip pops only on GAME_OVER
			Assert.Equal(0, PlayerPrefs.GetInt("DEFINE_CLEAR_3_8"));
			Assert.Equal(0, PlayerPrefs.GetInt("DEFINE_STAR_3_8"));
			Assert.Null(Shown("Star1"));
			Assert.Null(Shown("NextButton"));
		}

		[Fact]
		public void ThirdClear_AsksForReviewInsteadOfAd_ReviewOpensStoreAndStopsAsking()
		{
			// With the count at 2, this clear makes the third, which shows the review dialog in
			// place of the ad.
			PlayerPrefs.SetInt("REVIEW_LATER_NUM", 2);
			Play(1, 1);
			Clear(10, 0);
			Assert.Equal("レビューをお願いします", Shown("ReviewText"));
			Assert.False(Logged("Ad: interstitial RESULT"));
			Run("send ReviewDialog ClickReview");
			Assert.True(Logged("OpenURL market://details?id=com.example.chalkdashdx"));
			Assert.Null(Shown("ReviewText"));

			// Reviewed: the 6th clear asks no more.
			PlayerPrefs.SetInt("REVIEW_LATER_NUM", 5);
			Play(1, 1);
			Clear(10, 0);
			Assert.Null(Shown("ReviewText"));
			Assert.True(Logged("Ad: interstitial RESULT"));
		}

		[Fact]
		public void ReviewLater_HidesAndAsksAgainOnlyOnTheNextMilestone()
		{
			PlayerPrefs.SetInt("REVIEW_LATER_NUM", 5);
			Play(1, 1);
			Clear(10, 0);
			Assert.Equal("レビューをお願いします", Shown("ReviewText"));
			Run("send ReviewDialog ClickLater");
			Assert.Null(Shown("ReviewText"));
			// Later stores no APP_REVIEW.
			Assert.Equal(0, PlayerPrefs.GetInt("APP_REVIEW"));

			Play(1, 1);
			Clear(10, 0);
			Assert.Null(Shown("ReviewText"));
			// Two clears raised the count from 5 to 7; the seventh asked nothing.
			Assert.Equal(7, PlayerPrefs.GetInt("REVIEW_LATER_NUM"));
		}

		[Fact]
		public void Buttons_LoadTheirScenes_NextEndsAtStage8AndIsHiddenAfter10_8()
		{
			// Each entry is a result button and the scene it loads.
			foreach (var bt in new[] { "ClickRetryButton GameScene", "ClickCharaSelectButton CharaSelect", "ClickStageSelectButton StageSelect" })
			{
				Play(3, 8);
				// StartResult opens the panel directly, without playing to the end.
				TheResult.StartResult(Result.RESULT_TYPE.GAME_OVER);
				Run("send Result " + bt.Split(' ')[0], "wait 1");
				Assert.Equal(bt.Split(' ')[1], EngineHost.LoadedScene);
			}
			Play(3, 8);
			TheResult.StartResult(Result.RESULT_TYPE.GAME_CLEAR);
			Run("send Result ClickNextButton", "wait 1");
			// Next after stage 8 goes to stage select and leaves SELECT_STAGE at 8.
			Assert.Equal("StageSelect", EngineHost.LoadedScene);
			Assert.Equal(8, PlayerPrefs.GetInt("SELECT_STAGE"));

			Play(10, 8);
			TheResult.StartResult(Result.RESULT_TYPE.GAME_CLEAR);
			Run("wait 1");
			Assert.Equal("sprite result_title_clear", Shown("GameClearTitle"));
			// At 10-8 the clear panel shows no Next button.
			Assert.Null(Shown("NextButton"));
		}
	}
}
