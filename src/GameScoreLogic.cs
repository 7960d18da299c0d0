/*
 * Scores eaten items and passed pages, adding the character's bonus score when its bonus item type
 * matches the item type, or Page for page scores.
 */
using UnityEngine;

public class GameScoreLogic {
    CharacterInfo charInfo;
    public void BeginLogic(CharacterInfo charInfo) {
        this.charInfo = charInfo;
    }

    public void OnEatItem(IGameLogic gameLogic, ItemControl ic) {
        gameLogic.AddScore(ScoreForItem(ic));
    }

    public void OnPageFlipped(IGameLogic gameLogic, PageControl pc, bool passed) {
        if (passed) {
            gameLogic.AddScore(ScorePerPage(pc.PageNum));
        }
    }

    /// <summary>
    /// None scores 0, silver 50, gold 100, and every other type below `ExtraIds` scores 1000,
    /// before any character bonus.
    /// </summary>
    int ScoreForItem(ItemControl ic) {
        int score = 0;

        switch(ic.itemType) {
        case ItemType.None: break;
        case ItemType.SilverCoin: score = 50; break;
        case ItemType.GoldCoin: score = 100; break;
        default:
            // Item types below ExtraIds that are not coins score 1000 points.
            if (ic.itemType < ItemType.ExtraIds) {
                score = 1000;
            }
            break;
        }

        if (charInfo.bonusPerItem.itemType == ic.itemType) {
            score += charInfo.bonusPerItem.score;
        }

        return score;
    }

    int ScorePerPage(int pageNum) {
        // Integer division rounds the page up to the next ten. Page 1 and page 10 both give 100,
        // page 11 gives 150, and page 0 gives 50.
        int score = ((pageNum + 9) / 10) * 50 + 50;
        if (charInfo.bonusPerItem.itemType == ItemType.Page) {
            score += charInfo.bonusPerItem.score;
        }
        return score;
    }
}
