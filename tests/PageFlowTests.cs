/*
 * Drives a PlayField's PageManager frame by frame and checks page timing, pausing, numbering, hole
 * hit tests and the arcade mode's page setups. The constructor swaps in default setups with a 1 s
 * creation interval, so times can be read off the events PlayField's listener callbacks append,
 * such as "create 1" or "flip 2".
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PageFlowTests : GameTest
{
	readonly PlayField field;

	public PageFlowTests()
	{
		field = PlayField.Create();
		field.setups = n => {
			var ps = new PageSetup();
			ps.ResetToDefault();
			ps.CreationInterval = 1f;
			return ps;
		};
		EngineHost.Frame(FrameTime);
	}

	// Runs frames and notes when each event first happened.
	Dictionary<string, float> Run(float seconds, Dictionary<string, float> times = null)
	{
		times = times ?? new Dictionary<string, float>();
		for (float t = 0; t < seconds; t += FrameTime) {
			EngineHost.Frame(FrameTime);
			// events keeps growing, so only a name's first appearance records a time; passing an
			// earlier dictionary back in keeps its times.
			foreach (string e in field.events)
				if (!times.ContainsKey(e)) times[e] = Time.time;
			Assert.True(field.pages.NumPages <= 2, "a flipped page stays");
		}
		return times;
	}

	[Fact]
	public void PagesComeOneIntervalApartFlipInOneAndAHalfAndHalfFlipOnTheWay()
	{
		field.pages.Paused = false;
		var at = Run(3.4f);
		float dt = 2.5f * FrameTime;
		Assert.InRange(at["create 2"] - at["create 1"], 1f - dt, 1f + dt);
		Assert.InRange(at["create 3"] - at["create 2"], 1f - dt, 1f + dt);
		// A flip of 1.5 s is half done at 0.7 of it.
		Assert.InRange(at["half 1"] - at["create 1"], 1.05f - dt, 1.05f + dt);
		Assert.InRange(at["flip 1"] - at["create 1"], 1.5f - dt, 1.5f + dt);
		Assert.InRange(at["flip 2"] - at["create 2"], 1.5f - dt, 1.5f + dt);
		Assert.True(field.events.IndexOf("half 2") < field.events.IndexOf("flip 2"));
		// Counting from page 1's creation, pages 1 to 4 came at about 0, 1, 2 and 3 s and pages 1
		// and 2 flipped at 1.5 and 2.5 s, leaving pages 3 and 4.
		Assert.Equal(3, field.pages.FirstPage.PageNum);
		Assert.Equal(2, Object.FindObjectsOfType<PageControl>().Length);

		// Twice the speed halves the time between pages.
		var page3 = field.pages.FirstPage;
		field.pages.PageSpeed = 2;
		Run(1.1f, at);
		Assert.InRange(at["create 6"] - at["create 5"], 0.5f - dt, 0.5f + dt);
		// A flipped page's materials go with it.
		Assert.All(new[] { page3.mat1, page3.mat1b, page3.mat1c, page3.mat2 }, m => Assert.True(m == null));
	}

	[Fact]
	public void PausedPagesNeitherMoveNorComeAndGoOnFromWhereTheyStopped()
	{
		field.pages.Paused = false;
		Run(0.5f);
		var page = field.pages.FirstPage;
		float progress = page.AnimationProgress;
		field.pages.Paused = true;
		Run(5f);
		Assert.Equal(progress, page.AnimationProgress);
		Assert.Equal(new[] { "create 1" }, field.events);

		// Page 2 was due 0.53 s and the half flip 0.58 s after the pause.
		field.pages.Paused = false;
		// A 0.7 s run reaches both events due at 0.53 and 0.58 s, but not page 1's flip, which
		// still needs about 1 s.
		Run(0.7f);
		Assert.Equal(new[] { "create 1", "create 2", "half 1" }, field.events);
	}

	[Fact]
	public void ClearingOrEndingTheGameNumbersFromOneAgain()
	{
		field.pages.Paused = false;
		Run(2.1f);
		Assert.Equal(2, field.pages.NumPages);
		field.pages.ClearPages();
		// The old pages go and page 1 comes at once.
		EngineHost.Frame(FrameTime);
		Assert.Single(Object.FindObjectsOfType<PageControl>());
		Assert.Equal(1, field.pages.FirstPage.PageNum);

		int from = field.events.Count;
		Run(1.1f);
		Assert.Contains("create 2", field.events.GetRange(from, field.events.Count - from));
		// Game over followed by a new page restarts numbering at 1 without ClearPages.
		field.pages.OnGameOver();
		field.pages.CreateNextPage();
		Assert.Equal("create 1", field.events[field.events.Count - 1]);
	}

	[Fact]
	public void APageIsPassedOnlyFromInsideItsHoleCell()
	{
		field.pages.CreateNextPage();
		var pc = field.pages.FirstPage;
		var ps = pc.PageSetup;
		var hole = new Vector3(ps.HolePos.x, 0, ps.HolePos.y);
		var half = ps.CellSize * 0.5f;
		Assert.True(pc.TestPass(hole));
		// The y offset of 5 is ignored; only x and z are measured against half a cell, and 0.99
		// versus 1.01 brackets the edge.
		Assert.True(pc.TestPass(hole + new Vector3(half.x * 0.99f, 5f, -half.y * 0.99f)));
		Assert.False(pc.TestPass(hole + new Vector3(half.x * 1.01f, 0, 0)));
		Assert.False(pc.TestPass(hole - new Vector3(0, 0, half.y * 1.01f)));
	}

	[Fact]
	public void ArcadePagesPutTheHoleOnTheEdgeFirstAndNeverTwiceInARow()
	{
		var f = field;
		f.setups = null;
		var ps = f.logic.GetPageSetup(1);
		Assert.Equal((3, 3, 2, 1), (ps.NumCols, ps.NumRows, ps.holex, ps.holey));
		Assert.Equal(2f, ps.CreationInterval);
		int px = ps.holex, py = ps.holey;
		// Each of pages 2 to 60 needs a valid hole that differs from the page before; pages up to
		// 5 keep it in column 0 or 2.
		for (int n = 2; n <= 60; n++) {
			ps = f.logic.GetPageSetup(n);
			Assert.True(ps.CheckPosition(ps.holex, ps.holey));
			Assert.False(ps.holex == px && ps.holey == py, "page " + n + " repeats the hole");
			if (n <= 5) Assert.True(ps.holex == 0 || ps.holex == 2);
			Assert.Equal(n <= 50, ps.ShowCellBox);
			px = ps.holex; py = ps.holey;
		}
		Assert.Equal(1.9f, f.logic.GetPageSetup(7).CreationInterval);
		Assert.Equal(1.9f * Mathf.Pow(0.92f, 5), f.logic.GetPageSetup(20).CreationInterval, 4);
		Assert.Equal(1f, f.logic.GetPageSetup(24).CreationInterval);
		Assert.Equal(1.9f, f.logic.GetPageSetup(25).CreationInterval);

		var hard = PlayField.Create(GameMode.HardMode);
		ps = hard.logic.GetPageSetup(1);
		Assert.Equal((5, 5, 4, 1), (ps.NumCols, ps.NumRows, ps.holex, ps.holey));
		Assert.Equal(1f, hard.logic.GetObjectScale());
		Assert.Equal(1.3f, f.logic.GetObjectScale());
	}
}
