// Stand-in for Unity's services as the scripts use them: Debug (printed, and raised for tests to
// read), Time, Input (the finger, set by the host), Application, PlayerPrefs (in memory), LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		static void Write(string message, LogType type)
		{
			Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
			var handler = Application.logMessageReceived;
			if (handler != null) handler(message, "", type);
		}

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString(), LogType.Log); }
		public static void LogError(object message) { Write(message.ToString(), LogType.Error); }
		public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace, LogType.Exception); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}

	public static class Time
	{
		static float scale = 1;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Advance()
		{
			unscaledDeltaTime = Engine.FrameTime;
			deltaTime = Engine.FrameTime * scale;
			time += deltaTime;
		}

		internal static void Reset() { scale = 1; deltaTime = unscaledDeltaTime = time = 0; }
	}

	public static class Input
	{
		static bool down, wasDown, upEdge;
		public static Vector3 mousePosition { get; private set; }

		/// <summary>Stand-in only: the finger's state from now on, as the host sees it.</summary>
		public static void SetTouch(bool isDown, Vector3 position) { down = isDown; mousePosition = position; }

		internal static void NextFrame()
		{
			upEdge = !down && wasDown;
			wasDown = down;
		}

		public static bool GetMouseButton(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return upEdge; }
	}

	public static class Application
	{
		public static Action<string, string, LogType> logMessageReceived;
		public static string loadedLevelName { get; internal set; }

		/// <summary>At the end of the frame every object not kept by DontDestroyOnLoad goes and the scene is built.</summary>
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

		/// <summary>Stand-in only: the host names its layers.</summary>
		public static void AddLayer(string name, int layer) { layers[name] = layer; }

		public static int NameToLayer(string name) { int l; return layers.TryGetValue(name, out l) ? l : -1; }
	}
}
