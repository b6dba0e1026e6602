/*
 * Drives the game scene end to end through the test engine. RunTest writes the stage choice to
 * PlayerPrefs, loads GameScene and steps frames, and its helpers read the runner, rival, map parts
 * and chalk back from the live scene on each access. Tests then place tagged boxes in the runner's
 * way, or draw chalk lines with mouse commands, and assert on state, log lines and screen text.
 * Positions are measured in multiples of MAP_WIDTH. RunnerPart, Bridge and RunBridgingPits all
 * rely on Parts being listed left to right along x. Several tests call Play more than once, and
 * every helper then finds the objects of the newest load.
 */
using System.Collections.Generic;
using System.Linq;
using ChalkDashExample;
using UnityEngine;
using Xunit;

namespace ChalkDashTests
{
	// Base of the GameScene tests: the run as the example wires it (placeholder stage parts, chalk).
	public abstract class RunTest : GameTest
	{
		/// <summary>
		/// Width of one stage part in world units. Tests put the runner at i * MAP_WIDTH + 5 to
		/// stand it on part i, and divide a part's x by this to get its index.
		/// </summary>
		protected const float MAP_WIDTH = 133.35f;

		/// <summary>
		/// Looked up again on every read, so after Play reloads the scene it returns the new runner
		/// rather than one from an earlier load.
		/// </summary>
		protected static Player Runner { get { return (Player)Object.FindObjectOfType(typeof(Player)); } }
		/// <summary>
		/// Found by object name on each access, so like Runner it follows scene reloads.
		/// </summary>
		protected static Rival TheRival { get { return EngineHost.Find("Rival").GetComponent<Rival>(); } }

		// Loads the stage, and runs through the countdown when start.
		protected static Player Play(int area, int stage, int chara = 4, bool start = true)
		{
			// The scene reads area, stage and character from these keys as it loads, so they have
			// to be written before Load.
			PlayerPrefs.SetInt("SELECT_AREA", area);
			PlayerPrefs.SetInt("SELECT_STAGE", stage);
			PlayerPrefs.SetInt("SELECT_CHARA_DATA", chara);
			Load("GameScene");
			// 3.3 seconds takes the run past the countdown: the countdown test finds the runner
			// still in STATE_NONE at 3 seconds and running by 4.5.
			if (start) EngineHost.RunSeconds(3.3f);
			return Runner;
		}

		// A box tagged tag at x ahead of the runner, at its height (a trigger unless solid).
		protected static GameObject Place(string tag, float ahead, float y = 31, bool solid = false, GameObject parent = null)
		{
			BoxCollider box = Scenes.Make<BoxCollider>(tag, parent);
			// x is relative to the runner but y is absolute; the default 31 is the runner's
			// running height, which the chalk test finds between 30 and 32.
			box.transform.position = new Vector3(Runner.transform.position.x + ahead, y, 0);
			box.size = new Vector3(3, 3, 10);
			// Hazards, goals and tutorial points are met as triggers; solid boxes stand in for
			// lines, blocks and rocks that things rest on or stop against.
			box.isTrigger = !solid;
			box.tag = tag;
			return box.gameObject;
		}

		protected static Result TheResult { get { return Runner.result; } }

		/// <summary>
		/// Children of EndlessMap in hierarchy order, which the tests index as left to right: right
		/// after loading, Parts[2] is at 2.5 * MAP_WIDTH.
		/// </summary>
		protected static List<MapParts> Parts { get { return EngineHost.Find("EndlessMap").GetComponentsInChildren<MapParts>().ToList(); } }

		protected static float Chalk { get { return Runner.linedraw.chalk; } }

		// The part the runner is on (its pit not yet passed).
		protected static MapParts RunnerPart { get { return Parts.First(m => m.transform.position.x + MAP_WIDTH > Runner.transform.position.x); } }

		// Draws a chalk line at height y (the floor's top unless given) over the pit of the part the runner is on,
		// from the floor's edge to the next part.
		protected static void Bridge(float y = 25)
		{
			MapParts part = RunnerPart;
			// Mouse x is measured from this reference: the camera's x less orthographicSize scaled
			// by 1334/750, all in world units.
			float left = Camera.main.transform.position.x - Camera.main.orthographicSize * 1334 / 750;
			// The stroke starts one unit before the part's first edge object and ends one unit
			// past x + MAP_WIDTH. World offsets are multiplied by 10 to get mouse coordinates, so
			// y 25 becomes 250.
			float x0 = (part.edgeList[0].transform.position.x - 1 - left) * 10, x1 = (part.transform.position.x + MAP_WIDTH + 1 - left) * 10;
			// Down, one move and up make one straight stroke; Bridge(10) draws it at mouse y 100,
			// well below the floor.
			Run("mouse down " + x0 + " " + y * 10, "mouse move " + x1 + " " + y * 10, "mouse up " + x1 + " " + y * 10);
		}

		// Runs until the run ends (or for at most seconds), bridging each pit as the runner comes near it.
		protected static void RunBridgingPits(float seconds = 60)
		{
			// x of the last edge bridged, so each pit gets exactly one line even though the loop
			// checks it on every iteration.
			float bridged = 0;
			// Bounded at seconds * 50 iterations. The loop also ends as soon as the runner leaves
			// STATE_NORMAL, on death or at the goal.
			for (int i = 0; i < seconds * 50 && Runner.PlayerState == Player.PLAYER_ST.STATE_NORMAL; i++)
			{
				float edge = RunnerPart.edgeList[0].transform.position.x;
				// Draws once the next edge is less than 24 units ahead. An iteration that draws
				// runs no frame of its own.
				if (edge > bridged && edge - Runner.transform.position.x < 24) { Bridge(); bridged = edge; }
				else EngineHost.RunFrames(1);
			}
		}
	}

	/// <summary>
	/// Scene-level checks of the run: part layout, countdown, tutorial, chalk, hazards, the rival
	/// and pause.
	/// </summary>
	public class GameSceneTests : RunTest
	{

		[Fact]
		public void StageParts_AreLaidOutUnderEndlessMapAsTheRunnerAdvances()
		{
			// Without the countdown the runner stays at its start, so the layout is read before
			// any movement.
			Player p = Play(3, 2, start: false);
			EngineHost.RunFrames(3);
			// The first part fills the first screen; each part's floor shows the area's ground, its edge the area's edge.
			Assert.Equal(new[] { "StageMap0s(Clone)", "StageMap126(Clone)", "StageMap1(Clone)" }, Parts.Select(m => m.name));
			// 2.5 * 133.35 = 333.375, compared to two decimal places.
			Assert.Equal(2.5f * MAP_WIDTH, Parts[2].transform.position.x, 2);
			Assert.Equal("map_3_ground", Parts[0].groundList[0].GetTextureName());
			Assert.Equal("map_3_edge", Parts[0].edgeList[0].GetTextureName());
			Assert.Equal("map_3", Parts[0].groundList[0].Collection.name);
			Assert.Contains("Floor: sprite map_3_ground", Screen());
			Assert.False(TheRival.gameObject.activeSelf);
			Assert.Equal("145m", p.distanceText.text);

			// Moving the runner onto the fourth part makes the map replace parts; three frames
			// give it time to do so.
			p.transform.position = new Vector3(3 * MAP_WIDTH + 5, 31, 0);
			EngineHost.RunFrames(3);
			// StageMap1, third before, is now first, so the list has moved on by two parts.
			Assert.Equal(new[] { "StageMap1(Clone)", "StageMap124_1(Clone)", "StageMapN(Clone)" }, Parts.Select(m => m.name));
		}

		// The part at each index as the runner walks the course.
		static Dictionary<int, string> Walk(int count)
		{
			// Keyed by the truncated part index, so later sightings of a slot overwrite earlier
			// ones, and one prefab seen in two slots counts twice.
			Dictionary<int, string> seen = new Dictionary<int, string>();
			for (int i = 0; i <= count; i++)
			{
				// Put 5 units into part i.
				Runner.transform.position = new Vector3(i * MAP_WIDTH + 5, 31, 0);
				// Two frames let the map lay out the parts around the new position.
				EngineHost.RunFrames(2);
				foreach (MapParts m in Parts) seen[(int)(m.transform.position.x / MAP_WIDTH)] = m.name.Replace("(Clone)", "");
			}
			return seen;
		}

		[Fact]
		public void EndlessMixesItsLists_BonusPicksUnusedPartsAndTheSanctuaryAtTen()
		{
			// Area 11 is the endless mode; ResultTests gets the ENDLESS result there.
			Play(11, 1, start: false);
			Dictionary<int, string> endless = Walk(8);
			Assert.Equal("StageMap0e", endless[0]);
			MapManager map = (MapManager)Object.FindObjectOfType(typeof(MapManager));
			// The four lists are read by field name through Scenes.Get from the scene's
			// MapManager.
			string[] lists = new[] { "EndlessEasyMapList", "EndlessHardMapList", "EndlessChilkMapList", "EndlessComboMapList" }
				.SelectMany(l => (string[])Scenes.Get(map, l)).ToArray();
			// Walk(8) stands on parts 0 to 8, and the parts laid out around the last position
			// bring the seen slots to 10, indices 0 through 9.
			Assert.Equal(10, endless.Count);
			Assert.All(endless.Values, n => Assert.Contains(n, lists));
			Assert.False(TheRival.gameObject.activeSelf);

			// Area 12 is the bonus stage.
			Play(12, 1, start: false);
			Dictionary<int, string> bonus = Walk(12);
			Assert.Equal("StageMap0b", bonus[0]);
			// Slot 10 holds StageMapG, and Walk(12) sees no slot beyond it (11 slots in all), so
			// the course ends there.
			Assert.Equal("StageMapG", bonus[10]);
			Assert.Equal(11, bonus.Count);
			List<string> middle = Enumerable.Range(1, 9).Select(i => bonus[i]).ToList();
			// Nine distinct names across slots 1 to 9, so no part repeats before the sanctuary.
			Assert.Equal(9, middle.Distinct().Count());
			Assert.DoesNotContain("StageMapG", middle);
		}

		[Fact]
		public void BossStage_BringsTheRival_SmallInTheTown_WithTheBossTheme()
		{
			// Stage 8 is a boss stage; in area 5 the rival is shown at half scale.
			Play(5, 8, start: false);
			EngineHost.RunFrames(2);
			Assert.True(TheRival.gameObject.activeSelf);
			Assert.Equal(0.5f, TheRival.transform.localScale.x);
			Assert.True(Logged("Play BGM_BOSS"));
		}

		[Fact]
		public void Countdown_StartsTheRunAtTheCharactersSpeed_AndTheCameraFollows()
		{
			Player p = Play(1, 2, chara: 13, start: false);
			// At 3 seconds the count is still running: three count sounds, state still STATE_NONE.
			EngineHost.RunSeconds(3f);
			Assert.Equal(Player.PLAYER_ST.STATE_NONE, p.PlayerState);
			Assert.Equal(3, Log.Count(l => l == "Play SE_START_COUNT"));
			Assert.True(Logged("Play BGM_AREA_1"));

			EngineHost.RunSeconds(1.5f);
			Assert.True(Logged("Play SE_START_COUNT_END"));
			Assert.Equal(Player.PLAYER_ST.STATE_NORMAL, p.PlayerState);
			// The play count is stored as the string "1" after the first start.
			Assert.Equal("1", PlayerPrefs.GetString("DEFINE_PLAY_COUNT"));
			// Expected speed is (100 + speed stat * 3) / 2, so a stat of 20 would give 80; the
			// velocity may exceed it by up to 5.
			float speed = (100 + CharaStatus.StatusTable[13].speed * 3) / 2f;
			Assert.InRange(p.rigidbody.velocity.x, speed, speed + 5);
			// The camera trails 10 to 25 units behind the runner.
			Assert.InRange(Camera.main.transform.position.x, p.transform.position.x - 25, p.transform.position.x - 10);
			// Distance left is measured to 9 * MAP_WIDTH = 1200.15, in tens of units, truncated.
			Assert.Equal((int)((9 * MAP_WIDTH - p.transform.position.x) / 10) + "m", p.distanceText.text);
		}

		[Fact]
		public void StageOneOne_ShowsTheTutorialText_WAndQShowAndHideATutorial()
		{
			Player p = Play(1, 1);
			EngineHost.RunSeconds(1f);
			Assert.True(p.tutorial.tutorialText.gameObject.activeSelf);

			// W opens a tutorial and holds the runner: its x is unchanged half a second later.
			Run("key W");
			Assert.NotNull(EngineHost.Find("TutorialChalk(Clone)"));
			float x = p.transform.position.x;
			EngineHost.RunSeconds(0.5f);
			Assert.Equal(x, p.transform.position.x);

			// Q closes the tutorial and the run resumes.
			Run("key Q");
			Assert.Null(EngineHost.Find("TutorialChalk(Clone)"));
			EngineHost.RunSeconds(0.2f);
			Assert.True(p.transform.position.x > x);
		}

		[Fact]
		public void TutorialPoint_StopsDrawingUntilTheTap()
		{
			Player p = Play(1, 1);
			// An untagged trigger 5 ahead that carries a star-kind TutorialPoint.
			Place("Untagged", 5).AddComponent<TutorialPoint>().kind = Tutorial.KIND_STAR;
			EngineHost.RunSeconds(0.3f);
			Assert.NotNull(EngineHost.Find("TutorialStar(Clone)"));
			// While the star tutorial is up, a stroke draws no line.
			Run("mouse down 1000 250", "mouse move 1300 250", "mouse up 1300 250");
			Assert.Null(EngineHost.Find("Line"));

			EngineHost.RunSeconds(0.6f);
			// A tap made 0.6 s later closes the star, and the next stroke draws again.
			Run("mouse down 1000 250", "mouse up 1000 250");
			Assert.Null(EngineHost.Find("TutorialStar(Clone)"));
			Run("mouse down 1000 250", "mouse move 1300 250", "mouse up 1300 250");
			Assert.NotNull(EngineHost.Find("Line"));
		}

		[Fact]
		public void ChalkLine_HoldsTheRunnerOverThePit_EraserClearsIt_GaugeRunsOut()
		{
			Player p = Play(1, 2);
			// A bridge at floor height carries the runner over the first pit, landed and level.
			Bridge();
			EngineHost.RunSeconds(1.5f);
			Assert.True(p.transform.position.x > 1.5f * MAP_WIDTH + 5);
			Assert.InRange(p.transform.position.y, 30, 32);
			Assert.True(p.foot.LandFlg);
			// The bridge used part of the gauge, leaving 94 to 97.
			Assert.InRange(Chalk, 94, 97);

			Run("send TouchAndMouse ClickEraserBt");
			Assert.Null(EngineHost.Find("Line"));
			Assert.True(Logged("Play SE_ERASER"));

			// Twenty long diagonal strokes empty the gauge.
			for (int i = 0; i < 20; i++) Run("mouse down 700 100", "mouse move 1330 700", "mouse up 1330 700");
			Assert.Equal(0, Chalk);
			// Colliders under the line drawer are counted before and after a stroke with an empty
			// gauge; the count is equal, so nothing was drawn.
			int lines = Runner.linedraw.GetComponentsInChildren<BoxCollider>().Length;
			Bridge();
			Assert.Equal(lines, Runner.linedraw.GetComponentsInChildren<BoxCollider>().Length);
		}

		[Theory]
		[InlineData("Needle", 2)]
		[InlineData("LAVA", 11)]
		public void Hazard_KillsTheRunner_TheFallenRunnerPlaysAndGoes(string tag, int tip)
		{
			Player p = Play(1, 2);
			// Eight units ahead at running height, reached within half a second.
			Place(tag, 8);
			EngineHost.RunSeconds(0.5f);
			Assert.Equal(Player.PLAYER_ST.STATE_DEAD, p.PlayerState);
			// The runner is hidden and a DeadAnime clone plays in its place, gone by 6 seconds.
			Assert.False(p.renderer.enabled);
			Assert.NotNull(EngineHost.Find("DeadAnime(Clone)"));
			EngineHost.RunSeconds(1.5f);
			Assert.Equal(Result.RESULT_TYPE.GAME_OVER, TheResult.GetResultType());
			Assert.Equal(tip, TheResult.mResultTips.State);
			EngineHost.RunSeconds(4f);
			Assert.Null(EngineHost.Find("DeadAnime(Clone)"));
		}

		[Fact]
		public void DesertSand_HoldsTheRunnerUp_ItSinksSlowly()
		{
			// Area 7's floor collider is a trigger, yet the runner stays in STATE_NORMAL and sinks
			// only 1 to 2.5 units in a second.
			Player p = Play(7, 1);
			Bridge();
			EngineHost.RunSeconds(1.5f);
			Assert.True(RunnerPart.groundList[0].GetComponent<BoxCollider>().isTrigger);
			float y = p.transform.position.y;
			EngineHost.RunSeconds(1f);
			Assert.Equal(Player.PLAYER_ST.STATE_NORMAL, p.PlayerState);
			Assert.InRange(y - p.transform.position.y, 1, 2.5f);
		}

		[Fact]
		public void River_PushesTheRunnerBackUnlessHover_LeftBehindIsDeath()
		{
			// The ground lowered into the river.
			foreach (int chara in new[] { 4, 14 })
			{
				Play(2, 1, chara, start: false);
				// Lowering the first part by 20 units.
				Parts[0].transform.position -= new Vector3(0, 20, 0);
				EngineHost.RunSeconds(4f);
				float x = Runner.transform.position.x;
				EngineHost.RunSeconds(0.5f);
				// Only character 14 keeps moving forward; character 4 makes no forward progress.
				Assert.Equal(chara == 14, Runner.transform.position.x > x);
			}
			Play(2, 1, start: false);
			Parts[0].transform.position -= new Vector3(0, 20, 0);
			// Left in the river for 8 seconds, the default character dies with the river tip.
			EngineHost.RunSeconds(8f);
			Assert.Equal(ResultTips.DEAD_RIVER, TheResult.mResultTips.State);

			Player p = Play(1, 2);
			// Moved 60 units back, the runner is left behind, ending with the over-line tip.
			p.transform.position -= new Vector3(60, 0, 0);
			EngineHost.RunSeconds(2f);
			Assert.Equal(ResultTips.DEAD_OVERLINE, TheResult.mResultTips.State);
			Assert.Equal(Result.RESULT_TYPE.GAME_OVER, TheResult.GetResultType());
		}

		[Fact]
		public void BossRace_TheRunnerFirstClears_TheRivalFalls()
		{
			Play(1, 8);
			// A goal 8 ahead is reached before the rival, which ends in STATE_BOSS_LOSE.
			Place("Goal", 8);
			EngineHost.RunSeconds(0.5f);
			Assert.Equal(Result.RESULT_TYPE.GAME_CLEAR, TheResult.GetResultType());
			Assert.Equal(Rival.STATE_BOSS_LOSE, (int)Scenes.Get(TheRival, "PlayerState"));
			// The clear is stored under a key made of area and stage.
			Assert.Equal(1, PlayerPrefs.GetInt("DEFINE_CLEAR_1_8"));

			// Area 6 has no rival group (SetRivalMap): with the runner held low in the first pit, the rival gets over
			// the second on the part's own jump.
			Play(6, 8);
			Bridge(10);
			EngineHost.RunSeconds(5f);
			// The rival ends beyond 2.5 * MAP_WIDTH + 5 ≈ 338.4, clear of the second pit, at a
			// height of 25 to 60.
			Assert.True(TheRival.transform.position.x > 2.5f * MAP_WIDTH + 5);
			Assert.InRange(TheRival.transform.position.y, 25, 60);
		}

		[Fact]
		public void Pause_StopsTheRun_BackKeyAndRestartResume_NoRetryInBonus()
		{
			Player p = Play(1, 2);
			Run("send TouchAndMouse PauseButtonClick");
			// Pausing sets timeScale to 0, so a second of frames leaves the runner where it was.
			Assert.Equal(0f, Time.timeScale);
			Assert.Contains("PauseMenu: sprite pause_menu", Screen());
			float x = p.transform.position.x;
			EngineHost.RunSeconds(1f);
			Assert.Equal(x, p.transform.position.x);

			// Escape from the menu resumes the run.
			Run("key Escape");
			Assert.Equal(1f, Time.timeScale);
			Assert.DoesNotContain("PauseMenu", Screen());
			// A second Escape pauses again, and restart resumes.
			Run("key Escape", "send Pause ClickRestartBt");
			Assert.Equal(1f, Time.timeScale);
			// the app sent to the background pauses too
			EngineHost.SendAll("OnApplicationPause", true);
			Assert.Equal(0f, Time.timeScale);
			Run("send Pause ClickRestartBt");
			Assert.Equal(1f, Time.timeScale);
			Assert.True(p.transform.position.x > x);

			// In the bonus area the pause menu has no retry button.
			Play(12, 1);
			Run("send TouchAndMouse PauseButtonClick");
			Assert.Contains("PauseMenu: sprite pause_menu", Screen());
			Assert.DoesNotContain("RetryBt", Screen());
		}

		[Theory]
		[InlineData("ClickRetryBt", "GameScene")]
		[InlineData("ClickTitleBt", "Title")]
		[InlineData("ClickSelectBt", "CharaSelect")]
		[InlineData("ClickStageBt", "StageSelect")]
		public void PauseMenuButtons_FadeToTheirScene(string button, string scene)
		{
			Play(1, 2);
			Run("send TouchAndMouse PauseButtonClick", "send Pause " + button, "wait 1");
			Assert.Equal(scene, EngineHost.LoadedScene);
			// The history holds the first GameScene load and the target scene, even when the
			// target is GameScene again.
			Assert.Equal(2, EngineHost.LoadHistory.Count);
		}
	}
}
