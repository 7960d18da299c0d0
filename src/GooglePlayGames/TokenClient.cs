/*
 * Token source for Google Play Games. The email and access token come back directly, while the ID
 * token for a server client id arrives through a callback. SetRationale sets a rationale string.
 */
using GooglePlayGames;
using System;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Android;

namespace GooglePlayGames {
    internal interface TokenClient {
        string GetEmail();

        string GetAccessToken();

        void GetIdToken(string serverClientId, Action<string> idTokenCallback);
        void SetRationale(String rationale);
    }
}
