/*
 * Read-only indexed list of counts, with a Length, an indexer, and a lookup that returns a count's
 * index.
 */
using UnityEngine;

interface CountsForAchievements 
{
    int Length { get; }
    int this[int index] { get; } 
    int IndexOfCount(int count);
}
