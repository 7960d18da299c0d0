/*
 * Defines what an arcade difficulty level supplies: object scale, per-page layout and timing, item
 * placement, and random power-up choice.
 */
using UnityEngine;

interface ArcadeModeLevel
{
    float ObjectScale { get; }

    void DoPageSetup(int pageNum, ref PageSetup ps);
    float GetPageInterval(int pageNum);

    void CreateItems(ArcadeMode mode, PageControl pc, int nextPageNum);

    ItemType RandomItem(int nextPageNum);
}
