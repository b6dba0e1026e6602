using System;
using UnityEngine;

namespace ChalkDashExample
{
	// dotnet run --project example [-- [--prefs FILE] [SceneName]]
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = "Title";
			string prefs = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
				else scene = args[i];
			}
			EngineHost.Reset();
			EngineHost.LogSink = Console.WriteLine;
			Scenes.RegisterAll();
			if (prefs != null) EngineHost.PrefsPath = prefs;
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
