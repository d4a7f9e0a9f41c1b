// The start: plays the Unity player for the game. It builds JawDropper_Start (the logo scene needs the
// device SDK and is skipped), sends the SDK's init callback, runs frames, and reads typed commands.
//
//   dotnet run --project example [-- --data <folder>] [--frames <n>]
//
// --data sets persistentDataPath (the save, the prefs); --frames boots, runs n frames, prints the
// screen and exits.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Example
{
	static class Program
	{
		// Frames run after each command, so its effects (Start, Destroy, scene loads) land.
		const int FramesPerCommand = 10;

		static int Main(string[] args)
		{
			int headlessFrames = -1;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--data")
				{
					Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.GetFullPath(args[i + 1]));
				}
				else if (args[i] == "--frames")
				{
					headlessFrames = int.Parse(args[i + 1]);
				}
			}
			Console.WriteLine("persistentDataPath: " + Application.persistentDataPath);
			Scenes.Register();
			Application.LoadLevel("JawDropper_Start");
			UnityHost.RunFrames(1);
			// The device SDK's profile callback, which marks RalratiaManager inited.
			Commands.SendSdk("RalratiaiOSListener", "OnProfilePass", "");
			if (headlessFrames >= 0)
			{
				UnityHost.RunFrames(headlessFrames);
				Commands.ShowScreen();
				return 0;
			}
			UnityHost.RunFrames(FramesPerCommand);
			Commands.ShowScreen();
			Console.WriteLine("Type help for the commands.");
			string line;
			while (!UnityHost.quitRequested && (line = ReadLine()) != null)
			{
				if (!Commands.Run(line.Trim()))
				{
					break;
				}
				if (!UnityHost.quitRequested && Commands.RunsFrames(line))
				{
					UnityHost.RunFrames(FramesPerCommand);
				}
			}
			return 0;
		}

		static string ReadLine()
		{
			Console.Write("> ");
			Console.Out.Flush();
			string line = Console.ReadLine();
			if (line != null && Console.IsInputRedirected)
			{
				Console.WriteLine(line);
			}
			return line;
		}
	}
}
