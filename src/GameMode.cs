/*
 * Game modes: ResultView is 101, so ModeCount is 102. GameSetup pairs a mode with a start-ads
 * doubling flag.
 */
using UnityEngine;

public enum GameMode {
    None = -1,
    EasyMode = 0,           
    NormalMode,            
    HardMode,               
    Arcade,
    Ghost,
    ResultView = 101,
    ModeCount,              
}

public struct GameSetup {
    public GameMode gameMode;
    public bool x2ByStartAds;
}
