using System;
using System.Linq;
using System.Net;
using ChalkDashExample;
using UnityEngine;
using Xunit;

namespace ChalkDashTests
{
	// The result panel of GameScene, opened by the runner's death or goal.
	public class ResultTests : GameTest
	{
		Player player;
		Result result;

		// Loads the stage with points held and runs through the countdown.
		void Play(int area, int stage, int points = 100)
		{
			PlayerPrefs.SetInt("SELECT_AREA", area);
			PlayerPrefs.SetInt("SELECT_STAGE", stage);
			PlayerPrefs.SetInt("GAME_PLAY_POINT", points);
			Load("GameScene");
			player = EngineHost.Find("Player").GetComponent<Player>();
			result = player.result;
			for (int i = 0; i < 500 && player.PlayerState != Player.PLAYER_ST.STATE_NORMAL; i++) EngineHost.RunFrames(1);
		}

		// A goal just ahead; the run ends there with score and chalk left.
		void Clear(int score, float chalk, float wait = 10)
		{
			player.score.score = score;
			player.linedraw.chalk = chalk;
			BoxCollider goal = Scenes.Make<BoxCollider>("Goal", null, player.transform.position.x + 10, 31);
			goal.size = new Vector3(2, 40, 10);
			goal.isTrigger = true;
			goal.tag = "Goal";
			EngineHost.RunSeconds(wait);
		}

		static string Shown(string name)
		{
			string line = EngineHost.ScreenLines().FirstOrDefault(l => l.StartsWith(name + ": "));
			return line == null ? null : line.Substring(name.Length + 2);
		}

		static string SharedText()
		{
			string url = Log.Last(l => l.StartsWith("OpenURL "));
			return WebUtility.UrlDecode(url.Substring(url.IndexOf('?') + 1));
		}

		[Fact]
		public void PitDeath_ShowsGameOverCountedUpWithItsTip()
		{
			Play(1, 2);
			player.score.score = 250;
			for (int i = 0; i < 1000 && !result.gameObject.activeSelf; i++) EngineHost.RunFrames(1);
			Assert.Equal(Result.RESULT_TYPE.GAME_OVER, result.GetResultType());
			Assert.Equal(125, PlayerPrefs.GetInt("GAME_PLAY_POINT"));
			Assert.Equal(0, PlayerPrefs.GetInt("DEFINE_SCORE_1_2"));

			// Counting up after the title drops in, then the buttons pop in.
			Assert.Equal(Vector3.zero, EngineHost.Find("ResultButtons").transform.localScale);
			Run("wait 3.4");
			float shownScore = float.Parse(Shown("ResultScoreText"));
			Assert.InRange(shownScore, 1, 249);
			Run("wait 5");
			Assert.Equal("sprite result_title_gameover", Shown("GameOverTitle"));
			Assert.Equal("250", Shown("ResultScoreText"));
			Assert.Equal("25P", Shown("ResultGetPointText"));
			Assert.Equal("125P", Shown("ResultHavePointText"));
			Assert.Equal(Vector3.one, EngineHost.Find("ResultButtons").transform.localScale);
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
			ResultTips tips = result.mResultTips;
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
		public void Clear_CountsChalkBonus_SavesBestScoreAndStars_Fireworks()
		{
			Play(1, 1);
			Clear(50, 12);
			Assert.Equal(Result.RESULT_TYPE.GAME_CLEAR, result.GetResultType());
			Assert.Equal("62", Shown("ResultScoreText"));
			Assert.Equal("6P", Shown("ResultGetPointText"));
			Assert.Equal("106P", Shown("ResultHavePointText"));
			Assert.Equal(106, PlayerPrefs.GetInt("GAME_PLAY_POINT"));
			Assert.Equal(62, PlayerPrefs.GetInt("DEFINE_SCORE_1_1"));
			// 1-1 needs 40 / 56 / 72 for one, two, three stars.
			Assert.Equal(2, PlayerPrefs.GetInt("DEFINE_STAR_1_1"));
			Assert.NotNull(Shown("Star2"));
			Assert.Null(Shown("Star3"));
			Assert.Equal("sprite result_highscore", Shown("HighScore"));
			Assert.True(Logged("Play SE_HIGH_SCORE") && Logged("Play SE_FIREWORKS"));
			Assert.True(EngineHost.Find("Fireworks1").GetComponent<ParticleSystem>().isPlaying);
			Assert.Equal("sprite result_title_clear", Shown("GameClearTitle"));
			Assert.NotNull(Shown("NextButton"));
			Assert.DoesNotContain(Log, l => l.StartsWith("Error"));

			Run("send Result ClickLine");
			Assert.Contains("森エリア1クリア！62点！", SharedText());
			Run("send Result ClickNextButton", "wait 1");
			Assert.Equal(2, PlayerPrefs.GetInt("SELECT_STAGE"));
			Assert.Equal(1, PlayerPrefs.GetInt("DEFINE_CLEAR_1_1_WORK"));
			Assert.Equal("GameScene", EngineHost.LoadHistory.Last());
			Assert.Equal(2, EngineHost.LoadHistory.Count);
		}

		[Fact]
		public void ClearBelowBest_KeepsBestScoreAndStars_NoMark()
		{
			PlayerPrefs.SetInt("DEFINE_SCORE_1_1", 80);
			PlayerPrefs.SetInt("DEFINE_STAR_1_1", 3);
			Play(1, 1);
			Clear(41, 0);
			Assert.Equal("41", Shown("ResultScoreText"));
			Assert.Equal(80, PlayerPrefs.GetInt("DEFINE_SCORE_1_1"));
			Assert.Equal(3, PlayerPrefs.GetInt("DEFINE_STAR_1_1"));
			Assert.NotNull(Shown("Star1"));
			Assert.Null(Shown("Star2"));
			Assert.Null(Shown("HighScore"));
		}

		[Fact]
		public void Endless_CountsDistanceAndTotal_SavesHighScore_SubmitsWhenSignedIn()
		{
			PlayerPrefs.SetInt("ENDLESS_HIGHSCORE", 50);
			GameCenterManagerCustom.instance.Connect();
			Play(11, 1);
			player.score.score = 100;
			EngineHost.RunSeconds(20);
			Assert.Equal(Result.RESULT_TYPE.ENDLESS, result.GetResultType());
			int distance = (int)player.Distance;
			float total = 100 + player.Distance;
			Assert.True(distance > 0);
			Assert.Equal(distance + "m", Shown("EndlessDistanceText"));
			Assert.Equal("100", Shown("EndlessScoreText"));
			Assert.Equal((int)total + "P", Shown("EndlessTotalText"));
			Assert.Equal((int)(total / 20f) + "P", Shown("EndlessGetPointText"));
			Assert.Equal((int)(100 + total / 20f), PlayerPrefs.GetInt("GAME_PLAY_POINT"));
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
			Play(1, 8);
			player.score.score = 300;
			BoxCollider goal = Scenes.Make<BoxCollider>("Goal", null, player.transform.position.x + 300, 31);
			goal.isTrigger = true;
			goal.tag = "Goal";
			Rival rival = EngineHost.Find("Rival").GetComponent<Rival>();
			Assert.True(rival.gameObject.activeSelf);
			rival.transform.position = new Vector3(goal.transform.position.x + 5, 31, 0);
			EngineHost.RunSeconds(12);
			Assert.Equal(Result.RESULT_TYPE.BOSS_LOSE, result.GetResultType());
			Assert.Equal("sprite result_title_bosslose", Shown("BossLoseTitle"));
			Assert.Null(Shown("GameOverTitle"));
			Assert.Equal("300", Shown("ResultScoreText"));
			Assert.Equal(130, PlayerPrefs.GetInt("GAME_PLAY_POINT"));
			Assert.Equal(0, PlayerPrefs.GetInt("DEFINE_CLEAR_1_8"));
			Assert.Equal(0, PlayerPrefs.GetInt("DEFINE_STAR_1_8"));
			Assert.Null(Shown("Star1"));
			Assert.Null(Shown("NextButton"));
		}

		[Fact]
		public void ThirdClear_AsksForReviewInsteadOfAd_ReviewOpensStoreAndStopsAsking()
		{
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
			Assert.Equal(0, PlayerPrefs.GetInt("APP_REVIEW"));

			Play(1, 1);
			Clear(10, 0);
			Assert.Null(Shown("ReviewText"));
			Assert.Equal(7, PlayerPrefs.GetInt("REVIEW_LATER_NUM"));
		}

		[Fact]
		public void Buttons_LoadTheirScenes_NextEndsAtStage8AndIsHiddenAfter10_8()
		{
			foreach (var bt in new[] { "ClickRetryButton GameScene", "ClickCharaSelectButton CharaSelect", "ClickStageSelectButton StageSelect" })
			{
				Play(3, 8);
				result.StartResult(Result.RESULT_TYPE.GAME_OVER);
				Run("send Result " + bt.Split(' ')[0], "wait 1");
				Assert.Equal(bt.Split(' ')[1], EngineHost.LoadedScene);
			}
			Play(3, 8);
			result.StartResult(Result.RESULT_TYPE.GAME_CLEAR);
			Run("send Result ClickNextButton", "wait 1");
			Assert.Equal("StageSelect", EngineHost.LoadedScene);
			Assert.Equal(8, PlayerPrefs.GetInt("SELECT_STAGE"));

			Play(10, 8);
			result.StartResult(Result.RESULT_TYPE.GAME_CLEAR);
			Run("wait 1");
			Assert.Equal("sprite result_title_clear", Shown("GameClearTitle"));
			Assert.Null(Shown("NextButton"));
		}
	}
}
