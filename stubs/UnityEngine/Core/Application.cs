// Stand-in for the Unity engine: Application, Time, Input, Debug, LayerMask and the engine's enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Engine enums and statics cut down to run in a plain process: isPlaying is always true and
	/// isEditor false, and persistentDataPath is a PlayerData folder under the working directory,
	/// created on each read. systemLanguage falls back to English where Unity gives Unknown.
	/// OpenURL only calls a host hook. Quit destroys every object and saves player prefs before its
	/// hook. KeyCode has only Escape, LogError adds an "Error: " prefix, and NameToLayer knows only
	/// the built-in layer names.
	/// </summary>
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum KeyCode { Escape = 27 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum LogType { Error, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void RaiseLogMessage(string condition, LogType type) { logMessageReceived?.Invoke(condition, "", type); }

		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }

		// A folder of the current directory, so a start keeps its progress.
		public static string persistentDataPath
		{
			get {
				string path = Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get {
				string english = CultureInfo.CurrentUICulture.EnglishName;
				int cut = english.IndexOf(" (", StringComparison.Ordinal);
				if (cut >= 0) english = english.Substring(0, cut);
				return Enum.TryParse(english, out SystemLanguage lang) && lang != SystemLanguage.Unknown ? lang : SystemLanguage.English;
			}
		}

		public static void OpenURL(string url) { EngineHost.onOpenURL?.Invoke(url); }

		// The engine disables and destroys its objects, then writes the player prefs, when the application quits.
		public static void Quit()
		{
			Runtime.DestroyAll(go => true);
			PlayerPrefs.Save();
			EngineHost.onQuit?.Invoke();
		}

		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }

		internal static void Reset() { deltaTime = time = frameCount = 0; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void Press(KeyCode key) { pressed.Add(key); }
		internal static void BeginFrame()
		{
			down.UnionWith(pressed);
			pressed.Clear();
		}
		internal static void EndFrame() { down.Clear(); }
		internal static void Reset()
		{
			pressed.Clear();
			down.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString(), LogType.Log); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogError(object message) { Write("Error: " + message, LogType.Error); }
		public static void LogException(Exception exception) { Write("Exception: " + exception, LogType.Exception); }

		static void Write(string line, LogType type)
		{
			EngineHost.onLog?.Invoke(line);
			Application.RaiseLogMessage(line, type);
		}
	}

	public struct LayerMask
	{
		static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static int NameToLayer(string layerName) { return layerName == "" ? -1 : Array.IndexOf(builtin, layerName); }
	}
}
