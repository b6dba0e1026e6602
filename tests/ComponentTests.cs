/*
 * Tests single game components, each built on a few hand-made objects instead of a full scene,
 * except the StageSelect cases. TimeTest is pointed at a local NistTimeServer or a dead port
 * through the process-wide HTTP proxy, which TimeTestText always restores. The camera tests feed
 * screen sizes to GlobalCameraManager and check the viewport rect and the logged ad sizes. The
 * rest run a few frames or scripted input and read back positions, colours, texts or sprite names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TimeServer;
using UnityEngine;
using Xunit;
using static ChalkDashExample.Scenes;

namespace ChalkDashTests
{
	// The components that scenes and prefabs carry, each on the few objects it needs.
	public class ComponentTests : GameTest
	{
		// TimeTest asks DateTimeNist with the HTTP proxy set to proxy (the request goes nowhere else).
		static string TimeTestText(Uri proxy)
		{
			// DefaultWebProxy is shared by the whole process, so it is put back in finally;
			// otherwise later tests would be sent to a closed port.
			IWebProxy before = WebRequest.DefaultWebProxy;
			WebRequest.DefaultWebProxy = new WebProxy(proxy);
			try
			{
				TimeTest test = Make<TimeTest>("TimeTest");
				test.text = Text("Time", test.gameObject);
				// The test expects the text to be set after one frame, so the request finishes
				// within that frame.
				EngineHost.RunFrames(1);
				return test.text.text;
			}
			finally { WebRequest.DefaultWebProxy = before; }
		}

		[Fact]
		public void TimeTestShowsTheNistTimeThroughTheProxy()
		{
			using (var server = new NistTimeServer())
			{
				string shown = TimeTestText(server.Url);
				DateTime time = DateTime.ParseExact(shown, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
				// The shown local time must lie within 1 second ahead of and 5 seconds behind the
				// clock here.
				Assert.InRange((DateTime.Now - time).TotalSeconds, -1, 5);
				// Through a proxy the request line carries the absolute URI; exactly one request
				// is expected.
				Assert.Equal(new[] { "GET http://nist.time.gov/actualtime.cgi?lzbc=siqm9b HTTP/1.1" }, server.Requests);
			}
		}

		[Fact]
		public void TimeTestShowsErrorWhenTheTimeCannotBeHad()
		{
			// Binding port 0 obtains a free port; stopping the listener leaves it refusing
			// connections.
			var closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			int port = ((IPEndPoint)closed.LocalEndpoint).Port;
			closed.Stop();
			Assert.Equal("Error!!", TimeTestText(new Uri("http://127.0.0.1:" + port + "/")));
			Assert.True(Logged("errres.ResponseUri"));

			// a page without the time
			var page = new TcpListener(IPAddress.Loopback, 0);
			page.Start();
			// Serves one connection: it reads the request headers up to the blank line, then
			// answers 200 with a 13-byte body, "<html></html>", that holds no time.
			var served = new Thread(() =>
			{
				using (TcpClient client = page.AcceptTcpClient())
				{
					NetworkStream stream = client.GetStream();
					var reader = new StreamReader(stream);
					while (!string.IsNullOrEmpty(reader.ReadLine())) { }
					byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 13\r\nConnection: close\r\n\r\n<html></html>");
					stream.Write(answer, 0, answer.Length);
				}
			});
			served.Start();
			Assert.Equal("Error!!", TimeTestText(new Uri("http://127.0.0.1:" + ((IPEndPoint)page.LocalEndpoint).Port + "/")));
			// Join before Stop, so the listener is not closed while the answer is still being
			// written.
			served.Join();
			page.Stop();
		}

		[Fact]
		public void GlobalCameraManagerLetterboxesTheStandardView()
		{
			GlobalCameraManager manager = Make<GlobalCameraManager>("GlobalCameraManager");
			// The anchors at ±6.67 and ±3.75 span 13.34 by 7.5 world units, the window size
			// checked below.
			manager.mLeftBottomAnchor = Make("LeftBottom", manager.gameObject, -6.67f, -3.75f).transform;
			manager.mRightTopAnchor = Make("RightTop", manager.gameObject, 6.67f, 3.75f).transform;
			Camera camera = MainCamera();

			// 横長の画面: 1334x750 のまま左右に帯
			GlobalCameraManager.Instance.SetInit(2001, 750);
			GlobalCameraManager.Instance.SetCameraGlobalRect(camera);
			Assert.Equal(1f / 6, camera.rect.x, 3);
			Assert.Equal(0f, camera.rect.y, 3);
			Assert.Equal(2f / 3, camera.rect.width, 3);
			Assert.Equal(1f, camera.rect.height, 3);
			Assert.True(Logged("Ad: game screen width 1334"));
			Assert.True(Logged("Ad: game screen height 750"));

			// 二度目の初期化は無視
			manager.SetInit(667, 750);
			Assert.Equal(camera.rect.x, manager.GetGlobalRect().x, 3);
			Assert.Equal(13.34f, manager.GetWindowWidth(), 3);
			Assert.Equal(7.5f, manager.GetWindowHeight(), 3);
		}

		[Fact]
		public void GlobalCameraManagerFitsATallScreenByWidth()
		{
			GlobalCameraManager manager = Make<GlobalCameraManager>("GlobalCameraManager");
			// 667 pixels wide fits by width: the height is 667*750/1334 = 375 px, which is 0.5 of
			// the screen, centred at y 0.25.
			manager.SetInit(667, 750);
			Rect rect = manager.GetGlobalRect();
			Assert.Equal(0f, rect.x, 3);
			Assert.Equal(1f, rect.width, 3);
			Assert.Equal(0.5f, rect.height, 3);
			Assert.Equal(0.25f, rect.y, 3);
			Assert.True(Logged("Ad: game screen height 375"));
		}

		[Fact]
		public void InventoryLoadsItemsAndMovesTheTappedOne()
		{
			// The slot suffixes count from zero: Inventory_No1 fills InventoryItem[1] and
			// Warehouse_No2 fills WarehouseItem[2]; unset slots read 0.
			PlayerPrefs.SetInt("Inventory_No1", 7);
			PlayerPrefs.SetInt("Warehouse_No2", 9);
			ItemDateManagement idm = Make<ItemDateManagement>("ItemDateManagement");
			idm.InventoryNum = 2;
			idm.WarehouseNum = 3;
			Camera camera = MainCamera();
			InventoryController first = Item("Item1", idm, camera, 0), second = Item("Item2", idm, camera, 3);
			EngineHost.RunFrames(1);
			Assert.Equal(new[] { 0, 7 }, idm.InventoryItem);
			Assert.Equal(new[] { 0, 0, 9 }, idm.WarehouseItem);

			// タップした道具はポインタについて行き、もう一度タップで元へ
			Run("send Item1 ItemTap", "mouse move 0 0", "wait 0.1");
			Vector3 follow = camera.ScreenToWorldPoint(Vector3.zero);
			Assert.Equal(follow.x, first.ItemObj.transform.position.x, 3);
			Assert.Equal(follow.y, first.ItemObj.transform.position.y, 3);
			Assert.Same(first.gameObject, idm.SelectItemObj);
			Run("send Item1 ItemTap", "wait 0.1");
			Assert.Equal(Vector3.zero, first.ItemObj.transform.localPosition);
			Assert.Null(idm.SelectItemObj);

			// 持っているときに別の道具を選ぶと両方置く
			Run("send Item1 ItemTap", "send Item2 ItemTap", "mouse move 10 10", "wait 0.1");
			Assert.Equal(Vector3.zero, first.ItemObj.transform.localPosition);
			Assert.Equal(Vector3.zero, second.ItemObj.transform.localPosition);
			Assert.Null(idm.SelectItemObj);
		}

		static InventoryController Item(string name, ItemDateManagement idm, Camera camera, float x)
		{
			// The items stand at x 0 and x 3, both at y 1.
			InventoryController item = Make<InventoryController>(name, null, x, 1);
			item.ItemObj = Make(name + "Obj", item.gameObject);
			item.Item = Sprite(name + "Sprite", item.ItemObj, "item");
			item.tk2dcamera = camera;
			item.IDM = idm;
			return item;
		}

		// The sprite, clipped sprite and text that Localization* and Language set for the system language.
		static string[] Localised(SystemLanguage language)
		{
			EngineHost.Language = language;
			// Define.Language is cleared so that the language set on EngineHost decides.
			Define.Language = string.Empty;
			tk2dSprite sprite = Sprite("Logo", null, "title_logo");
			sprite.gameObject.AddComponent<LocalizationTexture>();
			var clipped = Make<tk2dClippedSprite>("Board");
			clipped.SetSprite("board");
			clipped.gameObject.AddComponent<LocalizationTextureClipped>();
			TextMesh text = Text("Caption");
			LocalizationText caption = text.gameObject.AddComponent<LocalizationText>();
			caption.Japanese = "はじめる";
			caption.English = "START";
			EngineHost.RunFrames(1);
			return new[] { sprite.GetTextureName(), clipped.GetTextureName(), text.text };
		}

		[Fact]
		public void LocalisationFollowsTheSystemLanguage()
		{
			// In English the sprite names gain an "_english" suffix and the caption takes the
			// English text.
			Assert.Equal(new[] { "title_logo_english", "board_english", "START" }, Localised(SystemLanguage.English));
			Assert.Equal(new[] { "title_logo", "board", "はじめる" }, Localised(SystemLanguage.Japanese));
		}

		[Fact]
		public void NewTextBlinksAndTextColorSetsItsColour()
		{
			NewText blink = Text("New", null, "NEW").gameObject.AddComponent<NewText>();
			// The blink starts from alpha 0.3 and a red colour.
			blink.color = new Color(1, 0, 0, 0.3f);
			TextColor colour = Text("Label", null, "label").gameObject.AddComponent<TextColor>();
			colour.color = new Color(0, 0, 1, 1);
			var alphas = new List<float>();
			for (int i = 0; i < 40; i++)
			{
				EngineHost.RunFrames(1);
				alphas.Add(blink.renderer.material.color.a);
			}
			// 0.3 から 1 へ上がり、0.3 へ下がり、また上がる
			int top = alphas.IndexOf(alphas.Max());
			int low = alphas.IndexOf(alphas.Skip(top).Min());
			Assert.True(alphas[top] >= 1f && alphas[low] <= 0.3f && alphas.Skip(low).Max() >= 1f);
			// Only alpha changes; the red channel stays 1.
			Assert.Equal(1f, blink.renderer.material.color.r);
			Assert.Equal(new Color(0, 0, 1, 1), colour.renderer.material.color);
		}

		[Fact]
		public void ScrollTextHidesPastTheFadeMasks()
		{
			ScrollTextData line = Make<ScrollTextData>("Line");
			TextMesh tip = Text("Text", line.gameObject, "tip");
			line.text_object = tip.gameObject;
			line.text = new[] { tip };
			// The fade masks sit at y 2 and y -2.
			line.TopFade = Make("TopFade", null, 0, 2);
			line.BottomFade = Make("BottomFade", null, 0, -2);
			var shown = new List<string>();
			foreach (float y in new[] { 0f, 3.5f, 4.5f, -3.5f, -4.5f, 1f })
			{
				line.transform.position = new Vector3(0, y, 0);
				EngineHost.RunFrames(1);
				shown.Add(line.text_object.activeSelf + " " + tip.color.a);
			}
			// From the masks at ±2, a line at y 3.5 is dimmed to 0.25, one at 4.5 is hidden with
			// alpha 0, and one at 0 or 1 shows in full.
			Assert.Equal(new[] { "True 1", "True 0.25", "False 0", "True 0.25", "False 0", "True 1" }, shown);
		}

		[Fact]
		public void FpsShowsFramesPerSecond()
		{
			FPS fps = Make<FPS>("FPS");
			fps.fps = Text("FpsText", fps.gameObject);
			Run("wait 1.1");
			// The pattern accepts 49, 50 or 51 frames per second.
			Assert.Matches("^FPS:(49|50|51)$", fps.fps.text);
		}

		[Fact]
		public void EndlessBoardSwings()
		{
			Load("StageSelect");
			Transform board = EngineHost.Find("EndlessBoard").transform;
			var angles = new List<float>();
			for (int i = 0; i < 4; i++)
			{
				Run("wait 0.5");
				// Maps eulerAngles.z in 0 to 360 onto -180 to 180, so 350 becomes -10.
				angles.Add((board.eulerAngles.z + 180) % 360 - 180);
			}
			// Every half second the angle is expected to be -10, -20, -10 and then 0.
			Assert.Equal(new[] { -10f, -20f, -10f, 0f }, angles.Select(a => (float)Math.Round(a)));
		}

		[Fact]
		public void ClearTriangleShowsClearedStagesInTheSignColour()
		{
			PlayerPrefs.SetInt("DEFINE_CLEAR_3_1", 1);
			PlayerPrefs.SetInt("DEFINE_CLEAR_3_3", 1);
			// The 2_2 key does not match sign 3, so it must not light any of sign 3's triangles.
			PlayerPrefs.SetInt("DEFINE_CLEAR_2_2", 1);
			Load("StageSelect");
			AreaCheck sign = EngineHost.Find("AreaCheck3").GetComponent<AreaCheck>();
			tk2dSprite[] triangles = sign.GetComponentsInChildren<ClearTriangle>()[0].triangleList;
			Assert.Equal(new[] { true, false, true, false }, triangles.Take(4).Select(t => t.gameObject.activeSelf));
			// Every triangle, lit or not, is expected to take the sign's btColor.
			Assert.All(triangles, t => Assert.Equal(sign.btColor, t.color));
		}
	}
}
