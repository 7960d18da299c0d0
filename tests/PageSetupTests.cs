using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PageSetupTests
{
	static PageSetup Grid(int cols, int rows, System.Func<int, int, bool> allowed = null)
	{
		var ps = new PageSetup();
		ps.ResetToDefault();
		ps.NumCols = cols;
		ps.NumRows = rows;
		ps.PositionFunc = allowed;
		return ps;
	}

	static Vector3 Ground(Vector2 p) { return new Vector3(p.x, 7f, p.y); }

	static (int, int) Cell(PageSetup ps, Vector3 pos)
	{
		int x, y;
		ps.PositionToCell(pos, out x, out y);
		return (x, y);
	}

	[Fact]
	public void CellsLieInsideTheBordersAndOnlyAllowedOnesAreVisited()
	{
		var ps = Grid(4, 3, (x, y) => x != 1);
		ps.PageSize = new Vector2(6, 5);
		ps.LbBorder = new Vector2(1, 0.5f);
		ps.RtBorder = new Vector2(1, 1.5f);
		// (6 - 2) / 4 wide, (5 - 2) / 3 tall; centres from the left-bottom border.
		Assert.Equal(new Vector2(1, 1), ps.CellSize);
		Assert.Equal(new Vector2(1.5f, 1f), ps.CellPosAt(0, 0));
		Assert.Equal(new Vector2(4.5f, 3f), ps.CellPosAt(3, 2));
		ps.holex = 2; ps.holey = 1;
		Assert.Equal(new Vector2(3.5f, 2f), ps.HolePos);

		Assert.False(ps.CheckPosition(-1, 0));
		Assert.False(ps.CheckPosition(4, 0));
		Assert.False(ps.CheckPosition(0, 3));
		Assert.False(ps.CheckPosition(1, 1));
		Assert.True(ps.CheckPosition(3, 2));

		var visited = new List<Vector2>();
		ps.ForeachCells(visited.Add);
		Assert.Equal(9, visited.Count);
		Assert.DoesNotContain(ps.CellPosAt(1, 0), visited);
		Assert.Equal(ps.CellPosAt(0, 0), visited[0]);
		Assert.Equal(ps.CellPosAt(3, 2), visited[8]);
	}

	[Fact]
	public void PositionToCellMapsGroundZToRowsClampsAndSnapsToTheCentre()
	{
		var ps = Grid(3, 3);
		// Default borders: cells of 0.9 from (1.15, 1.6).
		Assert.Equal((0, 0), Cell(ps, new Vector3(1.2f, 0, 1.7f)));
		Assert.Equal((2, 1), Cell(ps, new Vector3(3.8f, 99f, 2.6f)));
		Assert.Equal((1, 2), Cell(ps, new Vector3(2.1f, 0, 4.2f)));
		Assert.Equal((0, 2), Cell(ps, new Vector3(-20f, 0, 20f)));
		Assert.Equal((2, 0), Cell(ps, new Vector3(20f, 0, -20f)));

		var snapped = ps.PositionToCell(new Vector3(2.2f, 0.5f, 3.9f));
		var centre = ps.CellPosAt(1, 2);
		Assert.Equal(centre.x, snapped.x, 4);
		Assert.Equal(0.5f, snapped.y);
		Assert.Equal(centre.y, snapped.z, 4);
	}

	[Fact]
	public void AnInvalidCellMovesToTheOnlyValidCellWhereverItIs()
	{
		// Every ring of every radius is walked in full: one allowed cell is found from every start.
		for (int ax = 0; ax < 5; ax++)
			for (int ay = 0; ay < 5; ay++) {
				var ps = Grid(5, 5, (x, y) => x == ax && y == ay);
				for (int sx = 0; sx < 5; sx++)
					for (int sy = 0; sy < 5; sy++)
						Assert.Equal((ax, ay), Cell(ps, Ground(ps.CellPosAt(sx, sy))));
			}
		// No allowed cell at all: the clamped cell stays.
		Assert.Equal((4, 0), Cell(Grid(5, 5, (x, y) => false), new Vector3(99, 0, -99)));
	}

	[Fact]
	public void AnInvalidCellMovesToTheNearestValidCell()
	{
		var ps = Grid(5, 5, (x, y) => (x, y) == (1, 1) || (x, y) == (3, 3) || (x, y) == (4, 2) || (x, y) == (0, 4));
		var c = ps.CellPosAt(2, 2);
		var d = ps.CellSize * 0.3f;
		// Within the centre cell, the nearest of the ring's valid cells wins: lower-left,
		// upper-right or right.
		Assert.Equal((1, 1), Cell(ps, Ground(c - d)));
		Assert.Equal((3, 3), Cell(ps, Ground(c + d)));
		// A nearer ring wins over a farther one even when the farther cell's centre is closer.
		var far = Grid(5, 5, (x, y) => (x, y) == (4, 2) || (x, y) == (1, 3));
		Assert.Equal((1, 3), Cell(far, Ground(c + new Vector2(d.x * 1.6f, 0))));
		// Lower-left on a ring of radius 2.
		var lowLeft = Grid(5, 5, (x, y) => (x, y) == (0, 0) || (x, y) == (4, 4));
		Assert.Equal((0, 0), Cell(lowLeft, Ground(c - d)));
		Assert.Equal((4, 4), Cell(lowLeft, Ground(c + d)));
	}
}
