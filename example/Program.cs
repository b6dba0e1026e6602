/*
 * Starts the example: resets and seeds EngineHost, applies the options, loads the named scene
 * (Title by default) and runs one frame. It then passes each console line to Commands until it
 * quits or input ends, and saves PlayerPrefs.
 */
using System;
using UnityEngine;

namespace ChalkDashExample
{
	// dotnet run --project example [-- [--prefs FILE] [--platform NAME] [--language NAME] [SceneName]]
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = "Title";
			EngineHost.Reset();
			EngineHost.Seed(Environment.TickCount);
			for (int i = 0; i < args.Length; i++)
			{
				// An option with no value after it, or any other word, becomes the scene name; the
				// last such word wins.
				if (args[i] == "--prefs" && i + 1 < args.Length) EngineHost.PrefsPath = args[++i];
				else if (args[i] == "--platform" && i + 1 < args.Length) EngineHost.Platform = Enum.Parse<RuntimePlatform>(args[++i]);
				else if (args[i] == "--language" && i + 1 < args.Length) EngineHost.Language = Enum.Parse<SystemLanguage>(args[++i]);
				else scene = args[i];
			}
			EngineHost.LogSink = Console.WriteLine;
			Scenes.RegisterAll();
			EngineHost.LoadScene(scene);
			EngineHost.RunFrames(1);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!Commands.Run(line, Console.Out)) break;
			}
			PlayerPrefs.Save();
			return 0;
		}
	}
}
