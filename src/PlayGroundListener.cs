/*
 * Listener that supplies player position, moves the player (instantly or not), handles item eating
 * and gives the object scale.
 */
using UnityEngine;

public interface PlayGroundListener {
    Vector3 PlayerPosition { get; }
    void MovePlayerTo(Vector3 pos, bool instantMove);
    void OnEatItem(ItemControl ic);

    float GetObjectScale();
}
