// Stands in for UnityEngine's Time, Input, Screen, Application, PlayerPrefs (kept in a file), SystemInfo, QualitySettings and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1;

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
		internal static void ResetClock()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0;
			frameCount = 0;
			timeScale = 1;
		}
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32, Menu = 319 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Input as the host injects it: a tap is the button down for one frame, then up in the next.</summary>
	public static class Input
	{
		static readonly Queue<Vector2> taps = new Queue<Vector2>();
		static readonly Queue<KeyCode> keys = new Queue<KeyCode>();
		static bool down, held, up;
		static KeyCode keyDown;

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Always zero in this stub, unlike Unity, which reads the device's accelerometer.
		/// </summary>
		public static Vector3 acceleration => Vector3.zero;
		/// <summary>
		/// Only button 0 ever reports a press in this stub, while Unity also tracks the right and
		/// middle buttons (1 and 2).
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && keyDown == key;
		/// <summary>
		/// Each injected tap also counts as one touch, in the frame it goes down and the frame it
		/// goes up, and has no Moved or Stationary phase; Unity reports touches only from a touch
		/// screen.
		/// </summary>
		public static int touchCount => down || up ? 1 : 0;
		public static Touch GetTouch(int index)
		{
			if (index != 0 || touchCount == 0) throw new ArgumentException("Index out of bounds.");
			return new Touch { position = mousePosition, phase = down ? TouchPhase.Began : TouchPhase.Ended };
		}

		internal static void QueueTap(Vector2 p) => taps.Enqueue(p);
		internal static void QueueKey(KeyCode k) => keys.Enqueue(k);

		internal static void BeginFrame()
		{
			keyDown = keys.Count > 0 ? keys.Dequeue() : KeyCode.None;
			if (held) { held = down = false; up = true; return; }
			up = false;
			if (taps.Count > 0)
			{
				mousePosition = taps.Dequeue();
				down = held = true;
			}
		}
		internal static void ResetState()
		{
			taps.Clear(); keys.Clear();
			down = held = up = false;
			keyDown = KeyCode.None;
			mousePosition = Vector3.zero;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 by 1920 in this stub, unlike Unity, which reports the real screen or
		/// window size.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class Application
	{
		static string persistent;

		/// <summary>GAME_DATA_DIR, or a folder under the user's home; created when first asked for.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (persistent == null)
				{
					string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(dir))
						dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
					Directory.CreateDirectory(dir);
					persistent = dir;
				}
				return persistent;
			}
		}
		/// <summary>The game's source folder (src/), where Unity would have its Assets folder.</summary>
		public static string dataPath => PrefabLoader.SourceDir;
		public static string streamingAssetsPath => Path.Combine(PrefabLoader.SourceDir, "StreamingAssets");
		/// <summary>
		/// Always true here, while in Unity it is false in the Editor outside Play mode.
		/// </summary>
		public static bool isPlaying => true;
		public static int targetFrameRate { get; set; } = -1;
		static bool isQuitting;

		/// <summary>Sends OnApplicationQuit to every object and saves PlayerPrefs.</summary>
		public static void Quit()
		{
			if (isQuitting) return;
			isQuitting = true;
			Lifecycle.Quit();
			PlayerPrefs.Save();
		}
		internal static void ResetPaths() { persistent = null; isQuitting = false; }
	}

	/// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		internal static string deviceId;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, JsonElement>();
				if (File.Exists(FilePath))
				{
					using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath));
					if (doc.RootElement.TryGetProperty("device", out JsonElement d)) deviceId = d.GetString();
					if (doc.RootElement.TryGetProperty("values", out JsonElement v))
						foreach (JsonProperty p in v.EnumerateObject()) values[p.Name] = p.Value.Clone();
				}
				return values;
			}
		}

		static void Set(string key, object v)
		{
			Values[key] = JsonSerializer.SerializeToElement(v);
			Save();
		}

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) =>
			Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) =>
			Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			var o = new Dictionary<string, object> { ["device"] = DeviceId, ["values"] = Values };
			File.WriteAllText(FilePath, JsonSerializer.Serialize(o, new JsonSerializerOptions { WriteIndented = true }));
		}

		/// <summary>A stable id made on first use and kept in the same file (DeleteAll keeps it).</summary>
		internal static string DeviceId
		{
			get
			{
				_ = Values;
				if (deviceId == null) { deviceId = Guid.NewGuid().ToString("N"); Save(); }
				return deviceId;
			}
		}

		/// <summary>Forgets what was read, so the file is read again (tests that change GAME_DATA_DIR).</summary>
		internal static void Forget() { values = null; deviceId = null; }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A random id kept in the prefs file in this stub, unlike Unity, which derives it from the
		/// device.
		/// </summary>
		public static string deviceUniqueIdentifier => PlayerPrefs.DeviceId;
	}

	public enum ShadowQuality { Disable, HardOnly, All }
	public static class QualitySettings
	{
		public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("[Error] " + message);
		public static void LogException(Exception e) => Lifecycle.Report(e);
	}
}
