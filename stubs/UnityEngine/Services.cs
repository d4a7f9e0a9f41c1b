// Stands in for Unity's static services: Time, Random, Debug, Application, PlayerPrefs, Resources,
// SystemInfo, Screen, Input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float _time;
		static float _levelLoadTime;
		static float _deltaTime;
		static float _timeScale = 1f;

		public static float time { get { return _time; } }
		public static float deltaTime { get { return _deltaTime; } }
		public static float timeSinceLevelLoad { get { return _time - _levelLoadTime; } }

		public static float timeScale
		{
			get { return _timeScale; }
			set { _timeScale = Math.Max(0f, value); }
		}

		internal static void Advance(float frameTime)
		{
			_deltaTime = frameTime * _timeScale;
			_time += _deltaTime;
		}

		internal static void LevelLoaded()
		{
			_levelLoadTime = _time;
		}
	}

	public static class Random
	{
		static System.Random _random = new System.Random();

		public static int seed
		{
			set { _random = new System.Random(value); }
		}

		public static float value
		{
			get { return (float)_random.NextDouble(); }
		}

		// max is exclusive.
		public static int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			return (int)(min + (long)(_random.NextDouble() * ((long)max - min)));
		}

		// max is inclusive.
		public static float Range(float min, float max)
		{
			return min + (float)_random.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}

		// The stack down to the engine's reflective call.
		internal static void LogException(Exception e)
		{
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
			foreach (string line in (e.StackTrace ?? "").Split('\n'))
			{
				if (line.Contains("InvokeStub_") || line.Contains(" System.Reflection."))
				{
					break;
				}
				Console.Error.WriteLine(line.TrimEnd());
			}
		}
	}

	public static class Application
	{
		static string _persistentDataPath;
		internal static string _loadedLevelName = "";

		/// <summary>
		/// Fixed values on any machine, whereas Unity reports the running platform and the system's
		/// language.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		/// <summary>
		/// Kept, but it has no effect on frame pacing here.
		/// </summary>
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get { return _loadedLevelName; } }

		// The UNITY_PERSISTENT_DATA_PATH environment variable, else a folder under the temp folder.
		public static string persistentDataPath
		{
			get
			{
				if (_persistentDataPath == null)
				{
					string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					if (string.IsNullOrEmpty(path))
					{
						path = Path.Combine(Path.GetTempPath(), "UnityPersistentData");
					}
					Directory.CreateDirectory(path);
					_persistentDataPath = path;
				}
				return _persistentDataPath;
			}
		}

		public static void LoadLevel(string name)
		{
			UnityHost.LoadLevel(name, false);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return UnityHost.LoadLevel(levelName, false);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			return UnityHost.LoadLevel(levelName, true);
		}

		public static void Quit()
		{
			UnityHost.Quit();
		}

		public static void OpenURL(string url)
		{
			// Only logs the URL, whereas Unity opens it.
			Debug.Log("OpenURL " + url);
		}
	}

	// Kept as key=value lines in a file under persistentDataPath.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> _values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null)
				{
					_values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int eq = line.IndexOf('=');
							if (eq > 0)
							{
								_values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
							}
						}
					}
				}
				return _values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string s;
			int v;
			return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string s;
			return Values.TryGetValue(key, out s) ? s : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values)
			{
				lines.Add(Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value));
			}
			File.WriteAllLines(FilePath, lines.ToArray());
		}
	}

	public static class Resources
	{
		// What the start registered under path (UnityHost.RegisterResource), else null.
		public static Object Load(string path)
		{
			return UnityHost.LoadResource(path);
		}

		/// <summary>
		/// Does nothing, whereas Unity's version unloads unused assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
		}
	}

	public class TextAsset : Object
	{
		string _text = "";

		public string text
		{
			get { return _text; }
			set { _text = value; }
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return "unity-host-" + Environment.MachineName.ToLowerInvariant() + ":" + Application.persistentDataPath; }
		}

		public static string deviceModel
		{
			get { return "UnityHost"; }
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size on any host, whereas Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class Input
	{
		internal static KeyCode? _keyDown;

		/// <summary>
		/// No touches ever arrive: touchCount stays 0 and GetTouch throws for every index.
		/// </summary>
		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index)
		{
			throw new IndexOutOfRangeException("No touch " + index);
		}

		// True during the frame after UnityHost.PressKey(key).
		public static bool GetKeyDown(KeyCode key)
		{
			return _keyDown == key;
		}
	}

	public struct Touch
	{
		public int fingerId { get; }
		public Vector2 position { get; }
		public TouchPhase phase { get; }
		public float deltaTime { get; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		Escape
	}

	public enum RuntimePlatform
	{
		IPhonePlayer,
		LinuxPlayer
	}

	public enum SystemLanguage
	{
		Chinese,
		English,
		Japanese,
		Korean
	}
}
