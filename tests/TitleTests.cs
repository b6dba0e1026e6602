/*
 * Tests the title scene through the GameTest harness, using scripted input with the Log, screen
 * lines and PlayerPrefs as the observable output. EngineHost.Platform and Language choose which
 * branch runs, for example iPhone quitting on the back key where the default platform shows the
 * exit dialog. Several tests load Title repeatedly to check what carries across loads, such as the
 * sound flags and the SELECT_CHARA_DATA upgrade. Count and Pages read the whole Log and screen, so
 * they include earlier loads within a test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ChalkDashTests
{
	public class TitleTests : GameTest
	{
		/// <summary>
		/// Matches anywhere in a line, so prefixed lines such as "GameCenter: leaderboard 0 shown"
		/// count too.
		/// </summary>
		static int Count(string text) { return Log.Count(l => l.Contains(text)); }

		// The help pages shown, e.g. "2".
		static string Pages() { return string.Concat(EngineHost.ScreenLines().Where(l => l.Contains("help_page_")).Select(l => l.Substring(l.Length - 1))); }

		[Fact]
		public void StartFadesOutAndLoadsCharaSelect()
		{
			Load("Title");
			Run("wait 1");
			// two taps in one frame: the second is ignored while fading
			EngineHost.Send("Title", "ClickStart");
			Run("send Title ClickStart", "wait 0.2");
			// At 0.2 s the fade is partway, with alpha strictly between 0 and 1 and the scene not
			// yet changed.
			float a = EngineHost.Find("FadeSprite").GetComponent<tk2dSprite>().color.a;
			Assert.True(a > 0f && a < 1f);
			Assert.Equal("Title", EngineHost.LoadedScene);
			Run("wait 2");
			Assert.True(Logged("LoadLevel CharaSelect"));
			Assert.Equal("CharaSelect", EngineHost.LoadedScene);
			Assert.Equal(1, Count("LoadLevel"));
		}

		[Fact]
		public void CommandWithAMistypedNumberPrintsItsUsage()
		{
			Load("Title");
			// "1O" holds a letter O and "1.5s" a unit, so both commands fail to parse and Run
			// returns both usage lines. Stripping CR makes the check independent of the line
			// ending.
			Assert.Equal("usage: mouse down|move|up <x> <y>\nusage: wait <seconds>\n", Run("mouse down 1O 20", "wait 1.5s").Replace("\r", ""));
		}

		[Fact]
		public void StartUpPlaysBgmShowsBackgroundAndUpgradesOnce()
		{
			// Each of the six loads sees the prefs left by the one before, so the array records
			// the new mark as SELECT_CHARA_DATA moves from 1 to 5.
			PlayerPrefs.SetInt("SELECT_CHARA_DATA", 1);
			var newMark = new bool[6];
			for (int i = 0; i < newMark.Length; i++)
			{
				Load("Title");
				newMark[i] = EngineHost.Find("SchoolSeriesCheck").activeSelf;
			}
			Assert.Equal(new[] { true, false, false, false, false, true }, newMark);
			Assert.Equal(5, PlayerPrefs.GetInt("SELECT_CHARA_DATA"));
			// Title BGM starts once over six loads, while the ad lines appear on every load.
			Assert.Equal(1, Count("Play BGM_TITLE"));
			Assert.Equal(6, Count("Ad: interstitial TITLE"));
			Assert.Equal(6, Count("Ad: banner CENTER shown"));
			// GetComponentsInChildren includes the parent itself, so a length of 2 means exactly
			// one spawned background.
			Transform[] bg = EngineHost.Find("BackGroundParent").GetComponentsInChildren<Transform>();
			Assert.Equal(2, bg.Length);
			Assert.Matches(@"^BackGround\d\(Clone\)$", bg[1].name);
		}

		[Fact]
		public void HelpPagesTabsNextWrapsAndCloses()
		{
			Load("Title");
			Run("send Title ClickHelpScene", "wait 0.5");
			Assert.Equal("0", Pages());
			Assert.True(Logged("Ad: banner hidden"));
			Run("send HelpScene ClickPage3");
			Assert.Equal("3", Pages());
			// Two Next taps from page 3 land on 1, which needs a wrap back to the first page.
			Run("send HelpScene ClickNextPage", "send HelpScene ClickNextPage");
			Assert.Equal("1", Pages());
			Run("send HelpScene Close", "wait 0.5");
			Assert.False(EngineHost.Find("HelpFrame").activeSelf);
			Assert.Equal("", Pages());
			// 戻るキー: help closes, no exit prompt
			Run("send Title ClickHelpScene", "wait 0.5", "send HelpScene ClickPage2", "key Escape", "wait 0.5");
			Assert.False(EngineHost.Find("HelpFrame").activeSelf);
			Assert.False(Logged("Ad: exit prompt"));
			Assert.Equal(3, Count("Ad: banner CENTER shown"));
		}

		[Fact]
		public void SoundButtonTurnsSoundOffAndOn()
		{
			Load("Title");
			Run("send SoundBt ClickSoundBt");
			// One button clears both the BGM and the SE flag.
			Assert.Equal(0, PlayerPrefs.GetInt(AudioManager.PREF_BGM_FLG));
			Assert.Equal(0, PlayerPrefs.GetInt(AudioManager.PREF_SE_FLG));
			Assert.True(Logged("Stop BGM_TITLE"));
			Assert.Contains("SoundBt: sprite sound_Icon_off", Screen());
			// A reload reads the saved flags: the icon stays off and the title BGM is not playing.
			Load("Title");
			Assert.Contains("SoundBt: sprite sound_Icon_off", Screen());
			Assert.False(AudioManager.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.TITLE));
			Run("send SoundBt ClickSoundBt");
			Assert.Equal(1, PlayerPrefs.GetInt(AudioManager.PREF_BGM_FLG));
			Assert.Equal(1, PlayerPrefs.GetInt(AudioManager.PREF_SE_FLG));
			Assert.True(AudioManager.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.TITLE));
			// The trailing newline separates the on icon from sound_Icon_off, which starts with
			// the same text.
			Assert.Contains("SoundBt: sprite sound_Icon\n", Screen());
		}

		[Fact]
		public void TipsChangeEvery10SecondsAndPlayCountShows()
		{
			// The play count is stored as a string pref.
			PlayerPrefs.SetString("DEFINE_PLAY_COUNT", "12");
			Load("Title");
			TextMesh tip = EngineHost.Find("TipsTitle").GetComponent<TextMesh>();
			string first = tip.text;
			Assert.StartsWith("Tips その", first);
			Assert.Equal("12回", EngineHost.Find("PlayCountText").GetComponent<TextMesh>().text);
			// No change at 9.8 s and a change by 10.2 s bracket the 10 s interval.
			Run("wait 9.8");
			Assert.Equal(first, tip.text);
			Run("wait 0.4");
			Assert.NotEqual(first, tip.text);
			Assert.Equal("Tips その" + (EngineHost.Find("Tips").GetComponent<Tips>().random + 1), tip.text);
			// Both the host language and Define.Language are reset before reloading. In English
			// the count has no suffix and the logo swaps.
			EngineHost.Language = SystemLanguage.English;
			Define.Language = string.Empty;
			Load("Title");
			Assert.Equal("12", EngineHost.Find("PlayCountText").GetComponent<TextMesh>().text);
			Assert.Contains("TitleLogo: sprite title_logo_english", Screen());
		}

		[Fact]
		public void ShareOpensEscapedTextWithStoreOfPlatform()
		{
			Load("Title");
			Run("send Title ClickTwitter", "send Title ClickLine", "send Title ClickLormerio");
			// Substring(8) drops "OpenURL ", leaving the bare addresses in click order.
			string[] urls = Log.Where(l => l.StartsWith("OpenURL ")).Select(l => l.Substring(8)).ToArray();
			string text = "「チョークダッシュDX」チョークを使って棒人間を操れ！ https://play.google.com/store/apps/details?id=com.example.chalkdashdx 文房具系アプリでおなじみのLORMERIO！ホームページもチェック！ http://studio.example";
			Assert.StartsWith("http://twitter.com/intent/tweet?text=", urls[0]);
			// 37 and 33 are the lengths of the two share prefixes checked above. '+' becomes a
			// space before unescaping, since query encoding may write spaces that way.
			Assert.Equal(text, Uri.UnescapeDataString(urls[0].Substring(37).Replace('+', ' ')));
			Assert.StartsWith("http://line.naver.jp/R/msg/text/?", urls[1]);
			Assert.Equal(text, Uri.UnescapeDataString(urls[1].Substring(33).Replace('+', ' ')));
			Assert.Equal("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID", urls[2]);
			EngineHost.Platform = RuntimePlatform.IPhonePlayer;
			Run("send Title ClickLine", "send Title ClickLormerio");
			// Reading Log.Count - 3 as the share line depends on exactly two lines following it.
			Assert.Contains("itunes.apple.com%2Fjp%2Fapp%2Fchalkdashdx", Log[Log.Count - 3]);
			Assert.Equal("OpenURL https://itunes.apple.com/jp/artist/example-studio/idYOUR_ARTIST_ID", Log.Last());
		}

		[Fact]
		public void RankingSignsInOnAndroidAndAuthsOnIPhone()
		{
			Load("Title");
			// On the default platform the first ranking tap only signs in, and the leaderboard
			// appears on the second.
			Run("send Title ClickRankingScene");
			Assert.True(Logged("GameCenter: signed in"));
			Assert.False(Logged("leaderboard 0 shown"));
			Run("send Title ClickRankingScene");
			Assert.True(Logged("GameCenter: leaderboard 0 shown"));
			Run("send Title ClickGoogle");
			Assert.Equal(2, Count("GameCenter: signed in"));

			// Reset must clear the Log, because the single leaderboard line counted below excludes
			// the one logged above.
			EngineHost.Reset();
			EngineHost.Platform = RuntimePlatform.IPhonePlayer;
			Load("Title");
			// On iPhone the connection is already made on load, so one tap shows the leaderboard.
			Assert.True(GameCenterManagerCustom.instance.IsConnect());
			Run("send Title ClickRankingScene");
			Assert.Equal(1, Count("leaderboard 0 shown"));
		}

		[Fact]
		public void BackKeyQuitsOnIPhone()
		{
			EngineHost.Platform = RuntimePlatform.IPhonePlayer;
			Load("Title");
			Run("wait 0.2", "key Escape");
			Assert.True(Logged("Quit"));
			Assert.False(Logged("Ad: exit prompt"));
		}

		[Fact]
		public void BackKeyShowsExitDialogWithRandomAdOnAndroid()
		{
			Load("Title");
			Run("wait 0.2", "key Escape");
			GameObject anchor = EngineHost.Find("DialogAnchor");
			Assert.True(anchor.activeSelf);
			var dialog = EngineHost.Find("AppQuitDialog").GetComponent<AppQuitDialog>();
			// The index of the displayed texture in adTex picks the matching adUrl, so the check
			// holds whichever ad was drawn.
			int ad = Array.IndexOf((Texture[])ChalkDashExample.Scenes.Get(dialog, "adTex"), EngineHost.Find("AdImage").GetComponent<RawImage>().texture);
			Run("send AppQuitDialog ClickAdBtn");
			Assert.Equal("OpenURL " + ((string[])ChalkDashExample.Scenes.Get(dialog, "adUrl"))[ad], Log.Last());
			// within 0.1 s of showing the back key is ignored
			Run("key Escape");
			Assert.True(anchor.activeSelf);
			// the back key hides it, and its release does not show it again
			Run("wait 0.2", "key Escape");
			Assert.False(anchor.activeSelf);
			// Another back key followed by Cancel leaves the dialog hidden, and nothing quits.
			Run("wait 0.2", "key Escape", "wait 0.2", "send AppQuitDialog ClickCancelBtn");
			Assert.False(anchor.activeSelf);
			Assert.False(Logged("Quit"));
			Run("send AppQuitDialog ClickAppQuitBtn");
			Assert.Equal("Quit", Log.Last());
		}
	}
}
