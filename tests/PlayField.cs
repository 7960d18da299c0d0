using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The play field without the Play scene: a PageManager with its PageBuilder, a PlayGround with
/// its item factory and position marks, and GameLogic over the real ArcadePlayLogic and
/// ArcadeMode. It stands where PlaySceneControl stands and records what the logic tells it.
/// </summary>
public class PlayField : MonoBehaviour, GameLogicContext, PlayGroundListener, PageManagerListener
{
	public PageManager pages;
	public PlayGround ground;
	public ArcadePlayLogic play;
	public GameLogic logic;
	public Texture highlight = new Texture2D(1, 1) { name = "highlight" };

	public int score, coins, failed, gameOver;
	public bool magnet, shield;
	public readonly List<string> events = new List<string>();
	public readonly List<ItemType> eaten = new List<ItemType>();
	// Replaces the mode's page setups when set.
	public Func<int, PageSetup> setups;

	public Vector3 PlayerPosition { get; set; }

	public static PlayField Create(GameMode mode = GameMode.EasyMode)
	{
		var f = new GameObject("Field").AddComponent<PlayField>();
		var pm = new GameObject("Pages");
		var builder = pm.AddComponent<PageBuilder>();
		builder.pagesLink = pm.transform;
		builder.page1Prefab = Template("Page1");
		builder.page2Prefab = Template("Page2");
		f.pages = pm.AddComponent<PageManager>();
		f.pages.listener = f;
		// As the scene's Start does: the pages wait for the game to start.
		f.pages.Paused = true;

		f.ground = new GameObject("PlayGround").AddComponent<PlayGround>();
		f.ground.listener = f;
		f.ground.itemFactory = new GameObject("Items").AddComponent<ItemFactory>();
		var prefabs = new List<GameObject>();
		for (var t = ItemType.SilverCoin; t < ItemType.ItemIdEnd; t++) {
			var item = new GameObject(t.ToString());
			item.AddComponent<ItemControl>().itemType = t;
			item.SetActive(false);
			prefabs.Add(item);
		}
		f.ground.itemFactory.itemPrefabs = prefabs.ToArray();
		f.ground.positionMarks = new GameObject("Marks").AddComponent<PlayerPositionMarks>();
		f.ground.positionMarks.prefab = Template("Mark");
		f.ground.positionMarks.highlightTexture = f.highlight;

		f.play = f.gameObject.AddComponent<ArcadePlayLogic>();
		var modeLogic = f.gameObject.AddComponent<ArcadeMode>();
		f.logic = new GameLogic(f, f.play, modeLogic);
		f.logic.SetGameMode(mode);
		return f;
	}

	static GameObject Template(string name)
	{
		var go = new GameObject(name);
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = name };
		go.SetActive(false);
		return go;
	}

	/// <summary>As PlaySceneControl starts a run: page 1, the logic, then the pages move.</summary>
	public void StartGame(CharacterInfo charInfo)
	{
		pages.ClearPages();
		pages.CreateNextPage();
		logic.StartGame(charInfo);
		ground.OnStartGame();
	}

	void Update()
	{
		if (!logic.IsPaused()) logic.Update(Time.deltaTime);
	}

	/// <summary>Taps the front page's hole (or another cell of it) in ground space.</summary>
	public void Tap(int x, int y) { logic.OnInput(PlayGround.CellPosAt(x, y), 0); }
	public void TapHole() { Tap(pages.FirstPage.PageSetup.holex, pages.FirstPage.PageSetup.holey); }
	public void TapMiss() { var ps = pages.FirstPage.PageSetup; Tap(ps.holex == 0 ? 1 : 0, ps.holey); }

	public PageSetup GetPageSetup(int pageNum) { return setups != null ? setups(pageNum) : logic.GetPageSetup(pageNum); }
	public void OnCreatePage(PageControl pc) { events.Add("create " + pc.PageNum); }
	public void OnHalfFlipped(PageControl pc) { events.Add("half " + pc.PageNum); logic.OnHalfFlipped(pc); }
	public bool OnPageFlipped(PageControl pc) { events.Add("flip " + pc.PageNum); return logic.OnPageFlipped(pc); }

	public void MovePlayerTo(Vector3 pos, bool instantMove) { PlayerPosition = pos; }
	public void OnEatItem(ItemControl ic) { eaten.Add(ic.itemType); logic.OnEatItem(ic); }
	public float GetObjectScale() { return logic.GetObjectScale(); }

	public void ShowMagnet(bool v) { magnet = v; }
	public void ShowShield(bool v) { shield = v; }
	public void AddCoin(int count) { if (count > 0) coins += count; }
	public void CreateTextFx(Vector3 pos, string txt, Color color) { events.Add("fx " + txt + (color == Color.red ? " red" : " yellow")); }
	public void AddScore(int v) { score += v; }
	public void UpdateView() { }
	public void OnFailed() { failed++; pages.Paused = true; }
	public void OnGameOver() { gameOver++; pages.OnGameOver(); pages.Paused = true; }
}
