using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, empty player prefs, a seeded Random, the game's singletons
/// cleared, the build settings registered and the log captured.
/// </summary>
public abstract class GameTest
{
	public const float FrameTime = 1f / 30f;
	protected readonly List<string> log = new List<string>();

	// Statics that outlive EngineHost.Reset: the singletons keep a destroyed object ("instance ?? Create").
	static readonly (Type type, string[] fields)[] statics = {
		(typeof(GameData), new[] { "instance", "achievements" }),
		(typeof(GameCenter), new[] { "instance" }),
		(typeof(IapManager), new[] { "instance", "isCharacterPurchase" }),
		(typeof(GameResources), new[] { "instance" }),
		(typeof(AudioFx), new[] { "instance", "destroyed" }),
		(typeof(Translations), new[] { "instance" }),
		(typeof(SceneScript), new[] { "currentScene" }),
		(typeof(AdsHelper), new[] { "adsShowing", "pendingAction" }),
		(typeof(PlayScene), new[] { "startGameResultView" }),
	};

	protected GameTest(int seed = 1)
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(seed);
		ClearSingletons();
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
		GooglePlayGames.PlayGamesPlatform.Scores.Clear();
		GooglePlayGames.PlayGamesPlatform.Progress.Clear();
		UnityEngine.Purchasing.StandardPurchasingModule.PayForTesting = false;
		Heyzap.HZIncentivizedAd.nextAdIncomplete = false;
		Heyzap.HZBannerAd.shown = false;
		BuildSettings.Register();
		EngineHost.onLog = line => log.Add(line);
		EngineHost.onOpenURL = null;
		EngineHost.onQuit = null;
	}

	/// <summary>Sets every listed static back to its default (null, false).</summary>
	protected static void ClearSingletons()
	{
		foreach (var (type, fields) in statics)
			foreach (string name in fields) {
				FieldInfo f = type.GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				Assert.True(f != null, type.Name + "." + name + " not found");
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
	}

	/// <summary>A quit and a new start of the game: the objects and singletons go, the player prefs are read from their file.</summary>
	protected static void Restart()
	{
		Application.Quit();
		EngineHost.Reset();
		typeof(PlayerPrefs).GetField("prefs", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		ClearSingletons();
		BuildSettings.Register();
	}

	protected void AssertNoExceptions()
	{
		var bad = log.Where(l => l.Contains("Exception:")).ToList();
		Assert.True(bad.Count == 0, string.Join("\n", bad));
	}

	protected static void Frames(float seconds)
	{
		for (float t = 0; t < seconds - 0.001f; t += FrameTime)
			EngineHost.Frame(FrameTime);
	}

	/// <summary>Runs frames until done() holds; fails after the given seconds of real time.</summary>
	protected static void FramesUntil(Func<bool> done, double seconds = 10)
	{
		var end = DateTime.UtcNow.AddSeconds(seconds);
		while (!done()) {
			Assert.True(DateTime.UtcNow < end, "timed out");
			EngineHost.Frame(FrameTime);
			System.Threading.Thread.Sleep(1);
		}
	}

	/// <summary>Loads a scene: one frame builds it, a second runs its Start.</summary>
	protected static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		EngineHost.Frame(FrameTime);
		EngineHost.Frame(FrameTime);
	}

	protected static IEnumerable<GameObject> ActiveObjects()
	{
		return EngineHost.Roots.Where(go => go.activeInHierarchy)
			.SelectMany(go => go.GetComponentsInChildren<Transform>()).Select(t => t.gameObject);
	}

	/// <summary>Clicks the last active object of that name that takes clicks, then runs a frame.</summary>
	protected static void Click(string name)
	{
		var go = ActiveObjects().LastOrDefault(o => o.name == name && o.GetComponent<IPointerClickHandler>() != null);
		Assert.True(go != null, "no clickable " + name);
		foreach (var handler in go.GetComponents<IPointerClickHandler>())
			handler.OnPointerClick(new PointerEventData(EventSystem.current));
		EngineHost.Frame(FrameTime);
	}

	protected static List<string> Texts()
	{
		return ActiveObjects().Select(go => go.GetComponent<Text>()).Where(t => t != null && t.enabled).Select(t => t.text).ToList();
	}
}
