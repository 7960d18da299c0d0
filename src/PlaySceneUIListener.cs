using UnityEngine;

public interface PlaySceneUIListener 
{
    bool IsPlaying();

    bool IsPaused();
    void OnPauseBtn();
    void OnResumeBtn();

    int ScoreCount { get; }
    int CoinCount { get; }
    int PageCount { get; }
}
