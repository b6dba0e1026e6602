using UnityEngine;

namespace ChalkDashExample
{
	public static partial class Scenes
	{
		// Gap between two frames of the character list, in world units.
		public const float CharaFrameGap = 24f;

		// Scene "CharaSelect": the character list (CharaFrameController "CharaList" with its frames "CharaFrame0".."CharaFrame16"),
		// scrolled by dragging over the left half of the screen; the frame at the select point (y 0) is selected,
		// `send CharaFrameN ButtonDown` taps it (unlock, or go on to StageSelect).
		static void CharaSelect()
		{
			Audio();
			// VerticalScroll moves the list by a 7th of the mouse's pixels: 7 pixels a unit make it follow the finger.
			Camera cam = MainCamera();
			cam.orthographicSize = 375f / 7f;
			cam.transform.position = new Vector3(0, 0, -10);
			Fade fade = MakeFade();

			SelectBase selectBase = Make<SelectBase>("SelectBase");
			selectBase.fade = fade;
			GameObject selectPoint = Make("SelectPoint", null, -50, 0);

			CharaFrameController list = Make<CharaFrameController>("CharaList", null, -50, 0);
			selectBase.frameController = list;
			list.normalColor = Color.white;
			list.redColor = Color.red;
			list.arrow_up = Sprite("ArrowUp", null, "arrow_up");
			list.arrow_up.transform.position = new Vector3(-50, 40, 0);
			list.arrow_up.gameObject.AddComponent<BoxCollider>();
			list.arrow_down = Sprite("ArrowDown", null, "arrow_down");
			list.arrow_down.transform.position = new Vector3(-50, -40, 0);
			list.arrow_down.gameObject.AddComponent<BoxCollider>();
			string[] statusNames = { "StatusSpeed", "StatusEconomical", "StatusWeight" };
			list.status = new StatusBarController[statusNames.Length];
			for (int i = 0; i < statusNames.Length; i++)
			{
				StatusBarController bar = Make<StatusBarController>(statusNames[i], null, 30, 20 - i * 15);
				bar.bar = Sprite(statusNames[i] + "Bar", bar.gameObject, "status_bar");
				list.status[i] = bar;
			}

			int count = CharaStatus.StatusTable.Length;
			list.SelectPosition = new float[count];
			for (int no = 0; no < count; no++)
			{
				list.SelectPosition[no] = no * CharaFrameGap;
				CharaStatus.CHARA_STATUS status = CharaStatus.StatusTable[no];
				CharaFrame frame = Make<CharaFrame>("CharaFrame" + no, list.gameObject, 0, -no * CharaFrameGap);
				frame.CharaNo = no;
				frame.Parent = list;
				frame.selectbase = selectBase;
				frame.SelectObj = selectPoint;
				// キャラ4(白棒さん)だけ最初から使える
				frame.Lockflg = no != 4;
				Set(frame, "comingFlg", no == count - 1);
				tk2dSprite chara = Sprite("Chara" + no, frame.gameObject, status.animation + "1");
				Set(frame, "spriteAnimator", chara.gameObject.AddComponent<tk2dSpriteAnimator>());
				frame.NameObj = Text("Name" + no, frame.gameObject);
				frame.LockObj = Make("Lock" + no, frame.gameObject);
				frame.NecPoint = Text("Price" + no, frame.LockObj);
				frame.date = new tk2dSprite[] { chara };
				frame.text = new TextMesh[] { frame.NameObj, frame.NecPoint };
				frame.StartBt = Sprite("StartBt" + no, frame.gameObject, "bt_start").gameObject;
				frame.UnlockBt = Sprite("UnlockBt" + no, frame.gameObject, "bt_unlock").gameObject;
				CharacterUnlock unlock = Make<CharacterUnlock>("UnlockEffect" + no, frame.gameObject);
				unlock.effect = unlock.gameObject.AddComponent<ParticleSystem>();
				Set(frame, "mUnlockDirection", unlock);
			}

			// The list's scroll, started after the list has moved to the saved character.
			SelectScroll scroll = Make<SelectScroll>("CharaScroll", null, -50, 0);
			scroll.scroll = list.gameObject;
			scroll.cameraObject = cam;
			scroll.hitPlane = scroll.gameObject;
			BoxCollider plane = scroll.gameObject.AddComponent<BoxCollider>();
			plane.size = new Vector3(60, 110, 1);
			scroll.startPositionY = list.SelectPosition[0];
			scroll.endPositionY = list.SelectPosition[count - 1];
			list.scrollObj = scroll;
		}
	}
}
