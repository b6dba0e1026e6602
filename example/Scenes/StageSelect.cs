/*
 * Builds the StageSelect scene in code: a world map with ten area spots, the walk path between
 * them, and endless and bonus spots. It also makes a bonus clock with its dialog, ten area maps of
 * eight stage buttons, and the boards for stage data and endless high score. SelectWorld's object
 * stays inactive from its creation to the last step, so every field its OnEnable reads is set
 * before it runs. The walk path comes from the stageIndex array SelectWorld already holds, which
 * gives each area's slot in AreaRoot. The points between two areas are spread along the straight
 * line joining them.
 */
using UnityEngine;

namespace ChalkDashExample
{
	public static partial class Scenes
	{
		// Bonus hours of the bonus sea (BonusTime), each from :00 for one hour.
		public static readonly int[] BonusHours = { 7, 12, 20 };

		// Scene "StageSelect": the world map (two worlds of 5 areas, path points, endless and bonus spots)
		// and the 10 area maps of 8 stages.
		static void StageSelect()
		{
			Audio();
			MainCamera();
			var ss = Make<StageSelect>("StageSelect");
			ss.fade = MakeFade();
			// SelectScene holds the return button, teleports, dialogs, area maps and boards.
			GameObject scene = ss.selectScene = Make("SelectScene");
			ss.RetrunButton = Sprite("ReturnButton", scene, "bt_return").gameObject;

			// World map: WorldController slides the two worlds, SelectWorld under it shows or hides the map
			// (WorldController stays active while the map is hidden). SelectWorld's OnEnable needs its WorldController: wire it inactive, as a scene loads.
			var wc = ss.WorldControllerSC = Make<WorldController>("WorldController", scene);
			GameObject wgo = Make("SelectWorld", wc.gameObject);
			wgo.SetActive(false);
			var world = ss.selectWorld = wgo.AddComponent<SelectWorld>();
			world.stageSelect = ss;
			world.WolrdCon = wc;
			wc.SelectWorldSc = world;
			wc.StageSelectSc = ss;
			wc.DefWorld = ss.DefWorld = Make("DefWorld", wgo);
			// Made with x 133.4, the same offset the second world's five areas take below.
			wc.AnotherWorld = ss.AnoWorld = Make("AnoWorld", wgo, 133.4f);
			Sprite("LeftArrow", ss.AnoWorld, "arrow_left");
			wc.RightArrow = Sprite("RightArrow", ss.DefWorld, "arrow_right").gameObject;
			world.selectChara = Walker("WorldChara", wgo);
			wc.Player = world.selectChara.gameObject;

			// Areas on the path: area i stands on path point stageIndex[i]; the points between lead from one to the next.
			int[] stageIndex = (int[])Get(world, "stageIndex");
			GameObject roots = Make("AreaRoot", wgo);
			// Slots not reached by the path loop stay null.
			world.AreaRoot = new GameObject[36];
			world.AreaPath = new AreaCheck[10];
			for (int i = 0; i < 10; i++)
			{
				// Example: i = 6 gives x = 133.4 - 50 + 1 * 25 = 108.4 and, i being even, y = -15.
				// The five areas of a world step 25 apart from -50 and alternate low and high.
				var at = new Vector3((i < 5 ? 0f : 133.4f) - 50f + (i % 5) * 25f, i % 2 == 0 ? -15f : 5f, 0f);
				world.AreaPath[i] = MakeAreaCheck("AreaCheck" + (i + 1), i < 5 ? ss.DefWorld : ss.AnoWorld, world, i + 1, AreaCheck.StageFlag.NormalStage, "area_" + (i + 1));
				// Set as a world position, not relative to DefWorld or AnoWorld.
				world.AreaPath[i].transform.position = at;
				var tri = Make<ClearTriangle>("ClearTriangle", world.AreaPath[i].gameObject, 0, -5);
				tri.areaCheck = world.AreaPath[i];
				tri.selectArea = i + 1;
				tri.triangleList = new tk2dSprite[8];
				for (int s = 0; s < 8; s++) tri.triangleList[s] = Sprite("Area" + (i + 1) + "Triangle" + (s + 1), tri.gameObject, "clear_triangle");
				// The last area has nothing to lead to, so it gets slot 35 at its own spot and the
				// loop ends.
				if (i == 9) { world.AreaRoot[35] = Make("Root35", roots, at.x, at.y); break; }
				var next = new Vector3((i + 1 < 5 ? 0f : 133.4f) - 50f + ((i + 1) % 5) * 25f, (i + 1) % 2 == 0 ? -15f : 5f, 0f);
				for (int k = stageIndex[i]; k < stageIndex[i + 1]; k++)
				{
					// If stageIndex[i] were 3 and stageIndex[i + 1] 7, points 3 to 6 get t = 0,
					// 0.25, 0.5 and 0.75: the first lies on the area, the last falls short of the
					// next. Equal entries skip the loop, so the division never sees zero.
					Vector3 p = Vector3.Lerp(at, next, (float)(k - stageIndex[i]) / (stageIndex[i + 1] - stageIndex[i]));
					world.AreaRoot[k] = Make("Root" + k, roots, p.x, p.y);
				}
			}
			// Endless and bonus are areas 11 and 12; since their flag is not NormalStage, they get
			// no clear flag.
			world.endlessArea = MakeAreaCheck("EndlessArea", wgo, world, 11, AreaCheck.StageFlag.EndlessStage, "endless_area");
			world.endlessArea.transform.localPosition = new Vector3(-30f, 25f, 0f);
			Make<EndlessBoard>("EndlessBoard", world.endlessArea.gameObject, 0, 6).gameObject.AddComponent<tk2dSprite>().SetSprite("endless_board");
			world.bonusArea = MakeAreaCheck("BonusArea", wgo, world, 12, AreaCheck.StageFlag.BonusStage, "bonus_area");
			world.bonusArea.transform.localPosition = new Vector3(30f, 25f, 0f);
			world.inBt = Sprite("InBt", wgo, "bt_in").gameObject;

			var tele = world.selectTeleport = Make<SelectTeleport>("SelectTeleport", scene);
			tele.fromTeleport = Sprite("TeleportFrom", tele.gameObject, "teleport").gameObject;
			tele.toTeleport = Sprite("TeleportTo", tele.gameObject, "teleport").gameObject;
			tele.fromTeleport.SetActive(false);
			tele.toTeleport.SetActive(false);

			// Bonus sea clock and its dialog.
			var bt = world.bonusTime = Make<BonusTime>("BonusTime", wgo, 45, 30);
			// A clone, so changes made through the component leave BonusHours as it is.
			Set(bt, "bonusHourList", (int[])BonusHours.Clone());
			// All minutes are zero, one for each hour, so each bonus starts on the hour.
			Set(bt, "bonusMinuteList", new int[BonusHours.Length]);
			Set(bt, "seaObject", Sprite("BonusSea", bt.gameObject, "bonus_sea").gameObject);
			Set(bt, "hourText", Text("BonusHour", bt.gameObject));
			Set(bt, "minuteText", Text("BonusMinute", bt.gameObject));
			Set(bt, "colonText", Text("BonusColon", bt.gameObject, ":"));
			Set(bt, "frame", Sprite("BonusClock", bt.gameObject, "sea_ato"));
			var bd = world.bonusDialog = Make<BonusDialog>("BonusDialog", scene);
			bd.bonusTime = bt;
			bd.frameBack = Sprite("BonusDialogBack", bd.gameObject, "dialog_back").gameObject;
			bd.frame = Sprite("BonusDialogFrame", bd.gameObject, "bonus_dialog").gameObject;
			bd.timeText = Text("BonusDialogTime", bd.frame);

			var nd = world.newAreaDialog = Make<NewAreaDialog>("NewAreaDialog", scene);
			nd.frameBack = Sprite("NewAreaBack", nd.gameObject, "dialog_back").gameObject;
			nd.frame = Sprite("NewAreaFrame", nd.gameObject, "new_area_dialog").gameObject;
			nd.areaText = Text("NewAreaNum", nd.frame);

			// Area maps: 8 stages on a zigzag, the stage data board.
			ss.areaObject = Make("AreaObject", scene);
			world.areaList = new SelectArea[10];
			for (int a = 1; a <= 10; a++)
			{
				var area = world.areaList[a - 1] = Make<SelectArea>("Area" + a, ss.areaObject);
				area.selectArea = a;
				area.stageSelect = ss;
				area.stageCheck = new StageCheck[8];
				for (int s = 1; s <= 8; s++)
				{
					// Stage s sits at x = -56 + s * 12.5, so stage 1 is at -43.5 and stage 8 at
					// 44; odd stages drop to y -12, making the zigzag.
					var sc = area.stageCheck[s - 1] = Make<StageCheck>("Stage" + s, area.gameObject, -56f + s * 12.5f, s % 2 == 0 ? 0f : -12f);
					Set(sc, "selectArea", area);
					Set(sc, "selectStage", s);
					Set(sc, "clearFlag", Sprite("Stage" + s + "Flag", sc.gameObject, "clear_flag").gameObject);
					// Stage 1 has no line leading into it.
					if (s > 1) Set(sc, "beforeLine", Sprite("Stage" + s + "Line", sc.gameObject, "stage_line").gameObject);
					// The button sprite is named by area and stage, such as stage_3_5.
					var stageBt = Sprite("Stage" + s + "Bt", sc.gameObject, "stage_" + a + "_" + s);
					Set(sc, "bt", stageBt);
					Set(sc, "star", Sprite("Stage" + s + "Star", stageBt.gameObject, "star_mini_0"));
				}
				area.selectChara = Walker("AreaChara", area.gameObject);
			}
			var ad = ss.areaData = Make<AreaData>("AreaData", scene, 0, 25);
			ad.clearText = Sprite("ClearText", ad.gameObject, "clear_text").gameObject;
			ad.stageNum = Text("StageNum", ad.gameObject);
			ad.highScore = Text("HighScore", ad.gameObject);
			ad.star = Sprite("StageStar", ad.gameObject, "star_0");

			var eh = ss.endlessHighScore = Make<EndlessHighScore>("EndlessHighScore", scene, -30, 35);
			eh.frame = Sprite("EndlessHighScoreFrame", eh.gameObject, "endless_highscore");
			eh.highScore = Text("EndlessHighScoreText", eh.gameObject);

			// The opening effect a newly opened stage or area gets.
			GameObject fx = EngineHost.Prefab("StageOpenEffect");
			var soe = ss.stageOpenEffect = fx.AddComponent<StageOpenEffect>();
			// Made as a plain object, not a prefab, and parented under the effect.
			var ps = new GameObject("OpenParticle").AddComponent<ParticleSystem>();
			ps.transform.parent = fx.transform;
			soe.particleList = new[] { ps };

			// Turning the world map on last runs SelectWorld's OnEnable with all its fields in
			// place.
			wgo.SetActive(true);
		}

		// A spot on the world map.
		static AreaCheck MakeAreaCheck(string name, GameObject parent, SelectWorld world, int area, AreaCheck.StageFlag flag, string spriteName)
		{
			var ac = Make<AreaCheck>(name, parent);
			Set(ac, "selectWorld", world);
			Set(ac, "selectArea", area);
			ac.stageFlag = flag;
			// Only normal stages get a clear flag; every spot gets a button sprite.
			if (flag == AreaCheck.StageFlag.NormalStage) Set(ac, "clearFlag", Sprite(name + "Flag", ac.gameObject, "clear_flag").gameObject);
			Set(ac, "bt", Sprite(name + "Bt", ac.gameObject, spriteName));
			return ac;
		}

		// The character walking on a map.
		static SelectChara Walker(string name, GameObject parent)
		{
			var go = Make(name, parent);
			go.AddComponent<tk2dSprite>();
			var chara = go.AddComponent<SelectChara>();
			chara.spriteAnimator = go.AddComponent<tk2dSpriteAnimator>();
			return chara;
		}
	}
}
