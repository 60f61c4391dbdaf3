// Stand-in for the Unity engine's services: Time on the simulated clock, Input fed by the host,
// Application (scenes, quit, URLs), Debug on standard output, and PlayerPrefs kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		static double scaledTime;
		public static float time => (float)scaledTime;
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Reset() { timeScale = 1; scaledTime = 0; deltaTime = realtimeSinceStartup = 0; frameCount = 0; }

		internal static void Advance()
		{
			frameCount++;
			realtimeSinceStartup += Engine.FrameTime;
			// Every frame lasts exactly Engine.FrameTime, scaled by timeScale, in this stub,
			// unlike Unity, where deltaTime is the measured time of the last frame.
			deltaTime = Engine.FrameTime * timeScale;
			scaledTime += (double)Engine.FrameTime * timeScale;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	public static class Input
	{
		static bool pressQueued, releaseQueued;
		static readonly List<Touch> touchQueue = new List<Touch>();
		static readonly List<Touch> held = new List<Touch>();
		static readonly HashSet<KeyCode> keyQueue = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseDownThisFrame, mouseUpThisFrame;

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDownThisFrame;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUpThisFrame;

		internal static void Reset()
		{
			pressQueued = releaseQueued = mouseDownThisFrame = mouseUpThisFrame = false;
			touchQueue.Clear(); held.Clear(); keyQueue.Clear(); keysDown.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}

		internal static void Queue(Vector2 point, bool press, bool release)
		{
			mousePosition = point;
			pressQueued |= press;
			releaseQueued |= release;
		}

		internal static void QueueTouch(Vector2 point, TouchPhase phase) => touchQueue.Add(new Touch { position = point, phase = phase, fingerId = held.Count });
		internal static void QueueKey(KeyCode key) => keyQueue.Add(key);

		/// <summary>Makes the queued input this frame's input; a finger left down stays as a stationary touch.</summary>
		internal static void BeginFrame()
		{
			mouseDownThisFrame = pressQueued;
			mouseUpThisFrame = releaseQueued;
			pressQueued = releaseQueued = false;
			keysDown.UnionWith(keyQueue);
			keyQueue.Clear();
			var list = held.Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToList();
			foreach (var t in touchQueue)
			{
				list.RemoveAll(h => h.position == t.position);
				list.Add(t);
			}
			touchQueue.Clear();
			touches = list.ToArray();
			held.Clear();
			held.AddRange(list.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled));
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			mouseDownThisFrame = mouseUpThisFrame = false;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum RuntimePlatform { Android, IPhonePlayer }

	public class AsyncOperation { }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Always Android in this stub, unlike Unity, which reports the platform actually running,
		/// so Game.isIphone is false here.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		/// <summary>
		/// Fixed at a local network in this stub, unlike Unity, which reports the device's current
		/// connection.
		/// </summary>
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>Loads at the end of the frame, destroying every object not kept by DontDestroyOnLoad.</summary>
		public static void LoadLevel(string name) => Engine.RequestLoad(name, false);
		public static void LoadLevel(int index) => Engine.RequestLoad(index);
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { Engine.RequestLoad(name, true); return new AsyncOperation(); }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
		/// <summary>
		/// Only logs the address in this stub, unlike Unity, which opens it in the device's
		/// browser.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Output(message?.ToString() ?? "Null");
		public static void LogError(object message) => Engine.Output("Error: " + message);
	}

	/// <summary>Saved in the file named by PLAYERPREFS_FILE (default ~/.figure-skating-prefs), written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string p && p != ""
			? p : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".figure-skating-prefs");

		internal static void Reset() => values = null;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				foreach (var line in File.ReadAllLines(FilePath))
				{
					var parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string key = Unescape(parts[1]), v = Unescape(parts[2]);
					values[key] = parts[0] == "i" ? int.Parse(v) : parts[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
				}
				return values;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
				if (s[i] == '\\' && i + 1 < s.Length) { i++; b.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
				else b.Append(s[i]);
			return b.ToString();
		}

		static void Set(string key, object value) { Values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key) => Get(key, 0);
		public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
		public static float GetFloat(string key) => Get(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
		public static string GetString(string key) => Get(key, "");
		public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			var lines = Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t" +
				Escape(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString()));
			File.WriteAllLines(FilePath, lines);
		}
	}
}
