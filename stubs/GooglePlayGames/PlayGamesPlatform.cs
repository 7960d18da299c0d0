// Stand-in for Google Play Games' PlayGamesPlatform: a local sign-in that always succeeds and keeps what is reported.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser
    {
        public bool authenticated { get; internal set; }
    }

    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        // Readouts for tests: the best score per leaderboard id and the highest progress (percent) per achievement id.
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public static readonly Dictionary<string, double> Progress = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static PlayGamesPlatform Activate()
        {
            Debug.Log("PlayGamesPlatform: activated");
            return Instance;
        }

        public PlayGamesLocalUser localUser { get; } = new PlayGamesLocalUser();

        /// <summary>
        /// Sign-in here succeeds every time and calls back before returning; the Play Games
        /// platform signs in asynchronously and can report failure.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            localUser.authenticated = true;
            Debug.Log("PlayGamesPlatform: signed in");
            callback(true);
        }

        public void SignOut()
        {
            localUser.authenticated = false;
            Debug.Log("PlayGamesPlatform: signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                long best;
                if (!Scores.TryGetValue(board, out best) || score > best)
                    Scores[board] = score;
            }
            callback(localUser.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                double had;
                if (!Progress.TryGetValue(achievementID, out had) || progress > had)
                    Progress[achievementID] = progress;
            }
            callback(localUser.authenticated);
        }

        // An empty id shows every leaderboard.
        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (!localUser.authenticated)
            {
                Debug.Log("Leaderboards: not signed in");
                return;
            }
            // Only lists the kept scores in the log here; the Play Games platform opens its
            // leaderboard screen instead.
            Debug.Log("Leaderboards: " + (string.IsNullOrEmpty(leaderboardId) ? "all" : leaderboardId));
            foreach (var pair in Scores)
            {
                if (string.IsNullOrEmpty(leaderboardId) || pair.Key == leaderboardId)
                    Debug.Log("  " + pair.Key + ": " + pair.Value);
            }
        }

        /// <summary>
        /// Lists the kept progress in the log here instead of opening the Play Games achievements
        /// screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            if (!localUser.authenticated)
            {
                Debug.Log("Achievements: not signed in");
                return;
            }
            Debug.Log("Achievements: " + Progress.Count + " reported");
            foreach (var pair in Progress)
                Debug.Log("  " + pair.Key + ": " + pair.Value.ToString("0", System.Globalization.CultureInfo.InvariantCulture) + "%");
        }
    }
}
