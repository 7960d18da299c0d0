// Stand-in for the Google Play Games plugin types its bundled script files name: clients, configuration, logger, invitation, API status.
namespace GooglePlayGames
{
    public interface IPlayGamesClient
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
    }

    // The client used in the editor, where no device services exist.
    public class DummyClient : IPlayGamesClient
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}

namespace GooglePlayGames.Android
{
    public class AndroidClient
    {
    }
}

namespace GooglePlayGames.Native
{
    public class NativeClient : IPlayGamesClient
    {
        public NativeClient(GooglePlayGames.BasicApi.PlayGamesClientConfiguration config, GooglePlayGames.Android.AndroidClient client)
        {
        }
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.Native.Cwrapper
{
    // Holds the native entry points on a device; none are called here.
    public static class Types
    {
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger
    {
        public static void d(string msg)
        {
            UnityEngine.Debug.Log("[Play Games] " + msg);
        }
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
