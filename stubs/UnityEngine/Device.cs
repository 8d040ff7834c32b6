// Stands in for the phone under Unity: time, touch and keys, screen, application, device facts, logs, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Replaces device input and output: each frame takes the next queued touch and key,
	/// PlayerPrefs live in memory and go to a tab-separated file, and logs and device effects print
	/// to the console.
	/// </summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape, Menu }
	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly Queue<Touch?> touches = new Queue<Touch?>();
		static readonly Queue<KeyCode> keys = new Queue<KeyCode>();
		static Touch? touch;
		static KeyCode key;

		// Queues one frame's touch (null: no finger) or key; each frame takes the next.
		public static void QueueTouch(Touch? t) => touches.Enqueue(t);
		public static void QueueKey(KeyCode k) => keys.Enqueue(k);
		internal static void NextFrame()
		{
			touch = touches.Count > 0 ? touches.Dequeue() : null;
			key = keys.Count > 0 ? keys.Dequeue() : KeyCode.None;
		}
		internal static void Clear() { touches.Clear(); keys.Clear(); touch = null; key = KeyCode.None; }

		public static int touchCount => touch.HasValue ? 1 : 0;
		/// <summary>
		/// The index is ignored: any index gives this frame's one touch.
		/// </summary>
		public static Touch GetTouch(int index) => touch.Value;
		/// <summary>
		/// No mouse here: the position is always zero and no button is ever down, unlike Unity.
		/// </summary>
		public static Vector3 mousePosition => Vector3.zero;
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
		public static bool GetKey(KeyCode k) => k != KeyCode.None && key == k;
	}

	public static class Screen
	{
		public static int width = 480, height = 800;
	}

	public static class Application
	{
		/// <summary>
		/// Always Android here, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string loadedLevelName { get; internal set; } = "";
		public static bool quit { get; internal set; }
		public static void LoadLevel(string name) => Engine.RequestLoad(name);
		public static AsyncOperation LoadLevelAsync(string name) => Engine.RequestLoad(name);
		/// <summary>
		/// Prints the address instead of opening it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
		public static void Quit() { quit = true; PlayerPrefs.Save(); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => "35824005111111";
		public static int systemMemorySize = 1024;
	}

	public static class Debug
	{
		public static bool isDebugBuild => false;
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
		public static void LogError(object message) => Console.WriteLine("error: " + message);
	}

	public static class iPhoneKeyboard
	{
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public static class iPhoneUtils
	{
		public static void Vibrate() => Console.WriteLine("vibrate");
	}

	// Values by key; the console keeps them in a file (the device's storage), tests in memory.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static string file;

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key, int value = 0) => values.TryGetValue(key, out object v) && v is int i ? i : value;
		public static float GetFloat(string key, float value = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : value;
		public static string GetString(string key, string value = "") => values.TryGetValue(key, out object v) && v is string s ? s : value;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();

		public static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] part = line.Split('\t');
				if (part.Length < 3) continue;
				values[part[1]] = part[0] == "int" ? int.Parse(part[2]) : part[0] == "float" ? float.Parse(part[2], CultureInfo.InvariantCulture) : (object)part[2];
			}
		}

		public static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
				lines.Add((pair.Value is int ? "int" : pair.Value is float ? "float" : "string") + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}
	}
}
