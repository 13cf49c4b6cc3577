// Part of the stand-in for the engine's player on the phone, the host (stubs/Player).
// The player program: starts the game and reads a person's commands from standard input, one a
// line, printing what the person would see. It ends when the game quits or the input ends.
//   run N                  run N frames (1/60 s each)
//   until MODE [N]         run until the game shows MODE (at most N frames, default 3600)
//   tap PATH               tap the button at PATH (a name, or names from the parent down with '/')
//   type PATH TEXT         type TEXT into the input field at PATH
//   slide PATH VALUE       move the slider at PATH to VALUE
//   touch X Y | move X Y | release     the finger on the screen, in pixels from the bottom left
//   back                   the back key
//   answer ok|yes|no       answer the open native message or dialog
//   background             send the app to the background and back
//   show                   show the screen (images with their place, for touch and move)
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if(Array.IndexOf(args, "--log") >= 0) EngineLoop.Log = Console.Error;
			Host host = new Host();
			host.Boot();
			string line;
			while(!host.Quit && (line = Console.ReadLine()) != null) {
				string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
				if(words.Length == 0 || words[0].StartsWith("#")) continue;
				Console.WriteLine("> " + line.Trim());
				try {
					Execute(host, words);
				}
				catch(Exception e) when(e is FormatException || e is IndexOutOfRangeException) {
					Console.WriteLine("? " + line.Trim());
				}
			}
			if(host.Quit) Console.WriteLine("the app has quit");
			return 0;
		}

		static float Number(string word)
		{
			return float.Parse(word, CultureInfo.InvariantCulture);
		}

		static void Execute(Host host, string[] words)
		{
			switch(words[0]) {
			case "run":
				host.Run((int)Number(words[1]));
				break;
			case "until":
				string[] until = (words[1] + (words.Length > 2 ? " " + words[2] : string.Empty)).Split(' ');
				bool reached = host.RunUntil(until[0], until.Length > 1 ? (int)Number(until[1]) : 3600);
				Console.WriteLine(reached ? "mode " + host.Mode : "still in mode " + host.Mode);
				break;
			case "tap":
				if(!host.Tap(words[1])) Console.WriteLine("no button " + words[1]);
				break;
			case "type":
				if(!host.Type(words[1], words.Length > 2 ? words[2] : string.Empty)) Console.WriteLine("no input field " + words[1]);
				break;
			case "slide":
				if(!host.Slide(words[1], Number(words[2]))) Console.WriteLine("no slider " + words[1]);
				break;
			case "touch":
				string[] at = words[2].Split(' ');
				host.Touch(Number(words[1]), Number(at[0]));
				break;
			case "move":
				host.Move(Number(words[1]), Number(words[2]));
				break;
			case "release":
				host.Release();
				break;
			case "back":
				host.Back();
				break;
			case "answer":
				if(!host.Answer(words[1])) Console.WriteLine("no dialog is open");
				break;
			case "background":
				host.Background();
				break;
			case "show":
				Console.Write(host.Show());
				break;
			default:
				Console.WriteLine("? " + words[0]);
				break;
			}
		}
	}
}
