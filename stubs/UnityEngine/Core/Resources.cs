// Stand-in for the Unity engine: Resources (registered prefabs, then files beside the program), PlayerPrefs, JsonUtility.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".json", ".txt", ".bytes" }, imageExtensions = { ".png", ".jpg" };

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = LoadPrefab(path) ?? LoadFile(path, systemTypeInstance);
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		// A registered prefab is built once, as an inert asset.
		static Object LoadPrefab(string path)
		{
			if (!EngineHost.prefabBuilders.TryGetValue(path, out Func<Object> build)) return null;
			if (!loaded.TryGetValue(path, out Object asset) || asset == null)
				loaded[path] = asset = Runtime.BuildInert(build);
			return asset;
		}

		static Object LoadFile(string path, Type type)
		{
			bool image = type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Sprite) || type == typeof(Object);
			string key = path + "|" + (type == typeof(Sprite) ? "sprite" : image ? "texture" : "text");
			if (loaded.TryGetValue(key, out Object asset)) return asset;
			string file = FindFile(path, textExtensions);
			if (file != null) asset = new TextAsset(File.ReadAllText(file));
			else if (image && (file = FindFile(path, imageExtensions)) != null) {
				// An image file gives a blank 1 by 1 texture here, whatever the file holds; Unity
				// loads the image's own pixels and size.
				var texture = new Texture2D(1, 1);
				asset = type == typeof(Sprite) ? Sprite.Create(texture, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)) : texture;
			}
			if (asset == null) return null;
			asset.name = Path.GetFileNameWithoutExtension(file);
			return loaded[key] = asset;
		}

		// Names are matched ignoring case, as on the engine's own file systems.
		static string FindFile(string path, string[] extensions)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length && dir != null; i++) {
				string part = parts[i];
				if (i < parts.Length - 1) {
					dir = Directory.Exists(dir) ? Array.Find(Directory.GetDirectories(dir), d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase)) : null;
					continue;
				}
				if (!Directory.Exists(dir)) return null;
				return Array.Find(Directory.GetFiles(dir), f => string.Equals(Path.GetFileNameWithoutExtension(f), part, StringComparison.OrdinalIgnoreCase)
					&& Array.IndexOf(extensions, Path.GetExtension(f).ToLowerInvariant()) >= 0);
			}
			return null;
		}
	}

	public static class PlayerPrefs
	{
		// Each key keeps its kind ("int" or "string") and its value as text.
		static Dictionary<string, string[]> prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		static Dictionary<string, string[]> Prefs
		{
			get {
				if (prefs == null)
					prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : new Dictionary<string, string[]>();
				return prefs;
			}
		}

		static string Get(string key, string kind)
		{
			return Prefs.TryGetValue(key, out string[] v) && v[0] == kind ? v[1] : null;
		}
		static void Set(string key, string kind, string value) { Prefs[key] = new[] { kind, value }; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key, "int");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}
		public static string GetString(string key, string defaultValue = "") { return Get(key, "string") ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "string", value); }
		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}
		/// <summary>
		/// The file is written only when Save or DeleteAll runs; Unity also writes player prefs
		/// when the application quits.
		/// </summary>
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs)); }
	}

	public static class JsonUtility
	{
		/// <summary>
		/// System.Text.Json writes public fields and public properties but skips private fields
		/// marked SerializeField; Unity's JsonUtility writes public and SerializeField fields and
		/// no properties.
		/// </summary>
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) { return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options); }
	}
}
