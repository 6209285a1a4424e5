// Stand-in for Unity's runtime services (UnityEngine): time, log, saved preferences, the player's
// platform and screen, touch input and the phone's vibration. The host sets the platform, the screen
// size and the touches; PlayerPrefs are kept in a file so they survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		/// <summary>The file the values are kept in.</summary>
		public static string path = "playerprefs.txt";
		static Dictionary<string, int> values;
		static string loadedFrom;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null || loadedFrom != path)
				{
					values = File.Exists(path)
						? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
					loadedFrom = path;
				}
				return values;
			}
		}

		/// <summary>Forgets what is in memory, so the next read comes from the file as after a restart.</summary>
		internal static void Reload() { values = null; }

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	public enum RuntimePlatform { WindowsEditor, OSXPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string identifier = "com.example.game";
		public static int targetFrameRate = -1;

		public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { LeftArrow, RightArrow }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
	}

	public static class Input
	{
		/// <summary>The touches of the current frame, set by the host.</summary>
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return mouseButtonsDown.Contains(button); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("[vibrate]"); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
