/*
 * Builds obstacles by hand in front of the runner from Place plus added Rigidbody, sprite and
 * behaviour components, then checks that each obstacle script reacts to the runner, a line or
 * another obstacle. Some are parented to a live stage part and some are free; the balloon test
 * checks that rising takes it out of its part. Most tests start a running stage 1-2, and the arrow
 * tests draw a Bridge first so the runner lives long enough to meet the arrow.
 */
using ChalkDashExample;
using UnityEngine;
using Xunit;

namespace ChalkDashTests
{
	// The obstacles of the stage parts, placed by the tests in the runner's way (the placeholder parts hold none).
	public class ObstacleTests : RunTest
	{
		/// <summary>
		/// The second live stage part, read again after each Play.
		/// </summary>
		static GameObject Part { get { return Parts[1].gameObject; } }

		/// <summary>
		/// Gravity off so the arrow hangs where placed until it fires. The trail starts hidden, and
		/// the firing check looks for it switched on.
		/// </summary>
		static Arrow PlaceArrow(float ahead, float y)
		{
			GameObject go = Place("Arrow", ahead, y, parent: Part);
			go.AddComponent<Rigidbody>().useGravity = false;
			go.AddComponent<tk2dSprite>().SetSprite("arrow");
			Arrow arrow = go.AddComponent<Arrow>();
			arrow.TrailOb = Scenes.Make("Trail", go);
			arrow.TrailOb.SetActive(false);
			return arrow;
		}

		[Fact]
		public void Arrow_FiresWhenTheRunnerComesNear_AndKillsOnTouch()
		{
			Player p = Play(1, 2);
			Bridge();
			Arrow arrow = PlaceArrow(95, 31);
			EngineHost.RunFrames(2);
			// Two frames after placing, the arrow is still waiting (StopState 0); within a second
			// of the runner closing in, it has fired (StopState 2).
			Assert.Equal(0, arrow.StopState);
			EngineHost.RunSeconds(1f);
			Assert.Equal(2, arrow.StopState);
			Assert.True(arrow.TrailOb.activeSelf);
			Assert.True(Logged("Play SE_ARROW"));
			EngineHost.RunSeconds(2.5f);
			// Within 3.5 seconds the flying arrow reaches the runner: game over with the arrow
			// tip.
			Assert.Equal(Result.RESULT_TYPE.GAME_OVER, TheResult.GetResultType());
			Assert.Equal(ResultTips.DEAD_ARROW, TheResult.mResultTips.State);
		}

		[Fact]
		public void Arrow_IsStoppedByALine()
		{
			Player p = Play(1, 2);
			Bridge();
			Arrow arrow = PlaceArrow(70, 46);
			// A solid Line post 1 wide and 16 tall stands 40 ahead, between the runner and the
			// arrow at 70.
			GameObject line = Place("Line", 40, 48, solid: true);
			line.GetComponent<BoxCollider>().size = new Vector3(1, 16, 10);
			EngineHost.RunSeconds(2f);
			// StopState 3 and a disabled collider mark the arrow as stopped, and the runner lives.
			Assert.Equal(3, arrow.StopState);
			Assert.False(arrow.GetComponent<BoxCollider>().enabled);
			Assert.Equal(Player.PLAYER_ST.STATE_NORMAL, p.PlayerState);
		}

		[Fact]
		public void BigRock_FallsWhenTheRunnerComesNear_AndStopsOnALine()
		{
			Player p = Play(1, 2);
			// The rock is solid, 40 ahead and 70 high; its BigRock trigger child RockHit is 3 by
			// 5.
			GameObject rock = Place("BigRock", 40, 70, solid: true, parent: Part);
			rock.AddComponent<Rigidbody>().useGravity = false;
			rock.AddComponent<tk2dSprite>().SetSprite("bigrock");
			BigRock hit = Scenes.Make<BoxCollider>("RockHit", rock).gameObject.AddComponent<BigRock>();
			hit.GetComponent<BoxCollider>().isTrigger = true;
			hit.GetComponent<BoxCollider>().size = new Vector3(3, 5, 10);
			Place("Line", 40, 50, solid: true).GetComponent<BoxCollider>().size = new Vector3(10, 1, 10);
			EngineHost.RunFrames(5);
			// After five frames the runner is not yet near enough, and the rock has not moved.
			Assert.Equal(70, rock.transform.position.y);

			EngineHost.RunSeconds(1f);
			Assert.True(hit.StopFlg);
			// Within a second the rock falls, rests on the line between 50 and 55, and the runner
			// is unharmed.
			Assert.InRange(rock.transform.position.y, 50, 55);
			Assert.True(Logged("Play SE_BIG_ROCK"));
			Assert.Equal(Player.PLAYER_ST.STATE_NORMAL, p.PlayerState);
		}

		static BreakBlock PlaceBlock(float ahead, float y)
		{
			// A solid block 12 tall, with BreakPlayer set and a breakEffect child that carries a
			// particle system and a smoke script.
			GameObject go = Place("Block", ahead, y, solid: true);
			go.GetComponent<BoxCollider>().size = new Vector3(3, 12, 10);
			BreakBlock block = go.AddComponent<BreakBlock>();
			block.BreakPlayer = true;
			block.sprite = go.AddComponent<tk2dSprite>();
			block.sprite.SetSprite("block");
			GameObject smoke = Scenes.Make("breakEffect", go);
			smoke.AddComponent<ParticleSystem>();
			smoke.AddComponent<BrokenSmoke_CJ>();
			return block;
		}

		[Fact]
		public void BreakBlock_BreaksWhenTheRunnerOrAnIcicleHitsIt()
		{
			Player p = Play(1, 2);
			// One block in the running lane 15 ahead, and one 60 ahead and 60 high with an icicle
			// trigger overlapping it.
			BreakBlock inWay = PlaceBlock(15, 31);
			BreakBlock above = PlaceBlock(60, 60);
			GameObject icicle = Place("Icicle", 60, 60);
			icicle.AddComponent<Rigidbody>().useGravity = false;
			EngineHost.RunSeconds(0.5f);
			// Both blocks are flagged for deletion within half a second, inactive by 1.5 seconds,
			// and the runner ends past the first block's position.
			Assert.True(inWay.DeleteFlg);
			Assert.True(above.DeleteFlg);
			Assert.True(Logged("Play SE_BLOCK_BREAK"));
			EngineHost.RunSeconds(1f);
			Assert.False(inWay.gameObject.activeSelf);
			Assert.False(above.gameObject.activeSelf);
			Assert.True(p.transform.position.x > inWay.transform.position.x);
		}

		[Fact]
		public void Balloon_RisesAndPopsOnANeedle()
		{
			Play(1, 2);
			// A balloon 54 high under a part, with a solid needle just above it at 60.
			GameObject bubble = Place("Bubble", 60, 54, solid: true, parent: Part);
			bubble.AddComponent<Rigidbody>().useGravity = false;
			bubble.AddComponent<BubbleSc>();
			Place("Needle", 60, 60, solid: true);
			EngineHost.RunSeconds(0.5f);
			// Once rising, the balloon has no parent.
			Assert.Null(bubble.transform.parent);
			Assert.True(bubble.transform.position.y > 54);
			EngineHost.RunSeconds(1.5f);
			Assert.True(Logged("Play SE_BALLOON_BREAK"));
			// Unity's bool conversion on an object is false once the object has been destroyed.
			Assert.False(bubble);
		}

		[Fact]
		public void Airplane_FliesOffWhenTheRunnerTouchesIt()
		{
			Player p = Play(1, 2);
			// A plane 20 ahead at running height.
			GameObject plane = Place("Airplane", 20, 31);
			plane.AddComponent<tk2dSprite>().SetSprite("airplane");
			Airplane airplane = plane.AddComponent<Airplane>();
			airplane.particleOb = Scenes.Make<ParticleSystem>("Letters", plane);
			EngineHost.RunSeconds(0.2f);
			// After 0.2 seconds it is still less than 20 ahead; a second later it is more than 60
			// ahead.
			Assert.InRange(plane.transform.position.x - p.transform.position.x, 0, 20);
			EngineHost.RunSeconds(1f);
			Assert.True(plane.transform.position.x > p.transform.position.x + 60);
		}

		[Fact]
		public void RiverFlowsAndHeaves_EffectDeleteRemovesTheEffect()
		{
			Play(2, 1, start: false);
			// A river at height 13, given one water child through its mRiverObj field.
			RiverDirection river = Scenes.Make<RiverDirection>("River", null, 0, 13);
			GameObject water = Scenes.Make("river", river.gameObject);
			Scenes.Set(river, "mRiverObj", new[] { water });
			EffectDelete effect = Scenes.Make<EffectDelete>("Effect");
			// With a 0.5 second delay the effect still exists at 0.4 seconds and is gone by 0.6.
			effect.Delay = 0.5f;
			EngineHost.RunSeconds(0.4f);
			// In 0.4 seconds the water slides more than 10 to the left and the river rises above
			// 13.5.
			Assert.True(water.transform.localPosition.x < -10);
			Assert.True(river.transform.position.y > 13.5f);
			Assert.True(effect);
			EngineHost.RunSeconds(0.2f);
			Assert.False(effect);
		}

		[Fact]
		public void RivalAction_PushesTheRival()
		{
			Play(1, 8);
			Rival rival = TheRival;
			// A trigger 60 tall, 8 ahead of the rival, pushes with (0, 80). The peak height over
			// 50 frames is kept because the rise is brief.
			BoxCollider push = Scenes.Make<BoxCollider>("Push", null, rival.transform.position.x + 8, 40);
			push.isTrigger = true;
			push.size = new Vector3(3, 60, 10);
			push.gameObject.AddComponent<RivalAction>().Move = new Vector2(0, 80);
			float top = 0;
			for (int i = 0; i < 50; i++) { EngineHost.RunFrames(1); top = Mathf.Max(top, rival.transform.position.y); }
			// 31 + 40: more than 40 above running height.
			Assert.True(top > 31 + 40);
		}
	}
}
