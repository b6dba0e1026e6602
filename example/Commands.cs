/*
 * Turns one console line into an engine action. The first space-separated word picks the command
 * and the rest are parsed as its arguments. After the EngineHost call, most commands advance the
 * engine by frames so the effect shows. A bad or missing argument prints a usage line and touches
 * nothing.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace ChalkDashExample
{
	// The example's commands, one a line; false on quit.
	public static class Commands
	{
		// The numbers float.Parse takes.
		const NumberStyles Number = NumberStyles.Float | NumberStyles.AllowThousands;

		public static bool Run(string line, TextWriter output)
		{
			// Runs of spaces give no empty words, so "  send  Player  Jump " yields send, Player
			// and Jump.
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			switch (w[0])
			{
			case "quit":
				return false;
			case "send":
				if (w.Length < 3) { output.WriteLine("usage: send <object> <Message>"); break; }
				// One frame still runs when no object took the message.
				if (!EngineHost.Send(w[1], w[2])) output.WriteLine("no active object " + w[1]);
				EngineHost.RunFrames(1);
				break;
			case "key":
				if (w.Length < 2 || !Enum.TryParse(w[1], out KeyCode key)) { output.WriteLine("usage: key <KeyCode>"); break; }
				EngineHost.PressKey(key);
				EngineHost.RunFrames(2);
				break;
			case "mouse":
				if (w.Length < 4 || !float.TryParse(w[2], Number, CultureInfo.InvariantCulture, out float x)
					|| !float.TryParse(w[3], Number, CultureInfo.InvariantCulture, out float y)) { output.WriteLine("usage: mouse down|move|up <x> <y>"); break; }
				// Any second word other than down or up counts as a move.
				if (w[1] == "down") EngineHost.MouseDown(x, y);
				else if (w[1] == "up") EngineHost.MouseUp(x, y);
				else EngineHost.MouseMove(x, y);
				EngineHost.RunFrames(1);
				break;
			case "wait":
				if (w.Length < 2 || !float.TryParse(w[1], Number, CultureInfo.InvariantCulture, out float seconds)) { output.WriteLine("usage: wait <seconds>"); break; }
				EngineHost.RunSeconds(seconds);
				break;
			case "screen":
				foreach (string s in EngineHost.ScreenLines()) output.WriteLine("  " + s);
				break;
			default:
				output.WriteLine("unknown command: " + w[0]);
				break;
			}
			return true;
		}
	}
}
