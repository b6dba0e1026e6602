using System.Collections.Generic;
using System.IO;
using System.Linq;
using ChalkDashExample;
using UnityEngine;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChalkDashTests
{
	// Base of the tests: a fresh engine with the example's scenes, driven by the example's commands.
	public abstract class GameTest
	{
		protected GameTest()
		{
			// Reset comes first so the scenes register into the fresh engine, not the last test's.
			EngineHost.Reset();
			EngineHost.LogSink = null;
			Define.Language = string.Empty;	// the game keeps the language it read once
			Scenes.RegisterAll();
		}

		protected static void Load(string scene)
		{
			EngineHost.LoadScene(scene);
			// One frame lets the new scene's objects start before a test reads them.
			EngineHost.RunFrames(1);
		}

		// Runs example commands, one a line; returns what they printed.
		protected static string Run(params string[] lines)
		{
			var output = new StringWriter();
			foreach (string line in lines) Commands.Run(line, output);
			return output.ToString();
		}

		protected static List<string> Log { get { return EngineHost.Log; } }

		protected static bool Logged(string text) { return EngineHost.Log.Any(l => l.Contains(text)); }

		protected static string Screen() { return string.Join("\n", EngineHost.ScreenLines()); }
	}
}
