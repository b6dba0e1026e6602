/*
 * Builds the title scene's objects in code and wires them to each other. It makes the TitleBase
 * root with its fade, logo, background choices and school series button, then the help screen,
 * sound button, tips, play count and quit dialog. References are given either by assigning public
 * fields directly or through Set with a member name. Make, Sprite, Text and Set are members of the
 * Scenes class.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ChalkDashExample
{
	public static partial class Scenes
	{
		// Scene "Title": the buttons send their messages to "Title" (TitleBase), "HelpScene", "SoundBt" and "AppQuitDialog".
		static void Title()
		{
			Audio();
			MainCamera();
			var title = Make<TitleBase>("Title");
			title.fade = MakeFade();
			Sprite("TitleLogo", null, "title_logo").gameObject.AddComponent<LocalizationTexture>();

			// 背景: one of the prefabs is put under BackGround at start
			var bg = new GameObject[3];
			for (int i = 0; i < bg.Length; i++)
			{
				// Each index pairs a prefab with a sprite. For example, i = 1 gives prefab
				// BackGround1 showing title_bg_1.
				bg[i] = EngineHost.Prefab("BackGround" + i);
				bg[i].AddComponent<tk2dSprite>().SetSprite("title_bg_" + i);
			}
			// The member name is a string, so if that member is renamed in TitleBase, this string
			// must change with it.
			Set(title, "mBackGround", bg);
			Set(title, "mBackGroundParent", Make("BackGroundParent"));

			// 学校シリーズボタン and its NEW mark
			var school = Sprite("SchoolSeriesButton", null, "school_series_bt").gameObject;
			Set(title, "schoolSeriesButton", school);
			// The NEW mark is a child of the button, and its controller lets its sprite and alpha
			// be changed later.
			Set(title, "schoolSeriesCheck", Sprite("SchoolSeriesCheck", school, "new").gameObject.AddComponent<tk2dSpriteController>());

			// ヘルプ: the pages' images and tabs sit in the frame, which shows only while help is open
			var help = Make<HelpScene>("HelpScene");
			help.frame = Make("HelpFrame", help.gameObject);
			help.helpPage = new HelpPage[4];
			for (int i = 0; i < help.helpPage.Length; i++)
			{
				var page = Make<HelpPage>("HelpPage" + i, help.gameObject);
				page.pageObject = Sprite("HelpPageImage" + i, help.frame, "help_page_" + i).gameObject;
				page.tabObject = Sprite("HelpTab" + i, help.frame, "help_tab_" + i).gameObject;
				// Tabs are 3 units apart in the frame's local space, so tab 2 sits at (6, -4, 0).
				page.tabObject.transform.localPosition = new Vector3(i * 3, -4, 0);
				help.helpPage[i] = page;
			}
			// Hidden only after all pages are built, so the images and tabs made under the frame
			// start hidden with it.
			help.frame.SetActive(false);
			title.helpScene = help;

			var sound = Sprite("SoundBt", null, "sound_Icon");
			// SoundBt gets a controller on the same object as its own icon sprite.
			Set(sound.gameObject.AddComponent<SoundBt>(), "mSprite", sound.gameObject.AddComponent<tk2dSpriteController>());

			var tips = Make<Tips>("Tips");
			// The title text comes first and the body text second.
			tips.text_text = new[] { Text("TipsTitle", tips.gameObject), Text("TipsText", tips.gameObject) };
			tips.title_base = title;

			var count = Make<PlayCount>("PlayCount");
			count.play_title_text = Text("PlayCountTitle", count.gameObject, "プレイ回数");
			count.play_count_text = Text("PlayCountText", count.gameObject);

			// 終了ダイアログ (kept across scenes once made)
			var dialog = Make<AppQuitDialog>("AppQuitDialog");
			var anchor = Make("DialogAnchor", dialog.gameObject);
			Set(dialog, "dialogAnchor", anchor);
			Set(dialog, "adImage", Make<RawImage>("AdImage", anchor));
			// Eight blank 256×256 textures, named ad_0 to ad_7.
			var tex = new Texture[8];
			for (int i = 0; i < tex.Length; i++) tex[i] = new Texture2D(256, 256) { name = "ad_" + i };
			Set(dialog, "adTex", tex);
			// Buttons and labels pair by index, so the two arrays must stay the same length and
			// order.
			string[] buttons = { "AdBtn", "CancelBtn", "AppQuitBtn" }, labels = { "おすすめアプリ", "キャンセル", "終了" };
			var btn = new Button[3];
			var btnText = new Text[3];
			for (int i = 0; i < 3; i++)
			{
				btn[i] = Make<Button>(buttons[i], anchor);
				btnText[i] = Make<Text>(buttons[i] + "Text", btn[i].gameObject);
				btnText[i].text = labels[i];
			}
			Set(dialog, "btnTex", btn);
			Set(dialog, "btnText", btnText);
			// The anchor holds every dialog part, so hiding it makes the dialog start closed.
			anchor.SetActive(false);
		}
	}
}
