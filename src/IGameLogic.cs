/*
 * Game-logic surface: choose a mode, start with a character, end play, step with Update and a
 * delta time, take input as a position and state code, react to page half-flips and flips, create
 * and eat items, pause, and report score, coins and effects.
 */
using UnityEngine;

public interface IGameLogic
{
    Vector3 PlayerPosition {
        get;
    }
    void ShowMagnet(bool v);
    void ShowShield(bool v);
    void AddCoin(int count);
    void CreateTextFx(Vector3 pos, string txt, Color color);

    void AddScore(int v);

    void CreateItems(int nextPageNum);
    ItemType BeforeCreateItem(ItemType itemType);

    void SetGameMode(GameMode gameMode);
   void StartGame(CharacterInfo charInfo);
    void EndPlay();

    void OnHalfFlipped(PageControl pc);
    bool OnPageFlipped(PageControl pc);
    void Update(float deltaTime);
    void OnInput(Vector3 pos, int state);
    bool IsPaused();
    void SetPaused(bool v);
    bool IsPlaying();

    void OnEatItem(ItemControl ic);
    float GetObjectScale();

    PageSetup GetPageSetup(int pageNum);
    void selectContinueGame(bool v);
}
