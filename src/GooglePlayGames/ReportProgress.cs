/*
 * Delegate that reports a double progress for an id and returns its outcome through a bool
 * callback.
 */
using System;
using gl = GooglePlayGames.Android;


namespace GooglePlayGames {
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
