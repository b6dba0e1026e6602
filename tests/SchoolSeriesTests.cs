/*
 * Walks the app-list scene opened from the title: six panels appear after a delay, each link
 * button logs a store URL with a language parameter, and return goes back to Title.
 */
using UnityEngine;
using Xunit;

namespace ChalkDashTests
{
	public class SchoolSeriesTests : GameTest
	{
		[Fact]
		public void PanelsAppearLinksOpenStoreAndReturnGoesToTitle()
		{
			Load("Title");
			Run("send Title ClickSchoolSeries", "wait 1");
			Assert.Equal("SchoolSeries", EngineHost.LoadedScene);
			// Just after loading no panel is shown; two seconds later all six are.
			Assert.DoesNotContain("AppPanel5", Screen());
			Run("wait 2");
			for (int i = 0; i < 6; i++) Assert.Contains("AppPanel" + i + ": sprite", Screen());
			Run("send SchoolSeries ClickLinkButton0");
			// The URL is the next-to-last log line, not the last.
			Assert.Equal("OpenURL market://details?id=jp.co.dravito.lormerio.droperaser&hl=ja", Log[Log.Count - 2]);
			Run("send SchoolSeries ClickLinkButton4", "send SchoolSeries ClickLinkButton5");
			Assert.True(Logged("OpenURL market://details?id=com.lormerio.chalkdashdx&hl=jp"));
			Assert.True(Logged("OpenURL market://details?id=jp.co.dravito.lormerio.pleaselendtome&hl=ja"));
			Run("send SchoolSeries ClickReturnBtn", "wait 1");
			Assert.Equal("Title", EngineHost.LoadedScene);

			// Not Japanese: the store page in English.
			EngineHost.Language = SystemLanguage.English;
			// Cleared again so English is read on the next load, and the link carries the English
			// language parameter.
			Define.Language = string.Empty;
			Load("SchoolSeries");
			Run("send SchoolSeries ClickLinkButton2");
			Assert.True(Logged("OpenURL market://details?id=jp.co.dravito.lormerio.golfondesk&hl=en"));
		}
	}
}
