namespace GooglePlayGames
{
    using GooglePlayGames.Native.PInvoke;

    using System.Runtime.InteropServices;

    using UnityEngine;
    using GooglePlayGames.Android;
    using GooglePlayGames.BasicApi;

    internal class PlayGamesClientFactory
    {

        /// <summary>
        /// Gets the platform play games client.
        /// In the editor this returns a dummy client,
        /// otherwise the native Android client.
        /// </summary>
        /// <returns>The platform play games client.</returns>
        /// <param name="config">Configuration.</param>
        internal static IPlayGamesClient GetPlatformPlayGamesClient(PlayGamesClientConfiguration config)
        {
            // In the editor a DummyClient stands in for the native client. Any other run gets the
            // native client built on AndroidClient.
            if (UnityEngine.Application.isEditor)
            {
                GooglePlayGames.OurUtils.Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            }
            
            GooglePlayGames.OurUtils.Logger.d("Creating Android IPlayGamesClient Client");
            return new GooglePlayGames.Native.NativeClient(config, new AndroidClient());
        }
    }
}
