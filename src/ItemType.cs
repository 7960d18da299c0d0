/*
 * Coins take 1 to 3, power-ups take 4 to 7 between ItemIdStart and ItemIdEnd (8), and Page and
 * GameOver are 101 and 102.
 */
using UnityEngine;

public enum ItemType {
    None,
    
    SilverCoin,
    GoldCoin,
    BigGoldCoin,

    ItemIdStart,
    SilverToGoldItem = ItemIdStart,
    MagnetItem,
    StarItem,
    ShieldItem,
    ItemIdEnd,          // not an item

    ExtraIds = 100,

    Page,
    GameOver
}
