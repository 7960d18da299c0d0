/*
 * Value type describing one finished run: mode, character, bonuses, score, coins and pages. It
 * also holds a lazily built per-item tally, and each item added to it also adds that item's coin
 * value.
 */
using System.Collections.Generic;

public struct GameResult
{
    public GameMode gameMode;
    public int CharacterIndex;
    public int ScoreBonusPercent;
    public int CoinBonusPercent;
    public int Score;
    public int CoinCount;
    public int NumPages;
    public bool coinx2ByAds;

    /// <summary>
    /// Stays null until the first AddItemCount, so copies of the struct made before then do not
    /// share the tally.
    /// </summary>
    Dictionary<ItemType, int> itemCount;

    public int ItemCount(ItemType item)
    {
        int count = 0;
        if (itemCount != null)
        {
            // count stays 0 when the item was never added.
            itemCount.TryGetValue (item, out count);
        }
        return count;
    }

    public void AddItemCount(ItemType item)
    {
        if (itemCount == null) {
            itemCount = new Dictionary<ItemType, int> ();
        }
        int curCount = 0;
        itemCount.TryGetValue (item, out curCount);
        itemCount [item] = curCount + 1; 

        // Adds the item's coin value from ItemControl, so collecting a coin item raises CoinCount
        // as well as the tally. GameResult is a struct, so this must be called on the stored
        // variable, not on a copy.
        CoinCount += ItemControl.CoinCountOf (item);
    }
}
