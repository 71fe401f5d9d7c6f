// A plain stand-in for the Unity engine (not Unity's code): time, application, saved preferences,
// input that the start program sets, the screen, random numbers, the log and small types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		/// <summary>Seconds since the start that no timeScale stops (NGUI's tweens run on these).</summary>
		public static float realtimeSinceStartup { get { return (float)Engine.unscaledTime; } }
		public static float deltaTime;
		public static float timeScale = 1f;
		public static int frameCount;
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int targetFrameRate;
		/// <summary>Loads the level at the end of this frame.</summary>
		public static void LoadLevel(int level) { Engine.LoadLevel(level); }
		public static void Quit() { Engine.quit = true; }
	}

	/// <summary>Kept in a plain file of key=value lines, so the values last from one run to the next.</summary>
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static string readPath;
		static Dictionary<string, int> values;
		/// <summary>The file is read once for each path; every SetInt writes it back.</summary>
		static Dictionary<string, int> Read()
		{
			if (readPath == path) return values;
			readPath = path;
			values = !File.Exists(path) ? new Dictionary<string, int>()
				: File.ReadAllLines(path).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1]));
			return values;
		}
		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return Read().TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> all = Read();
			all[key] = value;
			File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>Set by the start program from its commands.</summary>
	public static class Input
	{
		public static HashSet<string> keys = new HashSet<string>();
		public static bool mouseDown;
		public static Vector3 mousePosition, acceleration;
		internal static void Clear() { keys.Clear(); mouseDown = false; mousePosition = acceleration = Vector3.zero; }
		public static bool GetKey(string name) { return keys.Contains(name); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key.ToString().ToLowerInvariant()); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
	}

	public static class GUI
	{
		/// <summary>Where the start program clicks the immediate-mode GUI this frame (pixels from the top left).</summary>
		public static Vector2? click;
		public static bool Button(Rect rect, string text) { return click.HasValue && rect.Contains(click.Value); }
	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class Random
	{
		static System.Random r = new System.Random();
		public static int seed { set { r = new System.Random(value); } }
		public static int Range(int min, int max) { return max <= min ? min : r.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)r.NextDouble() * (max - min); }
		public static float value { get { return (float)r.NextDouble(); } }
		public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		internal double until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum KeyCode { Space }
	public enum WrapMode { Default, Once, ClampForever }
	public enum RuntimePlatform { LinuxPlayer, Android }
}
