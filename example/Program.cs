// The start: does the engine's part for the game on the engine stand-in. It registers the
// scenes, opens Main, runs frames and reads commands from standard input.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Each simulated frame advances the game by 1/30 s, and Wait, tap and drag all count time in
	/// these steps.
	/// </summary>
	const float FrameTime = 1f / 30f;
	/// <summary>
	/// Set only by the onQuit callback; it ends both the command loop and any Wait in progress.
	/// </summary>
	static bool quit;

	/// <summary>
	/// Prints log lines, URL opens, quits and scene loads, registers the scenes, loads Main and
	/// runs one second of frames before reading the first command.
	/// </summary>
	static void Main()
	{
		EngineHost.onLog = s => Console.WriteLine("log: " + s);
		EngineHost.onOpenURL = url => Console.WriteLine("open url: " + url);
		EngineHost.onQuit = () => { Console.WriteLine("quit"); quit = true; };
		SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene: " + scene.name);

		BuildSettings.Register();
		SceneManager.LoadScene("Main");
		Wait(1f);

		string line;
		// Reading stops at the end of input or as soon as the game has quit.
		while (!quit && (line = Console.ReadLine()) != null) {
			// RemoveEmptyEntries keeps repeated spaces from producing empty arguments.
			var args = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (args.Length == 0 || args[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			// A missing argument or a number that fails to parse throws here; the message is
			// printed and the next line is read.
			try {
				Run(args);
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
		// The engine saves the player's progress when the application quits.
		if (!quit) Application.Quit();
	}

	/// <summary>
	/// Whatever follows "key", Escape is the key pressed; click and key then run two frames so the
	/// result shows in the next "show".
	/// </summary>
	static void Run(string[] args)
	{
		switch (args[0]) {
		case "show": Show(); break;
		case "click": Click(string.Join(" ", args.Skip(1))); Wait(2 * FrameTime); break;
		case "key": EngineHost.PressKey(KeyCode.Escape); Wait(2 * FrameTime); break;
		case "tap": Tap(new Vector2(float.Parse(args[1]), float.Parse(args[2]))); break;
		case "tapcell": TapCell(int.Parse(args[1]), int.Parse(args[2])); break;
		case "drag": Drag(float.Parse(args[1])); break;
		case "wait": Wait(float.Parse(args[1])); break;
		case "load": SceneManager.LoadScene(args[1]); Wait(FrameTime); break;
		case "quit": Application.Quit(); break;
		default: Console.WriteLine("commands: show, click NAME, key escape, tap X Y, tapcell C R, drag DX, wait SECONDS, load SCENE, quit"); break;
		}
	}

	/// <summary>
	/// The 0.001 s slack absorbs float drift: Wait(2 * FrameTime) runs frames at t = 0 and t =
	/// 1/30, then stops at t ≈ 0.0667, so it runs two frames rather than three; Wait(0) runs none.
	/// </summary>
	static void Wait(float seconds)
	{
		for (float t = 0; t < seconds - 0.001f && !quit; t += FrameTime) {
			EngineHost.Frame(FrameTime);
		}
	}

	/// <summary>
	/// Lists every object under an active root, the root included, leaving out those inside a panel
	/// moved off screen.
	/// </summary>
	static GameObject[] ActiveObjects()
	{
		return EngineHost.Roots.Where(go => go && go.activeInHierarchy)
			.SelectMany(go => go.GetComponentsInChildren<Transform>())
			.Where(t => !SlidOut(t))
			.Select(t => t.gameObject).ToArray();
	}

	// A sliding panel (UIShowHideControl) hides by moving out of the screen, staying active.
	static bool SlidOut(Transform t)
	{
		// Only the nearest UIShowHideControl up the chain decides; on an 800-pixel-wide screen a
		// panel at x = 900 in root space gives |900| > 400 and counts as slid out.
		for (; t != null; t = t.parent) {
			if (t.GetComponent<UIShowHideControl>() != null) {
				var p = t.root.InverseTransformPoint(t.position);
				return Mathf.Abs(p.x) > Screen.width / 2f || Mathf.Abs(p.y) > Screen.height / 2f;
			}
		}
		return false;
	}

	/// <summary>
	/// Builds a slash-separated path from the root, such as "Canvas/Menu/Play", which Click matches
	/// by its end.
	/// </summary>
	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	/// <summary>
	/// A button is printed with its enabled non-empty child texts as its label, so texts inside
	/// buttons are not printed again on their own; line breaks become " | " to keep one line per
	/// object.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
		foreach (var go in ActiveObjects()) {
			var button = go.GetComponent<Button>();
			var toggle = go.GetComponent<Toggle>();
			var text = go.GetComponent<Text>();
			if (button != null && button.enabled) {
				string label = string.Join(" ", go.GetComponentsInChildren<Text>().Where(x => x.enabled && !string.IsNullOrEmpty(x.text)).Select(x => x.text));
				Console.WriteLine("  button " + go.name + (label.Length > 0 ? " \"" + label + "\"" : "") + (button.interactable ? "" : " [off]"));
			} else if (toggle != null) {
				Console.WriteLine("  toggle " + go.name + (toggle.isOn ? " on" : " off"));
			} else if (text != null && text.enabled && !string.IsNullOrEmpty(text.text) && !InButton(go.transform)) {
				Console.WriteLine("  text " + go.name + ": " + text.text.Replace("\n", " | "));
			}
		}
		ShowPlayField();
	}

	/// <summary>
	/// True when t or any of its ancestors has a Button.
	/// </summary>
	static bool InButton(Transform t)
	{
		return t != null && (t.GetComponent<Button>() != null || InButton(t.parent));
	}

	static void ShowPlayField()
	{
		var pm = PageManager.Instance;
		// Outside the play scene there is no page or playground, so nothing more is printed.
		if (pm == null || pm.FirstPage == null || PlayGround.Instance == null) return;
		var ps = pm.FirstPage.PageSetup;
		Console.WriteLine(string.Format("  page {0}: {1}x{2}, hole {3},{4}", pm.FirstPage.PageNum, ps.NumCols, ps.NumRows, ps.holex, ps.holey));
		var control = UnityEngine.Object.FindObjectOfType<PlaySceneControl>();
		if (control != null) {
			int x, y;
			ps.PositionToCell(control.PlayerPosition, out x, out y);
			Console.WriteLine(string.Format("  player {0},{1}", x, y));
		}
		var items = new StringBuilder();
		PlayGround.Instance.ForEachItems(ic => {
			// Eaten items are left out of the list.
			if (ic.IsEaten) return;
			int x, y;
			ps.PositionToCell(ic.transform.position, out x, out y);
			items.Append(string.Format(" {0}@{1},{2}", ic.itemType, x, y));
		});
		if (items.Length > 0) Console.WriteLine("  items" + items);
	}

	static void Click(string name)
	{
		// Matches the whole name or the end of the path after a slash; the last match in hierarchy
		// order wins.
		var go = ActiveObjects().LastOrDefault(o => (o.name == name || PathOf(o.transform).EndsWith("/" + name))
			&& o.GetComponent<IPointerClickHandler>() != null);
		if (go == null) {
			Console.WriteLine("no clickable " + name);
			return;
		}
		var data = new PointerEventData(EventSystem.current);
		foreach (var handler in go.GetComponents<IPointerClickHandler>()) {
			handler.OnPointerClick(data);
		}
	}

	/// <summary>
	/// Looked up again for each phase, since a handler may show or hide objects in between.
	/// </summary>
	static EventTrigger[] Triggers()
	{
		return ActiveObjects().Select(go => go.GetComponent<EventTrigger>()).Where(et => et != null && et.enabled).ToArray();
	}

	/// <summary>
	/// The position is in screen pixels; press, one frame, release and click, then one more frame.
	/// </summary>
	static void Tap(Vector2 pos)
	{
		var data = new PointerEventData(EventSystem.current) { position = pos, pressPosition = pos };
		foreach (var et in Triggers()) et.OnPointerDown(data);
		Wait(FrameTime);
		foreach (var et in Triggers()) et.OnPointerUp(data);
		foreach (var et in Triggers()) et.OnPointerClick(data);
		Wait(FrameTime);
	}

	static void TapCell(int c, int r)
	{
		// The cell's world position is projected through the main camera to screen pixels for Tap.
		var pos = Camera.main.WorldToScreenPoint(PlayGround.CellPosAt(c, r));
		Tap(new Vector2(pos.x, pos.y));
	}

	/// <summary>
	/// Moves from the screen centre in ten equal horizontal steps, one frame each; dx = 200 gives
	/// 20 pixels per step and ends 200 pixels right of centre.
	/// </summary>
	static void Drag(float dx)
	{
		const int steps = 10;
		var start = new Vector2(Screen.width / 2, Screen.height / 2);
		var data = new PointerEventData(EventSystem.current) { position = start, pressPosition = start };
		foreach (var et in Triggers()) et.OnPointerDown(data);
		foreach (var et in Triggers()) et.OnBeginDrag(data);
		for (int i = 0; i < steps; i++) {
			data.delta = new Vector2(dx / steps, 0);
			data.position += data.delta;
			foreach (var et in Triggers()) et.OnDrag(data);
			Wait(FrameTime);
		}
		foreach (var et in Triggers()) et.OnEndDrag(data);
		foreach (var et in Triggers()) et.OnPointerUp(data);
		Wait(FrameTime);
	}
}
