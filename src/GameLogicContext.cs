/*
 * Callbacks that game logic makes into its host: player position, magnet and shield display,
 * coins, score, text effects, view refresh, game over and failure.
 */
using UnityEngine;

public interface GameLogicContext  {
    Vector3 PlayerPosition { get; }

    void ShowMagnet(bool v);
    void ShowShield(bool v);
    void AddCoin(int count);
    void CreateTextFx(Vector3 pos, string txt, Color color);

    void AddScore(int v);

    void UpdateView();

    void OnGameOver();
    void OnFailed();
}
