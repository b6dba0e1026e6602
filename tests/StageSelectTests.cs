/*
 * Exercises the stage-select scene through the GameTest harness. Each test seeds PlayerPrefs,
 * loads the scene, drives it with scripted "send" and "wait" commands, and then checks prefs,
 * object positions, active flags and screen text. Prefs are always written before loading, because
 * later assertions show the scene acting on them, for example SELECT_AREA and
 * SELECT_STAGE_WORLD_FLG deciding which map opens. Walker progress is read through
 * SelectChara.index, and where the walker stands is read through AssertStandsOn. The bonus tests
 * replace the BonusTime schedule after load and build it from the current clock.
 */
using System;
using System.Linq;
using ChalkDashExample;
using UnityEngine;
using Xunit;

namespace ChalkDashTests
{
	// StageSelect: world map, area map, endless and bonus, clear direction, star totals.
	public class StageSelectTests : GameTest
	{
		static T Get<T>(string name) where T : Component { return EngineHost.Find(name).GetComponent<T>(); }

		/// <summary>
		/// Re-read on every access, so after a reload it returns the new scene's controller.
		/// </summary>
		static StageSelect Select { get { return Get<StageSelect>("StageSelect"); } }

		// Stages cleared and their opening already seen.
		static void Cleared(params string[] keys)
		{
			foreach (string k in keys) { PlayerPrefs.SetInt(k, 1); PlayerPrefs.SetInt(k + "_WORK", 1); }
		}

		// The scene slides in for 0.7 s before taps land where they should.
		static void LoadStageSelect()
		{
			Load("StageSelect");
			// 0.8 s leaves a 0.1 s margin past the 0.7 s slide-in.
			Run("wait 0.8");
		}

		// The walker stands on a spot: 1 left of it, 3 above.
		static void AssertStandsOn(string walker, string spot)
		{
			// Example: a spot at (4, -2) must hold the walker at (3, 1). Both axes are compared to
			// 3 decimal places.
			Vector3 w = EngineHost.Find(walker).transform.position, s = EngineHost.Find(spot).transform.position;
			Assert.Equal(s.x - 1f, w.x, 3);
			Assert.Equal(s.y + 3f, w.y, 3);
		}

		// Opens area a's map as left there (SELECT_STAGE_WORLD_FLG 0), the walker on stage s.
		static void LoadInArea(int a, int s)
		{
			PlayerPrefs.SetInt("SELECT_STAGE_WORLD_FLG", 0);
			PlayerPrefs.SetInt("SELECT_AREA", a);
			PlayerPrefs.SetInt("SELECT_STAGE", s);
			LoadStageSelect();
		}

		[Fact]
		public void WorldMap_WalksToOpenArea_LockedStays_TapOnItsAreaEnters()
		{
			// With only 1-8 cleared, area 2 is open and area 3 is locked, so the walker keeps
			// index 0 on AreaCheck1.
			Cleared("DEFINE_CLEAR_1_8");
			LoadStageSelect();
			Run("send SelectWorld ClickArea3", "wait 2");
			Assert.Equal(0, Get<SelectChara>("WorldChara").index);
			AssertStandsOn("WorldChara", "AreaCheck1");

			// The first tap on an open area walks there and saves SELECT_AREA. Only a second tap
			// on the same area enters it.
			Run("send SelectWorld ClickArea2", "wait 1");
			Assert.Equal(1, Get<SelectChara>("WorldChara").index);
			Assert.Equal(2, PlayerPrefs.GetInt("SELECT_AREA"));
			AssertStandsOn("WorldChara", "AreaCheck2");

			Run("send SelectWorld ClickArea2", "wait 1");
			Assert.Equal(StageSelect.STATE_AREA, Select.State);
			Assert.True(EngineHost.Find("Area2").activeSelf);
			Assert.False(EngineHost.Find("SelectWorld").activeSelf);
			Assert.Equal(0, PlayerPrefs.GetInt("SELECT_STAGE_WORLD_FLG"));
		}

		[Fact]
		public void WorldArrows_SlideBetweenWorlds_AndSaveIt()
		{
			LoadStageSelect();
			// Each arrow both stores NowWorld and slides the controller, here to x = -133.4 and
			// back to 0.
			Run("send WorldController RightArrowButton", "wait 1");
			Assert.Equal("AnoWorld", PlayerPrefs.GetString("NowWorld"));
			Assert.Equal(-133.4f, EngineHost.Find("WorldController").transform.localPosition.x, 3);
			Run("send WorldController LeftArrowButton", "wait 1");
			Assert.Equal("DefWorld", PlayerPrefs.GetString("NowWorld"));
			Assert.Equal(0f, EngineHost.Find("WorldController").transform.localPosition.x, 3);
		}

		[Fact]
		public void WorldReturn_GoesToCharaSelect()
		{
			LoadStageSelect();
			Run("send StageSelect ClickReturn", "wait 1");
			Assert.True(Logged("LoadLevel CharaSelect"));
		}

		[Fact]
		public void AreaMap_LockedStageStays_OpenOneShowsItsData_CurrentOneStarts()
		{
			// Only 1-1 is cleared, so stage 2 is open and stage 3 stays locked. The 450 seeded for
			// 1-2 is what its data panel must show.
			Cleared("DEFINE_CLEAR_1_1");
			PlayerPrefs.SetInt("DEFINE_SCORE_1_2", 450);
			LoadInArea(1, 1);
			Run("send Area1 ClickStage3", "wait 1");
			Assert.Equal(0, Get<SelectChara>("AreaChara").index);

			// The first tap walks and fills the panel, and 450 rates one star here. The second
			// tap, on the stage already stood on, starts the game with area and stage saved.
			Run("send Area1 ClickStage2", "wait 1");
			AssertStandsOn("AreaChara", "Stage2");
			Assert.Contains("StageNum: 2", Screen());
			Assert.Contains("HighScore: 450", Screen());
			Assert.Contains("StageStar: sprite star_1", Screen());
			Assert.False(Logged("LoadLevel"));

			Run("send Area1 ClickStage2", "wait 1");
			Assert.True(Logged("LoadLevel GameScene"));
			Assert.Equal(1, PlayerPrefs.GetInt("SELECT_AREA"));
			Assert.Equal(2, PlayerPrefs.GetInt("SELECT_STAGE"));
		}

		[Fact]
		public void AreaReturn_BackToWorld_AndStageSelectReopensTheAreaLastUsed()
		{
			Cleared("DEFINE_CLEAR_1_8");
			LoadStageSelect();
			// Walks to area 2 and enters it, then reloads without the slide-in wait: the saved
			// prefs alone make the scene reopen on Area2.
			Run("send SelectWorld ClickArea2", "wait 1", "send SelectWorld ClickArea2", "wait 1");
			Load("StageSelect");
			Assert.Equal(StageSelect.STATE_AREA, Select.State);
			Assert.True(EngineHost.Find("Area2").activeSelf);
			Assert.False(EngineHost.Find("SelectWorld").activeSelf);

			Run("send Area2 ClickReturn", "wait 1");
			Assert.Equal(StageSelect.STATE_WORLD, Select.State);
			Assert.True(EngineHost.Find("SelectWorld").activeSelf);
			Assert.False(EngineHost.Find("Area2").activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("SELECT_STAGE_WORLD_FLG"));
		}

		[Fact]
		public void Endless_TeleportsThere_ShowsHighScore_InStarts()
		{
			PlayerPrefs.SetInt("ENDLESS_HIGHSCORE", 4321);
			LoadStageSelect();
			// The endless high score stays off screen until the walker is on the endless spot.
			Assert.DoesNotContain("4321", Screen());
			// Endless is reached by teleport: the warp object and sound start at once, and area 11
			// is saved before the 1.2 s arrival.
			Run("send SelectWorld ClickEndlessArea");
			Assert.True(EngineHost.Find("TeleportFrom").activeSelf);
			Assert.True(Logged("Play SE_WARP"));
			Assert.Equal(11, PlayerPrefs.GetInt("SELECT_AREA"));
			Run("wait 1.2");
			AssertStandsOn("WorldChara", "EndlessArea");
			Assert.Contains("EndlessHighScoreText: 4321", Screen());
			// an area not yet open stays shut from here too
			Run("send SelectWorld ClickArea3", "wait 1.2");
			Assert.Equal(11, PlayerPrefs.GetInt("SELECT_AREA"));
			AssertStandsOn("WorldChara", "EndlessArea");

			// From the endless spot the In button starts a game directly.
			Run("send SelectWorld ClickInBt", "wait 1");
			Assert.True(Logged("LoadLevel GameScene"));
		}

		// Loads StageSelect with the bonus sea open for an hour from each of the given times of day only.
		static void LoadWithBonus(params DateTime[] starts)
		{
			EngineHost.LoadScene("StageSelect");
			// Only hour and minute are kept, so each DateTime's date plays no part in the
			// schedule.
			Scenes.Set(Get<BonusTime>("BonusTime"), "bonusHourList", starts.Select(t => t.Hour).ToArray());
			Scenes.Set(Get<BonusTime>("BonusTime"), "bonusMinuteList", starts.Select(t => t.Minute).ToArray());
			// BonusTime is read after the 1.1 s wait, by which time it has seen only the test
			// times.
			Run("wait 1.1");
		}

		[Fact]
		public void Bonus_OutsideBonusTime_DialogShowsNextHours_CloseHides()
		{
			// Two hours ahead, wrapped at midnight (at 22:xx, next is 0), so the one slot never
			// covers the current hour.
			int next = (DateTime.Now.Hour + 2) % 24;
			LoadWithBonus(DateTime.Today.AddHours(next));
			Run("send SelectWorld ClickBonusArea", "wait 1.2");
			// Walking to the bonus spot saves area 12 even while bonus time is off.
			Assert.Equal(12, PlayerPrefs.GetInt("SELECT_AREA"));
			AssertStandsOn("WorldChara", "BonusArea");

			// Outside the hour the In button loads nothing and opens the dialog, which shows the
			// slot as two-digit hours.
			Run("send SelectWorld ClickInBt", "wait 1");
			Assert.False(Logged("LoadLevel"));
			Assert.Contains(string.Format("BonusDialogTime: {0:D2}:00〜{1:D2}:00", next, next + 1), Screen());
			Run("send BonusDialog Close", "wait 1");
			Assert.False(EngineHost.Find("BonusDialogFrame").activeSelf);
		}

		[Fact]
		public void Bonus_InBonusTime_Starts()
		{
			// With area 12 already saved, ClickInBt acts on the bonus sea without a walk first.
			PlayerPrefs.SetInt("SELECT_AREA", 12);
			// A slot starting at the top of the current hour covers now.
			LoadWithBonus(DateTime.Today.AddHours(DateTime.Now.Hour));
			Assert.True(Get<BonusTime>("BonusTime").bonusFlg);
			Run("send SelectWorld ClickInBt", "wait 1");
			Assert.True(Logged("LoadLevel GameScene"));
		}

		[Fact]
		public void Bonus_RunsItsWholeHour_ClockCountsToTheNearestOne()
		{
			DateTime now = DateTime.Now;
			if (now.Hour < 2 || now.Minute == 59) return;	// the times below must fall on today

			// begun in the last hour at :59, so still on past the hour
			LoadWithBonus(now.AddMinutes(-now.Minute - 1));
			Assert.True(Get<BonusTime>("BonusTime").bonusFlg);
			Assert.Contains("BonusHour: 00", Screen());

			// one taken today (next in 99 days), one over an hour ago (next tomorrow)
			DateTime taken = now.AddHours(-2), over = now.AddHours(-1);
			PlayerPrefs.SetString("DEFINE_BONUS_LAST", taken.AddMinutes(10).ToString());
			LoadWithBonus(taken, over);
			Assert.False(Get<BonusTime>("BonusTime").bonusFlg);
			Assert.Equal(over.Hour, Get<BonusTime>("BonusTime").nextHour);
			Assert.Contains("BonusHour: 22", Screen());
		}

		[Fact]
		public void ClearDirection_NewClear_OpensNextStage_AndWalksThere_OnlyOnce()
		{
			PlayerPrefs.SetInt("DEFINE_CLEAR_1_1", 1);
			LoadInArea(1, 1);
			// Stage 2's button stays hidden until the direction reveals it within 4 s.
			Assert.False(EngineHost.Find("Stage2Bt").activeSelf);
			Run("wait 4");
			Assert.True(EngineHost.Find("Stage2Bt").activeSelf);
			Assert.Equal(2, PlayerPrefs.GetInt("SELECT_STAGE"));
			Assert.Equal(1, PlayerPrefs.GetInt("DEFINE_CLEAR_1_1_WORK"));
			AssertStandsOn("AreaChara", "Stage2");

			// Seen once: the next visit plays nothing.
			LoadInArea(1, 1);
			Run("wait 4");
			Assert.Equal(0, Get<SelectChara>("AreaChara").index);
		}

		[Fact]
		public void ClearDirection_Stage8_OpensNextArea_WithNewAreaDialog()
		{
			PlayerPrefs.SetInt("DEFINE_CLEAR_1_8", 1);
			LoadInArea(1, 8);
			// A clear of stage 8 opens on the world map even though flag 0 asks for the area map,
			// with the new-area dialog naming area 2.
			Assert.Equal(StageSelect.STATE_WORLD, Select.State);
			Assert.Contains("NewAreaNum: 2", Screen());
			Run("wait 4");
			Assert.Equal(2, PlayerPrefs.GetInt("SELECT_AREA"));
			AssertStandsOn("WorldChara", "AreaCheck2");
			Run("send NewAreaDialog Close", "wait 1");
			Assert.False(EngineHost.Find("NewAreaFrame").activeSelf);
		}

		[Fact]
		public void ClearDirection_Area5_SlidesToTheOtherWorld()
		{
			// Areas 1 to 4 count as cleared and seen, so only 5-8 is new. Area 6 lies in AnoWorld,
			// so the map slides there before the walker moves.
			Cleared("DEFINE_CLEAR_4_8");
			PlayerPrefs.SetInt("DEFINE_CLEAR_5_8", 1);
			LoadInArea(5, 8);
			Run("wait 4");
			Assert.Equal("AnoWorld", PlayerPrefs.GetString("NowWorld"));
			Assert.Equal(6, PlayerPrefs.GetInt("SELECT_AREA"));
			AssertStandsOn("WorldChara", "AreaCheck6");
			// Closing the dialog and tapping the area the walker stands on enters area 6 at once.
			Run("send NewAreaDialog Close", "send SelectWorld ClickArea6", "wait 1");
			Assert.True(EngineHost.Find("Area6").activeSelf);
		}

		[Fact]
		public void StarTotals_RecomputedFromScores_ShownOnStagesAndData()
		{
			// Stars are rated from scores on load and overwrite stored values: 1-2's stored 3
			// drops to 1 from its 450, and area 6 is rated although none of its stages is cleared.
			Cleared("DEFINE_CLEAR_1_1");
			PlayerPrefs.SetInt("DEFINE_SCORE_1_1", 72);
			PlayerPrefs.SetInt("DEFINE_SCORE_1_2", 450);
			PlayerPrefs.SetInt("DEFINE_STAR_1_2", 3);
			PlayerPrefs.SetInt("DEFINE_SCORE_6_1", 451);
			LoadInArea(1, 1);
			Assert.Equal(3, PlayerPrefs.GetInt("DEFINE_STAR_1_1"));
			Assert.Equal(3, PlayerPrefs.GetInt("DEFINE_STAR_6_1"));
			Assert.Equal(1, PlayerPrefs.GetInt("DEFINE_STAR_1_2"));
			// The mini star sprite belongs to the stage button and the full star to the data panel
			// for the current stage 1.
			Assert.Contains("Stage1Star: sprite star_mini_3", Screen());
			Assert.Contains("StageStar: sprite star_3", Screen());
		}
	}
}
