/*
 * Three arcade difficulty levels place coins for each new page and pick random power-ups. Each one
 * runs the same chain of page-number tests in `CreateItems`. The first test that matches wins.
 * Early pages get hand-placed silver coins, and later pages pass growing counts to the base class
 * helpers `CreateItems` and `CreateCoins`. The levels differ in grid size, object scale, the
 * arguments they pass for each page band, and, for Hard, a power-up pool that grows with the page
 * number.
 */
using UnityEngine;


/// <summary>
/// Easy level on a 3x3 grid with objects at 1.3 scale. Every `CreateCoins` call here passes 0 and
/// 0f as its last two arguments, so only the count grows, from `numCols` up to `numCols`+3.
/// </summary>
internal class ArcadeModeLevelEasy : ArcadeModeLevelBase {
    public ArcadeModeLevelEasy() : base(
        numCols : 3,
        numRows: 3
    ) {
        objectScale = 1.3f;
    }

    /// <summary>
    /// The bands are tested in order: page 1, pages 2–3, any page from 4 on whose interval is
    /// longer than the previous page's, then upper bounds of 6, 16, 26, 36, 50 and 75, with a final
    /// band after that.
    /// </summary>
    override public void CreateItems(ArcadeMode mode, PageControl pc, int nextPageNum) {
        var ps = pc.PageSetup;
        if (nextPageNum == 1) {
            CreateItemsForFirstPage(mode, pc);
        }
        else if (nextPageNum <= 3) {
            int passCol, passRow;
            // Only the row of the pass position is used. The loop lays one silver coin in every
            // column of that row, so on this 3-column level page 2 gets coins at (0,row), (1,row)
            // and (2,row).
            ps.PositionToCell(pc.GetPassPosition(), out passCol, out passRow);
            for (int i = 0; i < numCols; ++i) {
                mode.CreateItem(mode.CellPosition(ps, i, passRow), ItemType.SilverCoin);
            }
        }
        else if ((nextPageNum > 3) && (GetPageInterval(nextPageNum) > GetPageInterval(nextPageNum-1))) {
            mode.FillItems(ps, ItemType.SilverCoin);
        }
        else if (nextPageNum <= 6) {
            // One coin sits exactly on the pass position, and `numCols`-1 more are requested from
            // the base helper.
            mode.CreateItem(pc.GetPassPosition(), ItemType.SilverCoin);
            CreateItems(
                mode, ps, ItemType.SilverCoin, 
                numCols-1, 
                1f
            );
        }
        else if (nextPageNum <= 16) {
            CreateItems(
                mode, ps, ItemType.SilverCoin, numCols, 
                1f
            );
        }
        else if (nextPageNum <= 26) {
            CreateCoins(mode, ps, numCols, 0, 0f);
        }
        else if (nextPageNum <= 36) {
            CreateCoins(mode, ps, numCols+1, 0, 0f);
        }
        else if (nextPageNum <= 50) {
            CreateCoins(mode, ps, numCols+2, 0, 0f);
        }
        else if (nextPageNum <= 75) {
            // Pages 51 to 75 pass the same arguments as pages 37 to 50, so on Easy the coin count
            // only rises again after page 75.
            CreateCoins(mode, ps, numCols+2, 0, 0f);
        }
        else {
            CreateCoins(mode, ps, numCols+3, 0, 0f);
        }
    }

    /// <summary>
    /// The page number is ignored. `Random.Range` with int bounds excludes the upper bound, so each
    /// of the three power-ups has a 1 in 3 chance.
    /// </summary>
    override public ItemType RandomItem(int nextPageNum) {
        switch ( Random.Range(0, 3) ) {
        case 0: return ItemType.MagnetItem;
        case 1: return ItemType.StarItem;
        default: return ItemType.ShieldItem;
        }
    }
}


/// <summary>
/// Normal level on a 4x4 grid with objects at 1.1 scale. From page 17 on, it passes nonzero second
/// and third arguments to `CreateCoins`.
/// </summary>
internal class ArcadeModeLevelNormal : ArcadeModeLevelBase {
    public ArcadeModeLevelNormal() : base(
        numCols : 4,
        numRows: 4
    ) {
        objectScale = 1.1f;
    }

    override public void CreateItems(ArcadeMode mode, PageControl pc, int nextPageNum) {
        var ps = pc.PageSetup;
        if (nextPageNum == 1) {
            CreateItemsForFirstPage(mode, pc);
        }
        else if (nextPageNum <= 3) {
            int passCol, passRow;
            ps.PositionToCell(pc.GetPassPosition(), out passCol, out passRow);
            for (int i = 0; i < numCols; ++i) {
                mode.CreateItem(mode.CellPosition(ps, i, passRow), ItemType.SilverCoin);
            }
        }
        else if ((nextPageNum > 3) && (GetPageInterval(nextPageNum) > GetPageInterval(nextPageNum-1))) {
            mode.FillItems(ps, ItemType.SilverCoin);
        }
        else if (nextPageNum <= 6) {
            mode.CreateItem(pc.GetPassPosition(), ItemType.SilverCoin);
            // The literal 3 equals `numCols`-1 for this 4-column level. It does not follow
            // `numCols` if the grid size changes.
            CreateItems(
                mode, ps, ItemType.SilverCoin, 3,
                1f
            );
        }
        else if (nextPageNum <= 16) {
            CreateCoins(mode, ps, 4, 0, 0f);
        }
        else if (nextPageNum <= 26) {
            CreateCoins(mode, ps, 5, 2, 0.3f);
        }
        else if (nextPageNum <= 36) {
            CreateCoins(mode, ps, 5, 2, 0.3f);
        }
        else if (nextPageNum <= 50) {
            CreateCoins(mode, ps, 6, 2, 0.5f);
        }
        else if (nextPageNum <= 75) {
            CreateCoins(mode, ps, 6, 3, 0.5f);
        }
        else {
            CreateCoins(mode, ps, 7, 3, 0.5f);
        }
    }

    override public ItemType RandomItem(int nextPageNum) {
        switch ( Random.Range(0, 3) ) {
        case 0: return ItemType.MagnetItem;
        case 1: return ItemType.StarItem;
        default: return ItemType.ShieldItem;
        }
    }
}


/// <summary>
/// Hard level on a 5x5 grid. The constructor does not assign `objectScale`.
/// </summary>
internal class ArcadeModeLevelHard : ArcadeModeLevelBase {
    public ArcadeModeLevelHard() : base(
        numCols : 5,
        numRows: 5
    ) {
    }

    override public void CreateItems(ArcadeMode mode, PageControl pc, int nextPageNum) {
        var ps = pc.PageSetup;
        if (nextPageNum == 1) {
            CreateItemsForFirstPage(mode, pc);
        }
        else if (nextPageNum <= 3) {
            int passCol, passRow;
            ps.PositionToCell(pc.GetPassPosition(), out passCol, out passRow);
            for (int i = 0; i < numCols; ++i) {
                mode.CreateItem(mode.CellPosition(ps, i, passRow), ItemType.SilverCoin);
            }
        }
        else if ((nextPageNum > 3) && (GetPageInterval(nextPageNum) > GetPageInterval(nextPageNum-1))) {
            mode.FillItems(ps, ItemType.SilverCoin);
        }
        else if (nextPageNum <= 6) {
            mode.CreateItem(pc.GetPassPosition(), ItemType.SilverCoin);
            // The literal 4 equals `numCols`-1 for this 5-column level.
            CreateItems(
                mode, ps, ItemType.SilverCoin, 4,
                1f
            );
        }
        else if (nextPageNum <= 16) {
            // Hard uses nonzero extra `CreateCoins` arguments from page 7 on, ten pages earlier
            // than Normal.
            CreateCoins(mode, ps, 5, 2, 0.3f);
        }
        else if (nextPageNum <= 26) {
            CreateCoins(mode, ps, 6, 3, 0.3f);
        }
        else if (nextPageNum <= 36) {
            CreateCoins(mode, ps, 6, 3, 0.5f);
        }
        else if (nextPageNum <= 50) {
            CreateCoins(mode, ps, 7, 4, 0.5f);
        }
        else if (nextPageNum <= 75) {
            CreateCoins(mode, ps, 7, 5, 0.5f);
        }
        else {
            CreateCoins(mode, ps, 8, 6, 0.5f);
        }
    }

    override public ItemType RandomItem(int nextPageNum) {
        // Before page 70, there is a 50% chance of drawing from the three plain power-ups only.
        // Otherwise, or from page 70 on, the draw below can also give SilverToGoldItem.
        if (nextPageNum < 70 && Random.Range(0, 2) == 0) {
            switch ( Random.Range(0, 3) ) {
            case 0: return ItemType.ShieldItem;
            case 1: return ItemType.StarItem;
            case 2: return ItemType.MagnetItem;
            default:
                break;
            }
        }
        // Before page 70 this four-way draw is reached half the time, so `SilverToGoldItem` comes
        // up 1 in 8 times. From page 70 on, it comes up 1 in 4 times.
        switch ( Random.Range(0, 4) ) {
        case 0: return ItemType.SilverToGoldItem;
        case 1: return ItemType.MagnetItem;
        case 2: return ItemType.StarItem;
        default: return ItemType.ShieldItem;
        }
    }
}
