// Stand-in for the Unity 4 engine's static services: Time and Input (driven by the host's frames
// and commands), Random, Screen, Application, Debug, PlayerPrefs (ints in a plain text file),
// Resources (a blank prefab placeholder: the prefabs are not in the project) and the Android bridge
// (a stand-in for the phone's activity that prints `[java] METHOD(ARGS)` and answers nothing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public sealed class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float realtimeSinceStartup { get { return Engine.realTime; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; internal set; }
		public Vector2 position { get; internal set; }
	}

	public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }

	public sealed class Input
	{
		public static Vector3 acceleration { get { return Engine.acceleration; } }
		public static int touchCount { get { return Engine.touches.Count; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		public static bool GetKey(string name) { return Engine.keys.Contains(name); }
		public static bool GetKeyDown(string name) { return Engine.keysDown.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(key.ToString().Replace("Arrow", "").ToLowerInvariant()); }
		/// <summary>
		/// Only button 0 is reported, and other buttons are always false, unlike Unity, which
		/// reports each button.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
	}

	public sealed class Random
	{
		static System.Random generator = new System.Random();
		static int seedValue;

		public static int seed
		{
			get { return seedValue; }
			set { seedValue = value; generator = new System.Random(value); }
		}

		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		/// <summary>
		/// The max is excluded here, unlike Unity, whose float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public sealed class Screen
	{
		/// <summary>
		/// The size is fixed at 960 by 640, unlike Unity, which reports the real screen.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public sealed class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

		public static void Quit()
		{
			Engine.QuitRequested = true;
			Engine.Print("[quit]");
		}

		public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot " + filename); }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Engine.Print("[log] " + message); }
	}

	public sealed class PlayerPrefs
	{
		public static string Path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(Path)) return;
			foreach (string line in File.ReadAllLines(Path))
			{
				int eq = line.LastIndexOf('=');
				int v;
				if (eq > 0 && int.TryParse(line.Substring(eq + 1), out v)) values[line.Substring(0, eq)] = v;
			}
		}

		static void Save() { File.WriteAllLines(Path, values.Select(p => p.Key + "=" + p.Value)); }

		public static int GetInt(string key) { int v; return values.TryGetValue(key, out v) ? v : 0; }

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			// Each SetInt writes the file at once, unlike Unity, which writes on quit or on
			// PlayerPrefs.Save.
			Save();
		}

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}
	}

	public sealed class Resources
	{
		internal static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

		// A prefab placeholder named after the path's last part; it is not in the scene.
		public static Object Load(string path)
		{
			GameObject prefab;
			// Any path gives an object, unlike Unity, which gives null where no asset is at that
			// path.
			if (!cache.TryGetValue(path, out prefab)) cache[path] = prefab = new GameObject(path.Split('/').Last(), false);
			return prefab;
		}
	}

	public class AndroidJavaObject
	{
		public static readonly List<string> Calls = new List<string>();
		readonly string className;

		internal AndroidJavaObject(string className) { this.className = className; }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		public void Call(string methodName, params object[] args)
		{
			string call = methodName + "(" + string.Join(", ", args) + ")";
			Calls.Add(call);
			Engine.Print("[java] " + call);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
