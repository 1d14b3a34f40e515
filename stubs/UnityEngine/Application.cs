// Stand-in for the Unity engine (not Unity's code): the application, time, settings storage,
// resources, logging, the device and the platform's social sign-in. What the host may set or read
// is public here.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum RuntimePlatform {
		OSXEditor,
		OSXWebPlayer,
		WindowsWebPlayer,
		WindowsEditor,
		IPhonePlayer,
		IPadPlayer,
		Android
	}

	public static class Application {
		/// <summary>Host-settable; an editor platform by default.</summary>
		public static RuntimePlatform platform;
		public static string loadedLevelName = "";
		/// <summary>What OpenURL and Quit were asked, for the host to read.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		public static bool QuitRequested;

		internal static void Reset() {
			platform = RuntimePlatform.OSXEditor;
			loadedLevelName = "";
			OpenedURLs.Clear();
			QuitRequested = false;
		}

		public static void LoadLevel(string name) {
			Engine.LoadLevel(name);
		}

		public static void OpenURL(string url) {
			OpenedURLs.Add(url);
		}

		public static void Quit() {
			QuitRequested = true;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;

		internal static void Reset() {
			time = deltaTime = timeSinceLevelLoad = realtimeSinceStartup = 0;
			frameCount = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}

	/// <summary>Settings storage, kept in memory.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) {
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "") {
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	public static class Resources {
		/// <summary>The prefab the host registered under path (Engine.RegisterResource).</summary>
		public static Object Load(string path) {
			return Engine.Load(path);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("ERROR: " + message);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color) {
		}
	}

	public static class Random {
		static System.Random generator = new System.Random(0);

		internal static void Reset() {
			generator = new System.Random(0);
		}

		public static int Range(int min, int max) {
			return max > min ? generator.Next(min, max) : min;
		}

		public static float Range(float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public enum iPhoneGeneration {
		Unknown,
		iPhone,
		iPhone3G,
		iPhone3GS,
		iPodTouch1Gen,
		iPodTouch2Gen,
		iPodTouch3Gen,
		iPad1Gen,
		iPhone4,
		iPodTouch4Gen
	}

	public static class iPhoneSettings {
		/// <summary>Host-settable device generation.</summary>
		public static iPhoneGeneration generation;
	}

	/// <summary>The platform's sign-in (a sign-in service, not rebuilt): it always succeeds.</summary>
	public static class Social {
		public sealed class LocalUser {
			public void Authenticate(Action<bool> callback) {
				callback(true);
			}
		}

		public static readonly LocalUser localUser = new LocalUser();
		/// <summary>How often the leaderboard was asked for, for the host to read.</summary>
		public static int LeaderboardUIShown;

		public static void ShowLeaderboardUI() {
			LeaderboardUIShown++;
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}
}
