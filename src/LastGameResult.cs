/*
 * Holds a finished game's result together with the new and previous best scores.
 */
using UnityEngine;

public struct LastGameResult  {
    public GameResult Result;

    public int BestScore;
    public int PrevBestScore;
}
