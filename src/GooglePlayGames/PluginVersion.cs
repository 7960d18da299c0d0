using UnityEngine;

namespace GooglePlayGames
{
    /// <summary>
    /// This the version of the plugin.  
    /// The constants act as a change log.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// Initial version exported with pre-release version of
        /// CPP SDK.
        /// </summary>
        public const string VersionKeyCPP = "00911";
        
        /// <summary>
        /// Initial version exported with release version of
        /// SDK.
        /// </summary>
        public const string VersionKeyU5 = "00915";

        /// <summary>
        /// First release patch of the SDK where game services
        /// returns false (disabled) even the play store app returns
        /// true in development.
        /// </summary>
        public const string VersionKey27Patch = "00927a";

        /// <summary>
        /// Builds the plugin build using JarResolver instead of
        /// the app build script dependency handling.
        /// </summary>
        public const string VersionKeyJarResolver = "00928";

        /// <summary>
        /// Indicates the plugin is using the Native CRM Client from
        /// the CPP SDK in ios/android.
        /// </summary>
        public const string VersionKeyNativeCRM = "00930";

        /// <summary>
        /// Version as integer.
        /// </summary>
        public const int VersionInt = 2352;

        /// <summary>
        /// Version as a string.
        /// </summary>
        public const string VersionString = "0.9.30";

        /// <summary>
        /// Version key.
        /// </summary>
        public const string VersionKey = VersionKeyNativeCRM;
        
        /// <summary>
        /// Minimum required version code for the google_play_services_games.jar.
        /// This version code corresponds with the version code of the core library (8.4.0).
        /// </summary>
        public const int MinGmsCoreVersionCode = 8487000;

        /// <summary>
        /// Version range requested for the Google Play Services dependencies. "8.4+" accepts 8.4
        /// and anything later, and it matches the core library version behind MinGmsCoreVersionCode
        /// above. Raising one of these two values without the other lets the resolved library and
        /// the required minimum disagree.
        /// </summary>
        public const string PlayServicesVersionConstraint = "8.4+";
    }
}
