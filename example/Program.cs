// The start: plays the Unity player for the game. It builds JawDropper_Start (the logo scene needs the
// device SDK and is skipped), sends the SDK's init callback, runs frames, and reads typed commands.
//
//   dotnet run --project example [-- --data <folder>] [--frames <n>] [--fast]
//
// --data sets persistentDataPath (the save, the prefs); --frames boots, runs n frames, prints the
// screen and exits; --fast runs frames without waiting for real time.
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
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--fast")
				{
					Fast = true;
				}
				if (i + 1 == args.Length)
				{
					break;
				}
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
			Frames(1);
			// The device SDK's profile callback, which marks RalratiaManager inited.
			Commands.SendSdk("RalratiaiOSListener", "OnProfilePass", "");
			if (headlessFrames >= 0)
			{
				Frames(headlessFrames);
				Commands.ShowScreen();
				return 0;
			}
			Frames(FramesPerCommand);
			Commands.ShowScreen();
			Console.WriteLine("Type help for the commands.");
			// The game runs on while the player types, as on a device; a command is taken between two
			// frames, and the next one waits for the frames it asked for.
			System.Collections.Concurrent.BlockingCollection<string> lines = new System.Collections.Concurrent.BlockingCollection<string>();
			System.Threading.Thread reader = new System.Threading.Thread(() =>
			{
				string l;
				while ((l = Console.ReadLine()) != null)
				{
					lines.Add(l);
				}
				lines.CompleteAdding();
			});
			reader.IsBackground = true;
			reader.Start();
			int wait = 0;
			bool prompted = false;
			while (!UnityHost.quitRequested)
			{
				if (wait > 0)
				{
					Frames(1);
					wait--;
					continue;
				}
				if (!prompted)
				{
					Console.Write("> ");
					Console.Out.Flush();
					prompted = true;
				}
				string line;
				if (!lines.TryTake(out line))
				{
					if (lines.IsCompleted)
					{
						break;
					}
					Frames(1);
					continue;
				}
				prompted = false;
				if (Console.IsInputRedirected)
				{
					Console.WriteLine(line);
				}
				wait = Commands.Run(line.Trim());
				if (wait < 0)
				{
					break;
				}
			}
			if (!UnityHost.quitRequested)
			{
				Application.Quit();
			}
			return 0;
		}

		// Frames at the player's pace, one per 1/30 s of real time (the game time each frame advances),
		// so that waits on the network (sockets answer in real time) last as long as on a device.
		// --fast runs them back to back.
		public static bool Fast;

		static readonly System.Diagnostics.Stopwatch Clock = System.Diagnostics.Stopwatch.StartNew();
		static long _frames;

		public static void Frames(int count)
		{
			for (int i = 0; i < count && !UnityHost.quitRequested; i++)
			{
				UnityHost.RunFrames(1);
				_frames++;
				long wait = _frames * 1000L / 30 - Clock.ElapsedMilliseconds;
				if (Fast || wait < -1000)
				{
					// behind by more than a second (a long command): the pace starts again from now
					_frames = Clock.ElapsedMilliseconds * 30 / 1000;
				}
				else if (wait > 0)
				{
					System.Threading.Thread.Sleep((int)wait);
				}
			}
		}
	}
}
