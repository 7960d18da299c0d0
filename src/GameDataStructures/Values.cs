/*
 * Separates accumulating achievements from the three per-game ones, and treats any other
 * achievement value as accumulating.
 */
using UnityEngine;

namespace GameDataStructures
{
    public static class Values
    {
        public static bool IsAccType(GameDataStructures.Achievement a)
        {
			switch (a)
			{
			case Achievement.ScoreForAGame:
			case Achievement.PagesForAGame:
			case Achievement.CoinsForAGame:
				return false;
			default:
				return true;
			}
        }
    }
}
