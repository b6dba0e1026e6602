using UnityEngine;

namespace ChalkDashExample
{
	public static partial class Scenes
	{
		// Scene "GameScene": the run of SELECT_AREA / SELECT_STAGE on the stage parts below.
		static void GameScene()
		{
			Audio();
			Camera cam = MainCamera();
			cam.orthographicSize = 37.5f;
			cam.transform.position = new Vector3(130, 37.5f, -10);
			Fade fade = MakeFade();

			// The runner and the rival (made before MapManager, whose Start may make the rival small).
			Player player = Runner("Player", 142, "player_dash1").AddComponent<Player>();
			player.foot = Foot(player.gameObject);
			player.foot.player = player;
			player.smoke = Smoke(player.gameObject);
			Rival rival = Runner("Rival", 132, "boss_dash1").AddComponent<Rival>();
			rival.smoke = Smoke(rival.gameObject);
			FootCollider rivalFoot = Foot(rival.gameObject);
			rivalFoot.PLAYER_FLG = false;
			rivalFoot.rival = rival;
			CapsuleCollider capsule = rival.gameObject.AddComponent<CapsuleCollider>();
			capsule.radius = 1.5f;
			capsule.height = 11;
			Set(rival, "mCapsuleCollider", capsule);
			Set(rival, "mBoxCollider", rival.GetComponent<BoxCollider>());
			rival.GetComponent<BoxCollider>().enabled = false;
			player.rival = rival;

			player.score = Make<Score>("Score", null, 0, 0);
			player.score.text = Text("ScoreText", player.score.gameObject);
			player.distanceText = Text("Distance");
			player.linedraw = Make<ChalkLineManager>("ChalkLine");
			player.linedraw.player = player;
			player.linedraw.gauge = Sprite("ChalkGauge", player.linedraw.gameObject, "chalk_gauge");
			player.deadAnime = AnimePrefab<DeadAnime>("DeadAnime");
			player.bossLoseAnime = AnimePrefab<BossLoseAnime>("BossLoseAnime");

			// The course: parts placed under EndlessMap, one sprite collection per area.
			MapManager map = Make<MapManager>("MapManager");
			map.EndlessMap = Make("EndlessMap", null, MAP_WIDTH / 2);	// the first part fills the first screen
			map.camera_object = cam.gameObject;
			map.player = player;
			map.rival = rival;
			for (int i = 1; i <= 12; i++) map.collectionData.Add(Make<tk2dSpriteCollectionData>("map_" + i, map.gameObject));

			StartSignal signal = Make<StartSignal>("StartSignal");
			signal.numberSprite = Sprite("StartNumber", signal.gameObject, "start1").gameObject.AddComponent<tk2dSpriteAnimator>();
			signal.player = player;
			signal.rival = rival;
			player.startSignal = signal;

			// The tutorial (its text made first, so that its Start hides it before the tutorial's does).
			TutorialText tutorialText = Make<TutorialText>("TutorialText");
			tutorialText.text = Sprite("TutorialTextSprite", tutorialText.gameObject, "tutorial_text");
			Tutorial tutorial = Make<Tutorial>("Tutorial", cam.gameObject);
			tutorial.transform.localPosition = new Vector3(0, 0, 35);
			tutorialText.transform.parent = tutorial.transform;
			tutorial.player = player;
			tutorial.tutorialText = tutorialText;
			tutorial.fade = Sprite("TutorialFade", tutorial.gameObject, "tutorial_fade");
			tutorial.tutorialList = new GameObject[] {
				TutorialPrefab<TutorialChalk>("TutorialChalk", "arrow"),
				TutorialPrefab<TutorialArrow>("TutorialArrow", "hand"),
				TutorialPrefab<TutorialStar>("TutorialStar", null),
				TutorialPrefab<TutorialLine>("TutorialLine", "hand"),
				TutorialPrefab<TutorialBigRock>("TutorialBigRock", "hand"),
				TutorialPrefab<TutorialGoal>("TutorialGoal", null),
			};
			player.tutorial = tutorial;

			Pause pause = Make<Pause>("Pause");
			pause.fade = fade;
			Sprite("PauseMenu", pause.gameObject, "pause_menu");
			pause.retryBt = Sprite("RetryBt", pause.gameObject, "bt_retry").gameObject;
			foreach (string bt in new[] { "Title", "Select", "Stage", "Restart" }) Sprite(bt + "Bt", pause.gameObject, "bt_" + bt.ToLower());

			Result result = ResultPanel(player, fade);
			player.result = result;

			// The input: draws the course along, pause and eraser buttons send here.
			TouchAndMouse touch = Make<TouchAndMouse>("TouchAndMouse");
			touch.SCROLL_FLG = true;
			touch.player = player;
			touch.rival = rival;
			touch.playerOb = player.gameObject;
			touch.chalk_line_manager = player.linedraw;
			touch.pause = pause;
			touch.result = result;
			Sprite("PauseButton", touch.gameObject, "bt_pause");
			Sprite("EraserButton", touch.gameObject, "bt_eraser");
		}

		const float MAP_WIDTH = 133.35f, PIT = 23f, FLOOR_TOP = 25f;

		// A stage part as Resources/StageMapParts would hold it, in its plainest working form (the level design is
		// not part of the project): from its left end a floor (the ground art) across MAP_WIDTH ending in a pit,
		// one BigStar above the floor, the goal parts' Goal, and the rival's jump before the pit for each area.
		static GameObject StagePart(string name)
		{
			GameObject go = EngineHost.Prefab(name);
			MapParts part = go.AddComponent<MapParts>();
			BoxCollider floor = Piece<BoxCollider>("Floor", go, (MAP_WIDTH - PIT) / 2, FLOOR_TOP - 20);
			floor.tag = "Floor";
			floor.size = new Vector3(MAP_WIDTH - PIT, 40, 20);
			part.groundList.Add(floor.gameObject.AddComponent<tk2dSprite>());
			part.edgeList.Add(Piece<tk2dSprite>("Edge", go, MAP_WIDTH - PIT, FLOOR_TOP));
			Trigger("BigStar", "BigStar", go, 90, FLOOR_TOP + 6, 4, 4).AddComponent<tk2dSprite>().SetSprite("big_star");
			if (name == "StageMapG" || name == "StageMapGr") Trigger("Goal", "Goal", go, MAP_WIDTH / 2, FLOOR_TOP + 20, 2, 40).AddComponent<tk2dSprite>().SetSprite("goal");
			for (int n = 1; n <= 5; n++)
			{
				GameObject rivalMap = Piece<Transform>("RivalMap" + n, go, 0, 0).gameObject;
				RivalJump(rivalMap);
				Set(part, "rivalObject_Map" + n, rivalMap);
			}
			// SetRivalMap turns on a group in areas 1-5 only; in the others the part holds the jump itself.
			if (PlayerPrefs.GetInt("SELECT_AREA") > Define.AREA_TOWN) RivalJump(go);
			return go;
		}

		static void RivalJump(GameObject parent)
		{
			RivalAction jump = Trigger("RivalJump", "Untagged", parent, MAP_WIDTH - PIT - 20, FLOOR_TOP + 5, 2, 20).AddComponent<RivalAction>();
			jump.Move = new Vector2(50, 45);
			jump.ResetVelocity = true;
		}

		static T Piece<T>(string name, GameObject part, float x, float y) where T : Component
		{
			GameObject go = EngineHost.Prefab(name);
			go.transform.parent = part.transform;
			go.transform.localPosition = new Vector3(x, y, 0);
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		static GameObject Trigger(string name, string tag, GameObject part, float x, float y, float width, float height)
		{
			BoxCollider box = Piece<BoxCollider>(name, part, x, y);
			box.tag = tag;
			box.isTrigger = true;
			box.size = new Vector3(width, height, 10);
			return box.gameObject;
		}

		// A runner: sprite, animator, body (gravity of its own), box.
		static GameObject Runner(string name, float x, string sprite)
		{
			GameObject go = Sprite(name, null, sprite).gameObject;
			go.tag = name;
			go.transform.position = new Vector3(x, 31, 0);
			go.AddComponent<tk2dSpriteAnimator>();
			go.AddComponent<Rigidbody>().useGravity = false;
			go.AddComponent<BoxCollider>().size = new Vector3(3, 11, 10);
			return go;
		}

		static FootCollider Foot(GameObject runner)
		{
			BoxCollider box = Make<BoxCollider>("Foot", runner, 0, -3.5f);
			box.isTrigger = true;
			box.size = new Vector3(2, 5, 10);
			return box.gameObject.AddComponent<FootCollider>();
		}

		static Smoke Smoke(GameObject runner)
		{
			GameObject go = Make("Smoke", runner, -1.5f, -5);
			go.AddComponent<ParticleSystem>();
			return go.AddComponent<Smoke>();
		}

		// The fallen runner's prefab: sprite and body.
		static T AnimePrefab<T>(string name) where T : Component
		{
			GameObject go = EngineHost.Prefab(name);
			go.AddComponent<tk2dSprite>();
			go.AddComponent<Rigidbody>();
			return go.AddComponent<T>();
		}

		// A tutorial prefab with its moving part and the "start" and "end" spots a line joins.
		static GameObject TutorialPrefab<T>(string name, string part) where T : Component
		{
			GameObject go = EngineHost.Prefab(name);
			go.AddComponent<tk2dSprite>().SetSprite(name.ToLower());
			T tutorial = go.AddComponent<T>();
			if (part != null)
			{
				GameObject p = EngineHost.Prefab(part);
				p.transform.parent = go.transform;
				p.AddComponent<tk2dSprite>().SetSprite("tutorial_" + part);
				Set(tutorial, part, p);
			}
			foreach (string spot in new[] { "start", "end" })
			{
				GameObject s = EngineHost.Prefab(spot);
				s.transform.parent = go.transform;
				s.transform.localPosition = new Vector3(spot == "start" ? -16 : 16, -10, 0);
				BoxCollider box = s.AddComponent<BoxCollider>();
				box.isTrigger = true;
				box.size = new Vector3(8, 8, 2);
			}
			return go;
		}
	}
}
