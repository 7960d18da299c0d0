/*
 * Platform factory that creates a platform configuration and a token client, with an optional
 * reset.
 */
using GooglePlayGames.Android;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;

namespace GooglePlayGames {
    internal interface IClientImpl {
        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(bool reset);
    }
}
