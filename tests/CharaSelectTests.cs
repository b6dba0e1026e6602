/*
 * Drives the character select scene as a player would. Open saves the selection and any prefs,
 * loads the scene and lets it run for a second. The tests then feed drags, taps and "send"
 * commands through Run, and read back the saved prefs, the list's y position, the status bar
 * scales and the text that Screen() reports. The list's resting y is always the selected index
 * times 24, so character 5 rests at 120.
 */
using UnityEngine;
using Xunit;

namespace ChalkDashTests
{
	// The character select screen as the example wires it: list, status bars, arrows, unlocking, going on.
	public class CharaSelectTests : GameTest
	{
		// Opens the screen on the saved character chara, with those prefs saved beforehand.
		static void Open(int chara, params (string key, int value)[] prefs)
		{
			// The selection is written before Load, so the scene opens on it instead of on a stale
			// value from an earlier test.
			PlayerPrefs.SetInt("SELECT_CHARA_DATA", chara);
			foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
			Load("CharaSelect");
			EngineHost.RunSeconds(1);
		}

		// Drags the list up by dy pixels over the list, holds, lets go.
		static void Drag(int dy, bool hold = true)
		{
			// y 375 is over the list. A positive dy moves the pointer down the screen, which drags
			// the list up towards later characters.
			Run("mouse down 300 375", "mouse move 300 " + (375 + dy));
			// Resting 0.2 s before the release leaves no speed for a fling; hold: false lets go at
			// once, which the fling case relies on.
			if (hold) Run("wait 0.2");
			// Two seconds let any glide finish and the list settle on a frame before the asserts
			// read it.
			Run("mouse up 300 " + (375 + dy), "wait 2");
		}

		static CharaFrame Frame(int no) { return EngineHost.Find("CharaFrame" + no).GetComponent<CharaFrame>(); }

		static float ListY { get { return EngineHost.Find("CharaList").transform.localPosition.y; } }

		static int Pref(string key) { return PlayerPrefs.GetInt(key, 0); }

		static float[] Bars()
		{
			float[] bars = new float[3];
			string[] names = { "StatusSpeed", "StatusEconomical", "StatusWeight" };
			// Each bar's fill is read as the x scale of its StatusBarController's bar.
			for (int i = 0; i < 3; i++) bars[i] = EngineHost.Find(names[i]).GetComponent<StatusBarController>().bar.scale.x;
			return bars;
		}

		static void AssertBarsShow(int chara)
		{
			CharaStatus.CHARA_STATUS s = CharaStatus.StatusTable[chara];
			// Each bar is expected to show its stat over 15, for example a stat of 6 gives 0.4;
			// the arrays must match exactly.
			Assert.Equal(new[] { s.speed / 15f, s.economical / 15f, s.weight / 15f }, Bars());
		}

		[Fact]
		public void OpensOnTheSavedCharacterAndDraggingSelectsTheNext()
		{
			Open(5);
			Assert.Equal(5 * 24f, ListY);
			AssertBarsShow(5);
			Assert.True(Frame(5).UnlockBt.activeSelf);

			// 168 pixels is enough to move exactly one frame: from 5 to 6, so the list goes from
			// 120 to 144.
			Drag(7 * 24);
			Assert.Equal(6, Pref("SELECT_CHARA_DATA"));
			Assert.Equal(6 * 24f, ListY);
			AssertBarsShow(6);
			// Only the selected frame shows its unlock button.
			Assert.False(Frame(5).UnlockBt.activeSelf);
			Assert.True(Frame(6).UnlockBt.activeSelf);
		}

		[Fact]
		public void ListComesToRestOnTheSelectedFrame()
		{
			// not far enough for the next frame: back to this one
			Open(5);
			// 60 pixels falls short of the next frame, so the list springs back to 120.
			Drag(60);
			Assert.Equal(5, Pref("SELECT_CHARA_DATA"));
			Assert.Equal(5 * 24f, ListY);

			// a fling glides over several frames and stops on the last it reached
			Drag(125, hold: false);
			int chara = Pref("SELECT_CHARA_DATA");
			// A fling may travel any distance up to the last frame, 16, but must land exactly on a
			// frame.
			Assert.InRange(chara, 8, 16);
			Assert.Equal(chara * 24f, ListY);
			AssertBarsShow(chara);

			// pulled past the first frame: back to it
			Drag(-3000);
			Assert.Equal(0, Pref("SELECT_CHARA_DATA"));
			Assert.Equal(0f, ListY);
		}

		[Fact]
		public void ArrowsHideAtTheEndsAndTheUpOneIsRedOnTheFirstFreeCharacter()
		{
			Open(0);
			// At the first character the up arrow is hidden and its collider is off, so it can't
			// be tapped either.
			Assert.DoesNotContain("ArrowUp:", Screen());
			Assert.False(EngineHost.Find("ArrowUp").GetComponent<Collider>().enabled);
			Assert.Contains("ArrowDown:", Screen());

			Open(16);
			Assert.Contains("ArrowUp:", Screen());
			Assert.DoesNotContain("ArrowDown:", Screen());
			Assert.Equal(Color.white, EngineHost.Find("ArrowUp").GetComponent<tk2dSprite>().color);

			Open(4);
			Assert.Equal(Color.red, EngineHost.Find("ArrowUp").GetComponent<tk2dSprite>().color);
		}

		[Fact]
		public void LockedCharactersShowTheirPriceInPointsOrStars()
		{
			// CHARA_UNLOCK_3 belongs to frame 6, so frame 6 shows its name and no price, while
			// locked frames 5 and 0 show prices.
			Open(4, ("CHARA_UNLOCK_3", 1));
			string screen = Screen();
			Assert.Contains("Price5: 400P", screen);
			Assert.Contains("Price0: 120K", screen);
			Assert.DoesNotContain("Name5:", screen);
			Assert.Contains("Name4: 白棒さん", screen);
			Assert.Contains("Name6: 自転車さん", screen);
			Assert.DoesNotContain("Price6:", screen);
		}

		[Fact]
		public void UnlockingByPointsTakesThemAndStaysUnlocked()
		{
			// 500 points minus frame 5's price of 400 leaves 100; frame 5's unlock key is
			// CHARA_UNLOCK_2.
			Open(5, ("GAME_PLAY_POINT", 500));
			Run("send CharaFrame5 ButtonDown");
			Assert.Equal(100, Pref("GAME_PLAY_POINT"));
			Assert.Equal(1, Pref("CHARA_UNLOCK_2"));
			Assert.True(Frame(5).StartBt.activeSelf);
			Assert.False(Frame(5).UnlockBt.activeSelf);
			Assert.DoesNotContain("Price5:", Screen());
			Assert.True(EngineHost.Find("UnlockEffect5").GetComponent<ParticleSystem>().isPlaying);
			Assert.True(Logged("Play SE_CHARA_OPEN"));

			// Reloading checks that the unlock persists through PlayerPrefs and not just in the
			// live scene.
			Load("CharaSelect");
			Assert.Contains("Name5: 三輪車さん", Screen());
			Assert.False(Frame(5).Lockflg);
		}

		[Fact]
		public void UnlockingByStarsCountsTheStarsOfEveryStage()
		{
			// 10 stages with 3 stars: 30, the price of chara 3; a stale total is counted again
			var prefs = new (string, int)[11];
			// For i from 0 to 9 this writes DEFINE_STAR_1_1 up to DEFINE_STAR_10_2, each worth 3
			// stars, for a total of 30.
			for (int i = 0; i < 10; i++) prefs[i] = ("DEFINE_STAR_" + (i + 1) + "_" + (i % 8 + 1), 3);
			// A stale total of 200 is seeded so the test can show the screen recounts rather than
			// trusting it: after the tap it reads 30.
			prefs[10] = ("DEFINE_STAR_ALL", 200);
			Open(2, prefs);
			Run("send CharaFrame2 ButtonDown");
			Assert.Equal(0, Pref("CHARA_UNLOCK_EX2"));
			Assert.Equal(30, Pref("DEFINE_STAR_ALL"));

			Drag(7 * 24);
			// A plain tap is needed after the drag before the button reacts, as
			// TapThatEndsADragDoesNothing shows.
			Run("mouse down 300 375", "mouse up 300 375", "send CharaFrame3 ButtonDown");
			Assert.Equal(1, Pref("CHARA_UNLOCK_EX1"));
			Assert.False(Frame(3).Lockflg);
		}

		[Fact]
		public void WithoutEnoughPointsOrOnTheComingFrameNothingChanges()
		{
			// 799 points fall short of frame 6's price, so nothing is spent or unlocked.
			Open(6, ("GAME_PLAY_POINT", 799));
			Run("send CharaFrame6 ButtonDown");
			Assert.Equal(799, Pref("GAME_PLAY_POINT"));
			Assert.Equal(0, Pref("CHARA_UNLOCK_3"));
			Assert.True(Frame(6).Lockflg);
			Assert.True(Frame(6).UnlockBt.activeSelf);

			// the last frame is still to come: no buttons, its price of 0P unlocks nothing
			Open(16);
			Assert.False(Frame(16).UnlockBt.activeSelf);
			// Waiting a second gives any scene change time to happen, so staying on CharaSelect is
			// a real result.
			Run("send CharaFrame16 ButtonDown", "wait 1");
			Assert.Equal(0, Pref("CHARA_UNLOCK_13"));
			Assert.Equal("CharaSelect", EngineHost.LoadedScene);
		}

		[Fact]
		public void TapThatEndsADragDoesNothing()
		{
			Open(5, ("GAME_PLAY_POINT", 500));
			// After a drag, the first ButtonDown is ignored and the 500 points stay.
			Drag(60);
			Run("send CharaFrame5 ButtonDown");
			Assert.Equal(500, Pref("GAME_PLAY_POINT"));

			// A tap with no movement re-arms the buttons, and the next ButtonDown then spends 400.
			Run("mouse down 300 375", "mouse up 300 375", "send CharaFrame5 ButtonDown");
			Assert.Equal(100, Pref("GAME_PLAY_POINT"));
		}

		[Fact]
		public void TappingAnUnlockedCharacterGoesOnToStageSelect()
		{
			Open(4);
			// With frame 4 selected, a tap on frame 3 leaves the scene where it is.
			Run("send CharaFrame3 ButtonDown", "wait 1");
			Assert.Equal("CharaSelect", EngineHost.LoadedScene);

			Run("send CharaFrame4 ButtonDown");
			// The select sound plays at once; the scene switch follows within a second, with the
			// selection saved.
			Assert.True(Logged("Play SE_CHARA_SELECT"));
			Run("wait 1");
			Assert.Equal("StageSelect", EngineHost.LoadedScene);
			Assert.Equal(4, Pref("SELECT_CHARA_DATA"));
		}
	}
}
